/*
 * Drives a car on wheel colliders and runs its level HUD. Each Update reads the static inputs
 * simplevaue, brakevaue and xAxis, which nothing in this class sets, and applies torque, brakes
 * and steering. Update also picks a gear, tracks touches, toggles pause and checks whether the car
 * sits in the park area. Each GUI pass draws the timer and controls while gmstate is play. Once
 * the level is completed, crashed, timed out or paused, the pass switches gmstate to nonplay and
 * draws the matching dialog, which freezes Time.timeScale. Start must run first because it finds
 * the park area and builds the button rects.
 */
using System.Collections;
using UnityEngine;

public class PlayerCar_Script : MonoBehaviour
{
	/// <summary>
	/// Found by the name "parkarea" in Start and read every frame by checkCarParkAtPosition.
	/// </summary>
	private GameObject mParkArea;

	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	/// <summary>
	/// Indexed by CurrentGear and used as a divisor in Update, so it needs at least one entry and
	/// CurrentGear must stay within its range.
	/// </summary>
	public float[] GearRatio;

	public int CurrentGear;

	public int score;

	public static bool TrailerParked;

	/// <summary>
	/// Holds the same TouchTracker objects as trackerLookup, which is keyed by fingerId; an ended
	/// tracker leaves a null entry in the lookup rather than losing its key.
	/// </summary>
	public ArrayList trackers = new ArrayList();

	public Hashtable trackerLookup = new Hashtable();

	public float EngineTorque = 50f;

	public float MaxEngineRPM = 300f;

	public float MinEngineRPM = 100f;

	public Texture Starttexture;

	/// <summary>
	/// Static inputs read each Update: simplevaue scales motor torque with its sign flipped,
	/// brakevaue adds to brake torque, and xAxis times 10 gives the steer angle in degrees.
	/// </summary>
	public static float simplevaue;

	public static float brakevaue;

	private float EngineRPM;

	public Texture buttontexture;

	public GUIStyle labels;

	public GUIStyle ForwardButtonStyle;

	public GUIStyle BrakeButtonStyle;

	public GUIStyle mParkTimerStyle;

	public Texture ForwardButtonNormalText;

	public Texture ForwardButtonActiveText;

	public static bool ForwardButtonPressed;

	public static bool BackwardButtonPressed;

	public static bool BrakeButtonPressed;

	public Texture2D TitleTexture;

	public Texture2D levelfailedtxture;

	public Texture2D LevelPausedTexture;

	public GUISkin mainskin;

	public Texture ParkingToggleBtn;

	public Texture ReverseToggleBtn;

	public Texture CameraButtonStyle;

	public static bool CameraViewChanged;

	private bool doWindow0 = false;

	public GUIStyle style;

	private eCameraAngles cameraCurrentView = eCameraAngles.Normal;

	public GUIStyle RestartButtonStyle;

	public GUIStyle LevelsButtonStyle;

	public GUIStyle NextButtonStyle;

	public GUIStyle PausedButtonStyle;

	public GUIStyle ResumeButtonStyle;

	public bool levelCompleted;

	public static bool isCrashed;

	public bool timeOver;

	private egamestate gmstate = egamestate.play;

	public static float xAxis;

	public AudioSource aud;

	public AudioClip diconnectbodysounds;

	public AudioClip enginstartsound;

	public AudioClip Idlesound;

	/// <summary>
	/// Here it only chooses which gear texture playstate draws.
	/// </summary>
	public static bool isParkingGear = true;

	public bool isPaused;

	public static Rect btnForwardRect;

	public static Rect btnBackwardRect;

	public static Rect tglbtnParkingRect;

	public Texture BrakeButtonNormalText;

	public Texture BrakeButtonActiveText;

	public static Rect btnBrakeRect;

	private Rect GroupRect;

	private Rect CameraRect;

	private Rect pauseRect;

	private Rect DialogBoxRect;

	public static bool crashed = true;

	public static bool cemratuch = true;

	public bool issleepede;

	public bool isDeathAds = true;

	public int w;

	public int h;

	/// <summary>
	/// Set to Time.time in Awake, then overwritten on every GUI pass to whole seconds since level
	/// load plus one, until completion, a crash or a pause stops the updates and freezes it for the
	/// score.
	/// </summary>
	public int startTime;

	public int Etimer;

	public int timer;

	public double timeDuration = 160;

	public int diff = (int)1E-07f;

	/// <summary>
	/// Whole seconds until the timer deadline, recomputed on every ParkTimer call.
	/// </summary>
	public int timeLeft;

	public virtual void Awake()
	{
		startTime = (int)Time.time;
	}

	public virtual void Start()
	{
		// Time.timeScale carries over between scene loads, and the end dialogs leave it at 0, so a
		// reloaded level would stay frozen without this reset.
		Time.timeScale = 1f;
		// Parenting the scene camera to the car lets setCameraView find it with
		// transform.FindChild("Camera").
		GameObject.Find("Camera").transform.parent = transform;
		isCrashed = false;
		levelCompleted = false;
		isDeathAds = true;
		mParkTimerStyle.fontSize = 25;
		mParkTimerStyle.fontStyle = FontStyle.Bold;
		mParkTimerStyle.normal.textColor = Color.yellow;
		mParkTimerStyle.alignment = TextAnchor.MiddleLeft;
		setLevelTimer();
		// Only the local y of the centre of mass moves to 0; x and z keep the values the rigidbody
		// computed.
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = 0;
		rigidbody.centerOfMass = centerOfMass;
		// Screen size is read once, so every rect below stays sized for the resolution at start.
		w = Screen.width;
		h = Screen.height;
		ForwardButtonNormalText = (Texture)Resources.Load("accel");
		ForwardButtonActiveText = (Texture)Resources.Load("accel_On");
		ForwardButtonStyle.normal.background = (Texture2D)Resources.Load("accel");
		ForwardButtonStyle.hover.background = (Texture2D)Resources.Load("accel_On");
		BrakeButtonStyle.normal.background = (Texture2D)Resources.Load("brakes-off");
		BrakeButtonStyle.hover.background = (Texture2D)Resources.Load("brakes-on");
		ParkingToggleBtn = (Texture)Resources.Load("Gear_D");
		ReverseToggleBtn = (Texture)Resources.Load("Gear_R");
		BrakeButtonNormalText = (Texture)Resources.Load("brakes-off");
		BrakeButtonActiveText = (Texture)Resources.Load("brakes-on");
		TitleTexture = (Texture2D)Resources.Load("level-cmplted-frame");
		levelfailedtxture = (Texture2D)Resources.Load("failed-frame");
		buttontexture = (Texture)Resources.Load("button");
		CameraButtonStyle = (Texture)Resources.Load("camera");
		diconnectbodysounds = (AudioClip)Resources.Load("Glass_Break-sound_artist-958181291");
		enginstartsound = (AudioClip)Resources.Load("startsound");
		Idlesound = (AudioClip)Resources.Load("EngineIdle");
		LevelPausedTexture = (Texture2D)Resources.Load("pause-menu-frame");
		RestartButtonStyle.normal.background = (Texture2D)Resources.Load("restart-btn-off");
		RestartButtonStyle.hover.background = (Texture2D)Resources.Load("restart-btn-on");
		RestartButtonStyle.active.background = (Texture2D)Resources.Load("restart-btn-on");
		LevelsButtonStyle.normal.background = (Texture2D)Resources.Load("main-menu-btn-off");
		LevelsButtonStyle.hover.background = (Texture2D)Resources.Load("main-menu-btn-on");
		LevelsButtonStyle.active.background = (Texture2D)Resources.Load("main-menu-btn-on");
		NextButtonStyle.normal.background = (Texture2D)Resources.Load("next-btn-off");
		NextButtonStyle.hover.background = (Texture2D)Resources.Load("next-btn-on");
		NextButtonStyle.active.background = (Texture2D)Resources.Load("next-btn-on");
		PausedButtonStyle.normal.background = (Texture2D)Resources.Load("pause-off");
		PausedButtonStyle.hover.background = (Texture2D)Resources.Load("pause-on");
		PausedButtonStyle.active.background = (Texture2D)Resources.Load("pause-on");
		ResumeButtonStyle.normal.background = (Texture2D)Resources.Load("resume-btn-off");
		ResumeButtonStyle.hover.background = (Texture2D)Resources.Load("resume-btn-on");
		ResumeButtonStyle.active.background = (Texture2D)Resources.Load("resume-btn-on");
		mParkArea = GameObject.Find("parkarea");
		// Rects are fractions of the screen; at 1280 by 720 the forward button sits at 1088, 475.2
		// and measures 166.4 by 216.
		btnForwardRect = new Rect(w * 0.85f, h * 0.66f, w * 0.13f, h * 0.3f);
		btnBackwardRect = new Rect(0.67f * w, 0.89f * h, 0.1f * w, 0.1f * h);
		tglbtnParkingRect = new Rect(w * 0.905f, h * 0.22f, w * 0.06f, w * 0.24f);
		btnBrakeRect = new Rect(w * 0.68f, h * 0.75f, w * 0.15f, h * 0.2f);
		// Unlike the other rects, these use fixed pixel sizes offset from the screen centre.
		GroupRect = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 350f, 350f);
		DialogBoxRect = new Rect(Screen.width / 2 - 380, Screen.height / 2 - 250, 300f, 300f);
		CameraRect = new Rect(0.88f * w, 0.01f * h, 0.1f * w, 0.1f * h);
		pauseRect = new Rect(0.01f * w, 0.01f * h, 0.09f * w, 0.15f * h);
		CameraViewChanged = false;
		cameraCurrentView = eCameraAngles.Normal;
		labels.normal.textColor = Color.yellow;
		labels.font = (Font)Resources.Load("28 Days Later_0");
	}

	public virtual void setLevelTimer()
	{
		// timer is an absolute Time.time deadline, not a duration: scenes 0 to 3 get 180 seconds,
		// scenes 4 and 5 get 220, and all later scenes get 300. timeDuration, the score's base,
		// is set to that limit.
		if (Application.loadedLevel <= 3)
		{
			timer = (int)(Time.time + 180f);
			timeDuration = 180;
		}
		else if (Application.loadedLevel > 3 && Application.loadedLevel < 6)
		{
			timer = (int)(Time.time + 220f);
			timeDuration = 220;
		}
		else
		{
			timer = (int)(Time.time + 300f);
			timeDuration = 300;
		}
	}

	public virtual void Update()
	{
		if (Input.GetKey("space"))
		{
			// The space key puts a fixed 100 of brake torque on both front wheels; releasing it
			// clears that before brakevaue is added below.
			FrontLeftWheel.brakeTorque = 100f;
			FrontRightWheel.brakeTorque = 100f;
		}
		else
		{
			FrontLeftWheel.brakeTorque = 0f;
			FrontRightWheel.brakeTorque = 0f;
		}
		// Drag rises with speed: 50 units per second gives 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		// Averages the two front wheel rpm values and scales them by the current ratio; 100 and
		// 120 with ratio 2.5 give 275.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2f * GearRatio[CurrentGear];
		ShiftGears();
		// Pitch runs from 1 at rest up to the clamp of 2; the absolute value lets reversing raise
		// it too, so EngineRPM -150 with MaxEngineRPM 300 gives 1.5.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;
		if (audio.pitch > 2f)
		{
			audio.pitch = 2f;
		}
		// Torque is divided by the gear ratio and multiplied by the negated input, so simplevaue 1
		// with EngineTorque 50 and ratio 2 gives -25 on each wheel.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * (0f - simplevaue);
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * (0f - simplevaue);
		// brakevaue is added to the space-key brake set above, so either one brakes.
		FrontLeftWheel.brakeTorque += brakevaue;
		FrontRightWheel.brakeTorque += brakevaue;
		FrontLeftWheel.steerAngle = 10f * xAxis;
		FrontRightWheel.steerAngle = 10f * xAxis;
		// Every tracker is cleaned before this frame's touches are applied; afterwards any tracker
		// whose isDirty is false gets ended.
		foreach (TouchTracker touchTracker in trackers)
		{
			touchTracker.Clean();
		}
		foreach (Touch touch in Input.touches)
		{
			// The Hashtable indexer returns null for a finger it has never seen or whose tracking
			// ended, which starts a new tracker.
			TouchTracker touchTracker = (TouchTracker)trackerLookup[touch.fingerId];
			if (touchTracker != null)
			{
				touchTracker.Update(touch);
			}
			else
			{
				BeginTracking(touch);
			}
		}
		// Ended trackers are collected first because removing from trackers while enumerating it
		// would throw.
		ArrayList finishedTrackers = new ArrayList();
		foreach (TouchTracker touchTracker in trackers)
		{
			if (!touchTracker.isDirty)
			{
				finishedTrackers.Add(touchTracker);
			}
		}
		foreach (TouchTracker tracker in finishedTrackers)
		{
			EndTracking(tracker);
		}
		// Escape toggles pause; the pause dialog then freezes timeScale while isPaused holds, and
		// a second Escape resumes as the Resume button does.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isPaused)
			{
				isPaused = false;
				gmstate = egamestate.play;
				Time.timeScale = 1f;
			}
			else
			{
				isPaused = true;
			}
		}
		// Update keeps running while timeScale is 0, so Escape can still resume and the park check
		// keeps running during dialogs.
		checkCarParkAtPosition();
	}

	public virtual void checkCarParkAtPosition()
	{
		// The accepted box is asymmetric in x, from 1.5 below to 0.5 above the park area's x, and
		// spans 0.8 either side in z; height is ignored. With the park area at x 10, a car at 9
		// counts and one at 10.6 does not. The flag is set here and never cleared.
		if (transform.position.x <= mParkArea.transform.position.x + 0.5f)
		{
			if (transform.position.x >= mParkArea.transform.position.x - 1.5f)
			{
				if (transform.position.z <= mParkArea.transform.position.z + 0.8f)
				{
					if (transform.position.z >= mParkArea.transform.position.z - 0.8f)
					{
						print("Level Completed ");
						levelCompleted = true;
					}
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		// Any collider not named exactly "Terrain" counts as a crash; the flag is static, and
		// Start clears it when the level loads again.
		if (!other.collider.name.Equals("Terrain"))
		{
			isCrashed = true;
			audio.volume = 1f;
			audio.loop = false;
			audio.PlayOneShot(diconnectbodysounds);
			print(other.collider.name);
		}
	}

	public virtual TouchTracker BeginTracking(Touch touch)
	{
		TouchTracker touchTracker = new TouchTracker(touch);
		trackers.Add(touchTracker);
		// Assigning by fingerId replaces any earlier tracker stored for the same finger.
		trackerLookup[touch.fingerId] = touchTracker;
		return touchTracker;
	}

	public virtual void EndTracking(TouchTracker tracker)
	{
		tracker.End();
		trackers.Remove(tracker);
		trackerLookup[tracker.fingerId] = null;
	}

	public virtual void OnGUI()
	{
		showgui();
	}

	/// <summary>
	/// OnGUI can fire several times per frame, and each check below runs on its own. After gmstate
	/// leaves play, the controls stop drawing, but the dialog keeps being drawn each pass because
	/// its flag stays set.
	/// </summary>
	public virtual void showgui()
	{
		if (gmstate == egamestate.play)
		{
			ParkTimer();
			playstate();
		}
		if (!levelCompleted && !isCrashed && !isPaused)
		{
			// This is the elapsed-time value that the score uses; it stops changing once any of
			// the three flags is set.
			startTime = (int)(Time.timeSinceLevelLoad + 1f);
			audio.mute = false;
		}
		// This block repeats on every GUI pass while the flag holds; the stored score does not
		// change because startTime is frozen.
		if (levelCompleted && !isCrashed)
		{
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.show(string.Empty);
			// The score is the level's time limit minus elapsed seconds; with 300 and startTime 41
			// it is 259.
			score = (int)(timeDuration - startTime);
			// The score is stored under the scene name, and "Level" records the index after the
			// current scene.
			PlayerPrefs.SetInt(Application.loadedLevelName, score);
			PlayerPrefs.SetInt("Level", Application.loadedLevel + 1);
			PlayerPrefs.Save();
			// Requires a tuchsteering component on the same GameObject, or GetComponent returns
			// null here.
			GetComponent<tuchsteering>().enabled = false;
			gmstate = egamestate.nonplay;
			ShowDialog(eDialogs.Success);
			audio.mute = true;
		}
		if (!levelCompleted && isCrashed)
		{
			Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
			Chartboost.CBBinding.showInterstitial("Default");
			print("crashed");
			gmstate = egamestate.nonplay;
			GetComponent<tuchsteering>().enabled = false;
			ShowDialog(eDialogs.Crashed);
			audio.mute = true;
		}
		if (timeOver && !isCrashed && !levelCompleted)
		{
			Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
			Chartboost.CBBinding.showInterstitial("Default");
			gmstate = egamestate.nonplay;
			GetComponent<tuchsteering>().enabled = false;
			print("time over");
			ShowDialog(eDialogs.TimeOver);
			audio.mute = true;
		}
		// The pause dialog shows only when no end state applies, so an end dialog always takes
		// precedence.
		if (isPaused && !timeOver && !levelCompleted && !isCrashed)
		{
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.show(string.Empty);
			gmstate = egamestate.nonplay;
			ShowDialog(eDialogs.Paused);
			print("paused");
			audio.mute = true;
		}
	}

	public virtual void onModuleFailedEvent()
	{
		loadDisplayAd();
	}

	public virtual void loadDisplayAd()
	{
		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}

	public virtual void playstate()
	{
		// These calls only draw; the pressed flags are static and nothing in this class sets them.
		if (ForwardButtonPressed)
		{
			GUI.DrawTexture(btnForwardRect, ForwardButtonActiveText);
		}
		else
		{
			GUI.DrawTexture(btnForwardRect, ForwardButtonNormalText);
		}
		if (isParkingGear)
		{
			GUI.DrawTexture(tglbtnParkingRect, ParkingToggleBtn);
		}
		else
		{
			GUI.DrawTexture(tglbtnParkingRect, ReverseToggleBtn);
		}
		if (BrakeButtonPressed)
		{
			GUI.DrawTexture(btnBrakeRect, BrakeButtonActiveText);
		}
		else
		{
			GUI.DrawTexture(btnBrakeRect, BrakeButtonNormalText);
		}
		if (GUI.Button(CameraRect, CameraButtonStyle))
		{
			setCameraView();
		}
		// Setting isPaused makes showgui draw the pause dialog on its next pass.
		if (GUI.Button(pauseRect, string.Empty, PausedButtonStyle))
		{
			isPaused = true;
		}
		// The skin is assigned after this pass's controls are drawn, so it affects only GUI calls
		// that come later.
		GUI.skin = mainskin;
	}

	public virtual void ParkTimer()
	{
		// The remaining time is truncated to whole seconds and split into minutes and seconds; 125
		// shows as 2:05.
		timeLeft = (int)(timer - Time.time);
		float minutes = Mathf.Floor(timeLeft / 60);
		int seconds = timeLeft % 60;
		if (seconds < 10)
		{
			GUI.Box(new Rect(w * 0.016f, h * 0.155f, w * 0.14f, h * 0.1f), minutes + ":" + "0" + seconds, mParkTimerStyle);
		}
		else
		{
			GUI.Box(new Rect(w * 0.016f, h * 0.155f, w * 0.14f, h * 0.1f), minutes + ":" + seconds, mParkTimerStyle);
		}
		// Holds once timeLeft reaches 0 or drops below it; -1 gives minutes 0 and seconds -1.
		if (seconds <= 0 && minutes <= 0f)
		{
			timeOver = true;
		}
	}

	/// <summary>
	/// Called on every GUI pass while its state lasts; GUI.Button returns true only in the pass
	/// that registers the click.
	/// </summary>
	public virtual void ShowDialog(eDialogs dialog)
	{
		if (dialog == eDialogs.Success)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.7f), TitleTexture);
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.38f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, LevelsButtonStyle))
			{
				Application.LoadLevel("LevelsMenu");
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.54f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, RestartButtonStyle))
			{
				// Start sets timeScale back to 1 on reload, so this restart needs no reset of its
				// own.
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.7f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, NextButtonStyle))
			{
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			if (levelCompleted)
			{
				// A timeScale of 0 stops physics and Time.time, which also halts the timer
				// deadline countdown.
				Time.timeScale = 0f;
			}
		}
		else if (dialog == eDialogs.Crashed)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.7f), levelfailedtxture);
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.45f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.63f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, LevelsButtonStyle))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("LevelsMenu");
			}
			if (isCrashed)
			{
				Time.timeScale = 0f;
			}
		}
		else if (dialog == eDialogs.TimeOver)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.7f), levelfailedtxture);
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.45f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, RestartButtonStyle))
			{
				Time.timeScale = 1f;
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.63f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, LevelsButtonStyle))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("LevelsMenu");
			}
			if (timeOver)
			{
				Time.timeScale = 0f;
			}
		}
		else if (dialog == eDialogs.Paused)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.7f), LevelPausedTexture);
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.38f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, ResumeButtonStyle))
			{
				isPaused = false;
				gmstate = egamestate.play;
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.54f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(Screen.width * 0.39f, Screen.height * 0.7f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty, LevelsButtonStyle))
			{
				Time.timeScale = 1f;
				Application.LoadLevel("MainMenu");
			}
			// A Resume click clears isPaused earlier in this same pass, so this branch restores
			// timeScale to 1 at once.
			if (isPaused)
			{
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 1f;
			}
		}
	}

	public virtual void dialog()
	{
		if (levelCompleted)
		{
			// Controls inside BeginGroup take coordinates relative to GroupRect's origin.
			GUI.BeginGroup(GroupRect);
			GUI.DrawTexture(new Rect(Screen.width / 2 - 380, Screen.height / 2 - 230, 280f, 300f), TitleTexture);
			if (GUI.Button(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 150, 100f, 30f), string.Empty, RestartButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Each call steps the camera through Normal, topview, steeringview and SmoothFollow, then back
	/// to Normal. SmoothFollow is disabled at the start of every call and re-enabled only by the
	/// SmoothFollow step.
	/// </summary>
	public virtual void setCameraView()
	{
		transform.FindChild("Camera").GetComponent<SmoothFollow>().enabled = false;
		if (cameraCurrentView == eCameraAngles.Normal)
		{
			CameraViewChanged = true;
			cemratuch = true;
			transform.FindChild("Camera").transform.position = transform.position;
			transform.FindChild("Camera").transform.rotation = Quaternion.identity;
			transform.FindChild("Camera").transform.rotation = transform.rotation;
			transform.FindChild("Camera").transform.Rotate(new Vector3(26.1409f, 369.7499f, 2.52682f));
			// Places the camera 10 units behind the car and 12 units above it, along the car's own
			// axes.
			transform.FindChild("Camera").transform.position = transform.FindChild("Camera").transform.position + transform.forward * -10f + transform.up * 12f;
			cameraCurrentView = eCameraAngles.topview;
		}
		else if (cameraCurrentView == eCameraAngles.topview)
		{
			cemratuch = false;
			transform.FindChild("Camera").transform.Rotate(new Vector3(-21.80141f, 0f, 0f));
			// Translate and Rotate default to the camera's local space, so these offsets follow
			// its current orientation.
			transform.FindChild("Camera").transform.Translate(new Vector3(0f, 14f, 8f));
			transform.FindChild("Camera").transform.Rotate(new Vector3(70f, 0f, 0f));
			cameraCurrentView = eCameraAngles.steeringview;
		}
		else if (cameraCurrentView == eCameraAngles.steeringview)
		{
			cemratuch = false;
			transform.FindChild("Camera").transform.Translate(new Vector3(-5.8f, 20f, 20.08f));
			transform.FindChild("Camera").transform.Rotate(new Vector3(75.7f, 177.5075f, -4.945145E-06f));
			cameraCurrentView = eCameraAngles.Normal;
			CameraViewChanged = false;
			// This second assignment overrides Normal, so the next call takes the SmoothFollow
			// branch.
			cameraCurrentView = eCameraAngles.SmoothFollow;
		}
		else if (cameraCurrentView == eCameraAngles.SmoothFollow)
		{
			cemratuch = false;
			transform.FindChild("Camera").GetComponent<SmoothFollow>().enabled = true;
			cameraCurrentView = eCameraAngles.Normal;
		}
	}

	/// <summary>
	/// Upshift picks the lowest index whose left-wheel rpm times ratio falls under MaxEngineRPM;
	/// with ratios 4, 3, 2, a max of 300 and wheel rpm 90, this gives gear 1. Downshift picks the
	/// highest index whose product exceeds MinEngineRPM; with a min of 100 and wheel rpm 30, this
	/// gives gear 0. If no index qualifies, the current gear is kept.
	/// </summary>
	public virtual void ShiftGears()
	{
		int gear;
		if (EngineRPM >= MaxEngineRPM)
		{
			gear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					gear = i;
					break;
				}
			}
			CurrentGear = gear;
		}
		if (EngineRPM <= MinEngineRPM)
		{
			gear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
				{
					gear = j;
					break;
				}
			}
			CurrentGear = gear;
		}
	}
}

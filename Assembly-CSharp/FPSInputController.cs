/*
 * Runs one level of a touch-screen shooting game. Each frame it reads touch areas to aim, shoot
 * and toggle zoom on sibling components, and it watches the level's end conditions. It also draws
 * the HUD and the pause, name, completed and failed dialogs with immediate-mode GUI. Start loads
 * every texture and builds the layout from the screen size it reads once. Update and OnGUI talk
 * through boolean flags: an end flag blocks input and opens a dialog, which scores the level once,
 * saves best score and coins in PlayerPrefs, and counts the bonus up through repeated
 * HeadShotsBonus calls. Menu, restart and next buttons reset the shared AppLevelData before
 * loading a scene.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The attribute makes sure an FPSController is on the object, so Awake's GetComponent finds one.
/// </summary>
[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
    private GunHanddle gunHanddle;
    private FPSController FPSmotor;
    /// <summary>
    /// Each TouchScreenVal is built in Start around a screen rectangle. The shoot and zoom areas
    /// also place their drawn buttons through AreaTouch, so each button and its touch area stay
    /// lined up.
    /// </summary>
    private TouchScreenVal touchMove;
    private TouchScreenVal touchAim;
    private TouchScreenVal touchShoot;
    private TouchScreenVal touchZoom;
    private TouchScreenVal touchBreath;
    /// <summary>
    /// Screen size read once in Start; every rectangle and GetFontSize are fractions of these two
    /// values.
    /// </summary>
    private int w;
    private int h;
	private AppLevelData AppLData;
	public GUIStyle MainGUI;
	private bool blnShoot;
    private bool blnZoom;
	public GUIStyle ShootBtnStyle;
	public GUIStyle ZoomBtnStyle;
    public GUIStyle BreathBtnStyle;
    public GUIStyle PauseBtnStyle;
	public GUIStyle SliderStyle;
	public GUIStyle SliderThumbStyle;
	public GUISkin SliderSkin;
	private Rect KillsRect, lblKilledRect;
	private Rect TimerRect, lblTimerRect;
	private Rect ScoreBarRect, ScoreRect;
	private Rect MissedRect, lblMissedRect;
	private Rect PauseRect;
    private Texture2D KillsTex, MissedTex, TimerTex, ScoreTex;
    
    /// <summary>
    /// The zoom touch flips these two flags together, so the fire button only shows, and only
    /// fires, while zoomed.
    /// </summary>
    private bool ShowZoomSlider;
    private bool ShowShootButton;
	private bool GameOver;
	/// <summary>
	/// Static, so its value carries across scene loads. Each button that leaves the failed dialog
	/// sets it to false before loading; a level that started with it still true would open with
	/// input blocked and the dialog showing.
	/// </summary>
	public static bool LevelFailedDialog = false;

    private bool showHud = true;
	/// <summary>
	/// startTime is whole seconds since level load plus one, refreshed only while the HUD is drawn.
	/// pauseTime holds the second at which pause was pressed.
	/// </summary>
	private int startTime = 0, pauseTime;
    public bool LevelCompletedDialog;
    private bool GamePauseDialog;
	private bool GamePlayerDialog;
	private float vSliderValue = 3.0f;
	private string strPlayerName = "Player 1";
	private string strTitleLabel = "Enter Your Name" ;
	private Texture texGameOverDialog, texLevelCompletedDialog, texLevelFailedDialog, texPauseDialog, texPlayerDialog;
	public GUIStyle MenuBtnStyle, PDNextBtnStyle, RestartBtnStyle, PDMenuBtnStyle, PDRestartBtnStyle, PDResumeBtnStyle, SubmitBtnStyle, SkipBtnStyle, NameTfStyle;

	/// <summary>
	/// Working copies that HeadShotsBonus counts down to zero, while the AppLData values keep the
	/// figures the dialog shows.
	/// </summary>
	private int HeadShots, Accuracy;
	/// <summary>
	/// Guards the one-time scoring block that both end dialogs share. Once it is cleared, repeated
	/// OnGUI calls don't score or save again.
	/// </summary>
	private bool invokeHeadShotsBonus = true;
	/// <summary>
	/// Level time limit in seconds. Resuming from pause raises it by the paused span.
	/// </summary>
	private int timeDuration = 300;
	private float FontSize = 16.0f;
	/// <summary>
	/// Keep each ad request to once per scene load; Start sets both to false.
	/// </summary>
	private bool is_chartboost_shown, is_heyzap_shown;
	/// <summary>
	/// Kill count at which the HUD timer stops being drawn.
	/// </summary>
	public int target = 13;

    void Start()
    {
        w = Screen.width;
        h = Screen.height;
        // Time.timeScale is global and the pause dialog sets it to 0. Setting it to 1 here makes
        // the level start running.
        Time.timeScale = 1;

        is_chartboost_shown = false;
        is_heyzap_shown = false;

		AppLData    = AppLevelData.Instance;
		AppLData.ResetData ();
        
        // The unlocked-level count is stored under the selected bird's tag. Update compares it
        // with the numeric scene name when the level is cleared.
        AppLevelData.UnlockLevels = PlayerPrefs.GetInt(AppLevelData.SelectedBirdTag);

		AppLData.ShotPlayed = false;
		// The name dialog opens until a player is registered on the leaderboard.
		GamePlayerDialog = !PlayerPrefs.GetString (AppLevelData.PLAYER_EXISTS_KEY, "false").Equals ("true");
		AppLData.SetPlayerPos (transform.position);
		// StartCoroutine runs the coroutine body up to its first yield at once, so the leaderboard
		// lookup happens inside Start's frame.
		StartCoroutine (GetOverallBestScore ());

		if (AppLData.VolumeOn) {
			AudioListener.pause = false;			
		} else {
			AudioListener.pause = true;			
		}	

		// Each button style gets its Off texture for normal and its On texture for hover and
		// active, so a pressed button shows lit.
		ShootBtnStyle.normal.background = Resources.Load ("FireOff") as Texture2D;
		ShootBtnStyle.hover.background = Resources.Load ("FireOn") as Texture2D;
		ShootBtnStyle.active.background =  Resources.Load ("FireOn") as Texture2D;

		ZoomBtnStyle.normal.background = Resources.Load ("ZoomOff") as Texture2D;
		ZoomBtnStyle.hover.background = Resources.Load ("ZoomOn") as Texture2D;
		ZoomBtnStyle.active.background =  Resources.Load ("ZoomOn") as Texture2D;

        BreathBtnStyle.normal.background = Resources.Load("HoldBreathOff") as Texture2D;
        BreathBtnStyle.hover.background = Resources.Load("HoldBreathOn") as Texture2D;
        BreathBtnStyle.active.background = Resources.Load("HoldBreathOn") as Texture2D;

        PauseBtnStyle.normal.background = Resources.Load("PauseOff") as Texture2D;
        PauseBtnStyle.hover.background = Resources.Load("PauseOn") as Texture2D;
        PauseBtnStyle.active.background = Resources.Load("PauseOn") as Texture2D;

		// Heights use w as well as widths, so boxes keep their shape on any aspect ratio. On
		// 1280x720, KillsRect sits at (12.8, 7.2) and is 256 by 102.4.
		KillsRect = new Rect (w * 0.01f, h * 0.01f, w * 0.2f, w * 0.08f);
		TimerRect = new Rect (w - w * 0.21f, h * 0.01f, w * 0.2f, w * 0.08f);
		MissedRect = new Rect (w - w * 0.21f, h * 0.16f, w * 0.2f, w * 0.08f);
		lblMissedRect = new Rect (w * 0.9f, h * 0.21f, w * 0.17f, w * 0.1f);
		lblKilledRect = new Rect (w * 0.13f, h * 0.056f, w * 0.2f, w * 0.1f);
		lblTimerRect = new Rect (w * 0.87f, h * 0.06f, w * 0.2f, w * 0.1f);

        PauseRect   = new Rect(w*0.01f, h*0.80f, w*0.07f, w*0.07f);

        ScoreBarRect = new Rect(w * 0.01f, h * 0.17f, w * 0.2f, w * 0.04f);
        ScoreRect = new Rect(w * 0.04f, h * 0.19f, w * 0.2f, w * 0.04f);

        KillsTex = Resources.Load("kills") as Texture2D;
        MissedTex = Resources.Load("missed") as Texture2D;
        TimerTex = Resources.Load("time") as Texture2D;
        ScoreTex = Resources.Load("score-bar") as Texture2D;

		SliderStyle.normal.background = Resources.Load ("SliderBar") as Texture2D;
		SliderThumbStyle.normal.background = Resources.Load ("SliderThumb") as Texture2D;

		texGameOverDialog = Resources.Load ("GameOverBg") as Texture;
		texLevelCompletedDialog = Resources.Load ("LevelCompletedBg") as Texture;
		texPauseDialog = Resources.Load ("PauseDlgBg") as Texture;
		texPlayerDialog = Resources.Load ("PopupNameBg") as Texture;
		texLevelFailedDialog = Resources.Load ("LevelFailedBg") as Texture;

		MenuBtnStyle.normal.background = Resources.Load ("MenuOff") as Texture2D;
		MenuBtnStyle.hover.background = Resources.Load ("MenuOn") as Texture2D;
		MenuBtnStyle.active.background =  Resources.Load ("MenuOn") as Texture2D;

		RestartBtnStyle.normal.background = Resources.Load ("RestartOff") as Texture2D;
		RestartBtnStyle.hover.background = Resources.Load ("RestartOn") as Texture2D;
		RestartBtnStyle.active.background =  Resources.Load ("RestartOn") as Texture2D;

		PDMenuBtnStyle.normal.background = Resources.Load ("PDMenuOff") as Texture2D;
		PDMenuBtnStyle.hover.background = Resources.Load ("PDMenuOn") as Texture2D;
		PDMenuBtnStyle.active.background =  Resources.Load ("PDMenuOn") as Texture2D;

		PDNextBtnStyle.normal.background = Resources.Load ("NextOff") as Texture2D;
		PDNextBtnStyle.hover.background = Resources.Load ("NextON") as Texture2D;
		PDNextBtnStyle.active.background =  Resources.Load ("NextON") as Texture2D;
	
		PDRestartBtnStyle.normal.background = Resources.Load ("PDRestartOff") as Texture2D;
		PDRestartBtnStyle.hover.background = Resources.Load ("PDRestartOn") as Texture2D;
		PDRestartBtnStyle.active.background =  Resources.Load ("PDRestartOn") as Texture2D;

		PDResumeBtnStyle.normal.background = Resources.Load ("PDResumeOff") as Texture2D;
		PDResumeBtnStyle.hover.background = Resources.Load ("PDResumeOn") as Texture2D;
		PDResumeBtnStyle.active.background =  Resources.Load ("PDResumeOn") as Texture2D;

		NameTfStyle.normal.background = Resources.Load ("TextBg") as Texture2D;

		SubmitBtnStyle.normal.background = Resources.Load ("SubmitOff") as Texture2D;
		SubmitBtnStyle.hover.background = Resources.Load ("SubmitOn") as Texture2D;
		SubmitBtnStyle.active.background =  Resources.Load ("SubmitOn") as Texture2D;
		
		SkipBtnStyle.normal.background = Resources.Load ("SkipOff") as Texture2D;
		SkipBtnStyle.hover.background = Resources.Load ("SkipOn") as Texture2D;
		SkipBtnStyle.active.background =  Resources.Load ("SkipOn") as Texture2D;

        Application.targetFrameRate = 60;

        // The move area covers the left half below the top fifth of the screen, which leaves the
        // kill counter and score bar area at the top out of touch handling.
        touchMove   = new TouchScreenVal(new Rect(0, h * 0.2f, (float)Screen.width / 2, (float)Screen.height - h*0.2f));
        touchAim    = new TouchScreenVal(new Rect((float)Screen.width / 2, 0, (float)Screen.width, (float)Screen.height));
        // Shoot and zoom are squares a tenth of the screen width wide. The breath square is sized
        // from the height.
        touchShoot  = new TouchScreenVal(new Rect(w*0.87f, h*0.8f, w*0.1f, w*0.1f));
        touchZoom   = new TouchScreenVal(new Rect(w*0.87f, h*0.6f, w*0.1f, w*0.1f));
        touchBreath = new TouchScreenVal(new Rect(w * 0.03f, h * 0.81f, h * 0.18f, h * 0.18f));
    }

    void Awake()
    {
        // Awake runs before Start and Update, so both components are cached before any input is
        // read.
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
    }

    void Update()
    {
		// Input and the end checks run only while no end dialog is up. Once a dialog opens, this
		// whole block stops.
		if (!GameOver && !LevelFailedDialog && !LevelCompletedDialog)
        {

            // Aiming follows drags inside touchMove's area.
            Vector2 v2dir = touchMove.OnDragDirection();
            FPSmotor.Aim(v2dir);
            Vector2 v2Move = touchMove.OnTouchDirection();
            FPSmotor.Jump(Input.GetButton("Jump"));

            // A press fires only while zoomed. A press while not zoomed matches neither branch, so
            // blnShoot keeps its last value.
            if (touchShoot.OnTouchPress() && ShowShootButton)
            {
                blnShoot = true;
                gunHanddle.Shoot();
				AppLData.ShotPlayed = true ;
            }
            else if (!touchShoot.OnTouchPress())
            {
                blnShoot = false;
            }

            // Each zoom press flips both flags and calls Zoom, so the slider and the fire button
            // appear and disappear together.
            if (touchZoom.OnTouchPress())
            {
                if (ShowZoomSlider)
                {
                    ShowZoomSlider = false;
                    ShowShootButton = false;
                }
                else
                {
                    ShowZoomSlider = true;
                    ShowShootButton = true;
                }
                    gunHanddle.Zoom();
            }

            // This runs once: the completed dialog then stops this input block, so shots at the
            // dialog are not counted as misses.
            if(AppLData.Killed == AppLevelData.BirdsCount)
			{
				// Scene names are parsed as level numbers, and int.Parse throws on a name that
				// isn't numeric. Clearing scene "3" while UnlockLevels is 3 stores 4 under the
				// bird's tag.
				if(AppLevelData.UnlockLevels <= int.Parse(Application.loadedLevelName))
				{
					PlayerPrefs.SetInt (AppLevelData.SelectedBirdTag.ToString (), int.Parse (Application.loadedLevelName) + 1);
					PlayerPrefs.Save ();
				}
                showHud = false;
				LevelCompletedDialog = true;
			}

            // Failure needs misses to equal the limit exactly; this check runs every frame until
            // the dialog flag stops the block.
            if(AppLevelData.Missed == AppLevelData.Max_Missed_Fire)
			{
                showHud = false;
				LevelFailedDialog = true;
			}
        }
    }
 	
    //Displaying OnGUI
    void OnGUI()
    {
        // OnGUI can run several times a frame, once for each GUI event, so everything below also
        // runs once per event.
        if (showHud)
        {
            ShowHud();
        }

		// Only running out of time raises the failed dialog here. Reaching the kill target alone
		// changes nothing in this block.
		if (AppLData.Killed >= target || startTime >= timeDuration) {
			if (!GameOver && startTime >= timeDuration) {
				LevelFailedDialog = true;
				showHud = false;
			}
		}

        // if game pause dialog is true
        if (GamePauseDialog)
        {
            // The pause ad is requested only on the first pause of the scene, even if pause is
            // opened again.
            if (!is_chartboost_shown)
            {
                Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
                Chartboost.CBBinding.showInterstitial("Default");
                is_chartboost_shown = true;
            }
            ShowPauseDialog();
        }

        // Drawn after the HUD and the pause dialog, so the name dialog sits on top of them.
        if (GamePlayerDialog) {
			ShowPlayerNameDialog();
		}

        // if level completed
        if (LevelCompletedDialog)
        {
            ShowLevelCompletedDialog(); 
        }

        // if level failed
        if (LevelFailedDialog)
        {
            if (!is_heyzap_shown)
            {                
                HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
                HZInterstitialAd.show(string.Empty);
                is_heyzap_shown = true;
            }
            ShowLevelFailedDialog();
        }

    }

	void ShowHud()
	{
		GUI.DrawTexture (KillsRect, KillsTex);
		GUI.DrawTexture (TimerRect, TimerTex);
		GUI.DrawTexture (MissedRect, MissedTex);
		GUI.DrawTexture (ScoreBarRect, ScoreTex);
		MainGUI.fontSize = 35;
		MainGUI.fontStyle = FontStyle.Bold;
		MainGUI.normal.textColor = Color.white;

		// GetFontSize scales text with the smaller screen side: on 1280x720, 720/22 gives 32.
		MainGUI.fontSize = GetFontSize (22);
		GUI.Label (lblKilledRect, AppLData.Killed.ToString () + "/" + AppLevelData.BirdsCount, MainGUI);
		GUI.Label (lblMissedRect, AppLevelData.Missed + "/" + AppLevelData.Max_Missed_Fire, MainGUI);
		MainGUI.fontSize = 13;
		GUI.Label (ScoreRect, "Score: " + AppLData.score + "", MainGUI);

		// Half a second into the level, startTime is 1, so the countdown shows 299 seconds as
		// "00:04:59".
		startTime = (int)Time.timeSinceLevelLoad + 1;
		// The timer stops being drawn once kills reach the target or time runs out.
		if (AppLData.Killed < target && startTime < timeDuration) {
			TimeSpan time = TimeSpan.FromSeconds (timeDuration - startTime);
			string str = string.Format ("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
			MainGUI.fontSize = GetFontSize (22);
			GUI.Label (lblTimerRect, str, MainGUI);
		}

		if (ShowZoomSlider) {
			GUI.skin = SliderSkin;
			// The slider runs from 1 at the top to 0 at the bottom, and ZoomAdjust takes any value
			// between. It starts from 3.0.
			vSliderValue = GUI.VerticalSlider (new Rect (w * 0.9f, h * 0.3f, w * 0.1f, h * 0.2f), vSliderValue, 1.0f, 0.0f);
			// ZoomAdjust receives the slider value on every GUI event while the slider is shown,
			// not only when it moves.
			gunHanddle.ZoomAdjust (vSliderValue);
		}

		// Only raises the flag and records the second. ShowPauseDialog hides the HUD and sets
		// timeScale to 0 on the next GUI pass.
		if (GUI.Button (PauseRect, string.Empty, PauseBtnStyle)) {
			GamePauseDialog = true;
			pauseTime = (int)Time.timeSinceLevelLoad;
		}

        if (ShowShootButton)
        {
            // The shoot and zoom buttons are drawn for looks only; their click results are ignored
            // because Update reads the touches itself.
            GUI.Button(touchShoot.AreaTouch, string.Empty, ShootBtnStyle);
        }

        GUI.Button(touchZoom.AreaTouch, string.Empty, ZoomBtnStyle);
	}

	void ShowPlayerNameDialog()
	{
		// Square dialog half the screen width on a side, centred across. On 1280x720 it is 640 by
		// 640 at (320, 40).
		Rect dlgRect = new Rect (0.5f * w - 0.5f * w * 0.5f, 0.5f * h - 0.5f * w * 0.5f, 0.5f * w, 0.5f * w);
		float d_width 	= dlgRect.width ;
		float d_height 	= dlgRect.height;
		GUI.BeginGroup (dlgRect); 
		GUI.DrawTexture (new Rect(0, 0, d_width, d_width),texPlayerDialog);
		MainGUI.normal.textColor = Color.white;
		MainGUI.fontSize = 20;
		MainGUI.fontStyle = FontStyle.Italic;
		MainGUI.fontSize = GetFontSize (20);
		GUI.Label (new Rect (0.1f * d_width, 0.36f * d_height, 0.2f * d_width, 0.1f * d_width), strTitleLabel, MainGUI);
		NameTfStyle.alignment = TextAnchor.MiddleLeft;
		strPlayerName = GUI.TextField(new Rect(0.08f * d_width, 0.45f * d_height, 0.85f * d_width, 0.1f * d_width), strPlayerName, NameTfStyle);
		// If CreatePlayer fails, the dialog stays open with a new prompt. On success the name is
		// saved and the exists key set, so Start skips this dialog from then on and CreateScore
		// may post scores.
		if (GUI.Button (new Rect (0.5f * d_width, 0.7f * d_height, 0.47f * d_width, 0.2f * d_width),string.Empty, SubmitBtnStyle)) {
			if(!LeaderBoards.CreatePlayer(strPlayerName)) {
				strTitleLabel  = "Username already exists enter another name";
			}
			else {
				PlayerPrefs.SetString (AppLevelData.PLAYER_EXISTS_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.PLAYER_NAME_KEY, strPlayerName);
				PlayerPrefs.Save ();
				GamePlayerDialog = false;
			}
		}
		// Skip closes the dialog for this scene only. Nothing is saved, so the dialog returns on
		// the next level load.
		if (GUI.Button (new Rect (0.05f * d_width, 0.7f * d_height, 0.47f * d_width, 0.2f * d_width),string.Empty, SkipBtnStyle))
		{
			GamePlayerDialog = false;
			
		}
		GUI.EndGroup(); 
	}

    void ShowLevelFailedDialog()
    {
        // Box 60% of the screen width across and 57% of it high, centred across the screen.
        Rect dlgRect = new Rect(w * 0.5f - 0.5f * w * 0.6f,
                                h * 0.5f - 0.5f * w * 0.6f,
                                w * 0.6f, w * 0.57f);

        float d_width = dlgRect.width;
        float d_height = dlgRect.height;

        GUI.BeginGroup(dlgRect);

        GUI.DrawTexture(new Rect(0, 0, d_width, d_width), texGameOverDialog);

		MainGUI.normal.textColor = Color.white;
		MainGUI.fontStyle = FontStyle.Bold;
		MainGUI.fontSize = 35;
		MainGUI.alignment =	 TextAnchor.MiddleLeft;
		GUI.Label (new Rect (d_width * 0.54f,d_height * 0.27f,d_width*0.2f,d_width*0.1f),AppLData.OverAllTopScore.ToString(),MainGUI);

		// Runs on the first GUI event that draws this dialog, and never again in the scene.
		if(invokeHeadShotsBonus)
		{
			invokeHeadShotsBonus = false;
			HeadShots = AppLData.HeadShots;
			getAccuracy();
			Accuracy = AppLData.Accuracy;
			// Score is rebuilt from kills alone, and coins start at 0 so HeadShotsBonus can count
			// the bonus up on screen.
			AppLData.score = AppLData.Killed * 10;
			AppLData.coins = 0;
			int savedCoins      = PlayerPrefs.GetInt(AppLevelData.COINS_KEY,0);
			// The best score is judged and stored with the head-shot points that the dialog adds.
			// For example, 8 kills and 2 head shots make 100.
			int levelScore      = AppLData.score + (HeadShots * 10);
			int storedBestScore = PlayerPrefs.GetInt (AppLevelData.BEST_SCORE_KEY, 0);
			// CreateScore reads BEST_SCORE_KEY before the write below, so it compares the score
			// with the best stored before this level.
			StartCoroutine (CreateScore ());
			if(levelScore > storedBestScore)
			{
				PlayerPrefs.SetInt (AppLevelData.BEST_SCORE_KEY, levelScore);
			}
			// The saved total already includes the whole bonus that the animation will show. Two
			// head shots and 60 accuracy add 2*5 + 60*10 = 610 coins.
			PlayerPrefs.SetInt(AppLevelData.COINS_KEY,(savedCoins + (HeadShots * 5) + (Accuracy * 10)));
			PlayerPrefs.Save ();
			// The first bonus step comes after 2 seconds and the next ones every 0.3 seconds,
			// while these labels redraw the rising values.
			InvokeRepeating("HeadShotsBonus",2,0.3f);
		}
		MainGUI.fontSize = 20;
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.42f,d_width*0.2f,d_width*0.1f), AppLData.HeadShots.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.50f,d_width*0.2f,d_width*0.1f), AppLData.Killed.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.58f,d_width*0.2f,d_width*0.1f), AppLData.Accuracy.ToString() + "%", MainGUI);
		GUI.Label (new Rect (d_width * 0.75f,d_height * 0.43f,d_width*0.2f,d_width*0.1f), AppLData.score.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.75f,d_height * 0.54f,d_width*0.2f,d_width*0.1f), AppLData.coins.ToString(), MainGUI);

		// Checked on every GUI event: once both counters reach zero, all repeating invokes on this
		// component stop.
		if(HeadShots == 0 && Accuracy == 0 )
		{
			CancelInvoke();
		}
		// Leaves for the level list; the static failed flag is cleared first so the next scene
		// starts with input enabled.
		if (GUI.Button (new Rect (d_width * 0.08f, d_height * 0.75f, 0.45f * d_width, 0.19f * d_width),string.Empty, MenuBtnStyle)) {
			LevelFailedDialog = false;
			AppLData.ResetData();
			Application.LoadLevel("Levels");
		}

		if (GUI.Button (new Rect (d_width * 0.5f, d_height * 0.75f, 0.45f * d_width, 0.19f * d_width),string.Empty, RestartBtnStyle)) {
			AppLData.ResetData();
			LevelFailedDialog = false;
			Application.LoadLevel(Application.loadedLevelName);
		}

        GUI.EndGroup();
    }

    /// <summary>
    /// Two-button dialog drawn on the level-failed texture; each button resets the shared data,
    /// clears the failed flag and loads the level list or this scene again.
    /// </summary>
    void ShowGameOverDialog()
    {
        Rect dlgRect = new Rect(w * 0.5f - 0.5f * w * 0.6f,
                                    h * 0.5f - 0.5f * w * 0.6f,
                                    w * 0.6f, w * 0.57f);

        float d_width = dlgRect.width;
        float d_height = dlgRect.height;

        GUI.BeginGroup(dlgRect);

        

		GUI.DrawTexture (new Rect (0, 0, d_width, d_width), texLevelFailedDialog);
		if (GUI.Button (new Rect (d_width * 0.2f, d_height * 0.4f, 0.62f * d_width, 0.1f * d_width),string.Empty, PDMenuBtnStyle)) {			
			AppLData.ResetData ();
			LevelFailedDialog = false;
			Application.LoadLevel("Levels");
		}
		if (GUI.Button (new Rect (d_width * 0.2f, d_height * 0.65f, 0.62f * d_width, 0.1f * d_width),string.Empty, PDRestartBtnStyle)) 
		{			
			AppLData.ResetData ();
			LevelFailedDialog = false;
			Application.LoadLevel(Application.loadedLevelName);
		}
        GUI.EndGroup();

        
    }

	/// <summary>
	/// Stores the result in AppLData.Accuracy and also returns it; the dialogs ignore the return
	/// value and read the field.
	/// </summary>
	private int getAccuracy()
	{
		if(AppLData.Killed == 0)
		{
			AppLData.Accuracy = 0;
		}
		else
		{
			// Accuracy is (kills - misses) as a share of BirdsCount. For example, 8 kills, 2 misses
			// and 10 birds give 60. As many misses as kills, or more, give 0.
			AppLData.Accuracy = (int)((Math.Max(0f, (float)(AppLData.Killed - AppLevelData.Missed))/ AppLevelData.BirdsCount) * 100f) ;
		}
		return AppLData.Accuracy;
	}

    /// <summary>
    /// Same one-time scoring and bonus count as the failed dialog, with a third button that goes on
    /// to the next level.
    /// </summary>
    void ShowLevelCompletedDialog()
    {
        Rect dlgRect = new Rect(w * 0.5f - 0.5f * w * 0.6f,
                                h * 0.5f - 0.5f * w * 0.6f,
                                w * 0.6f, w * 0.57f);
        
        float d_width = dlgRect.width;
        float d_height = dlgRect.height;


        GUI.BeginGroup(dlgRect);

        GUI.DrawTexture(new Rect(0, 0, d_width, d_width), texLevelCompletedDialog);

		MainGUI.normal.textColor = Color.white;
		MainGUI.fontStyle = FontStyle.Bold;
		MainGUI.fontSize = 35;
		MainGUI.alignment =	 TextAnchor.MiddleLeft;
		GUI.Label (new Rect (d_width * 0.54f,d_height * 0.27f,d_width*0.2f,d_width*0.1f),AppLData.OverAllTopScore.ToString(),MainGUI);

		if(invokeHeadShotsBonus)
		{
			invokeHeadShotsBonus = false;
			HeadShots = AppLData.HeadShots;
			getAccuracy();
			Accuracy = AppLData.Accuracy;
			AppLData.score = AppLData.Killed * 10;
			AppLData.coins = 0;
			int origCoins = PlayerPrefs.GetInt(AppLevelData.COINS_KEY,0);
			// Head shots add 10 each here as well, so 8 kills and 2 head shots give 100.
			int currentTopscore = AppLData.score + (HeadShots * 10);
			int oldTopScore     = PlayerPrefs.GetInt (AppLevelData.BEST_SCORE_KEY, 0);
			StartCoroutine (CreateScore ());
			if(currentTopscore > oldTopScore)
			{
				PlayerPrefs.SetInt (AppLevelData.BEST_SCORE_KEY, currentTopscore);
			}
			PlayerPrefs.SetInt(AppLevelData.COINS_KEY,(origCoins + (HeadShots * 5) + (Accuracy * 10)));			
			PlayerPrefs.Save ();
			InvokeRepeating("HeadShotsBonus",2,0.3f);
		}
		MainGUI.fontSize = 20;
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.42f,d_width*0.2f,d_width*0.1f), AppLData.HeadShots.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.50f,d_width*0.2f,d_width*0.1f), AppLData.Killed.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.35f,d_height * 0.58f,d_width*0.2f,d_width*0.1f), AppLData.Accuracy.ToString() + "%", MainGUI);
		GUI.Label (new Rect (d_width * 0.75f,d_height * 0.43f,d_width*0.2f,d_width*0.1f), AppLData.score.ToString(), MainGUI);
		GUI.Label (new Rect (d_width * 0.75f,d_height * 0.54f,d_width*0.2f,d_width*0.1f), AppLData.coins.ToString(), MainGUI);

		if(HeadShots == 0 && Accuracy == 0 )
		{
			CancelInvoke();
		}
		if (GUI.Button (new Rect (d_width * 0.08f, d_height * 0.65f, 0.45f * d_width, 0.19f * d_width),string.Empty, MenuBtnStyle)) {			
			LevelCompletedDialog = false;
			AppLData.ResetData();
			Application.LoadLevel("Levels");
		}

		if (GUI.Button (new Rect (d_width * 0.5f, d_height * 0.65f, 0.45f * d_width, 0.19f * d_width),string.Empty, RestartBtnStyle)) {			
			AppLData.ResetData();			
			LevelCompletedDialog = false;
			Application.LoadLevel(Application.loadedLevelName);
		}

		if (GUI.Button (new Rect (d_width * 0.25f, d_height * 0.76f, 0.45f * d_width, 0.19f * d_width),string.Empty, PDNextBtnStyle)) 
		{
			AppLData.ResetData ();
			LevelCompletedDialog = false;			
			// Loads by build index, taking the numeric scene name plus one: from scene "3" it
			// loads build index 4.
			Application.LoadLevel (int.Parse (Application.loadedLevelName) + 1);
		}

        GUI.EndGroup();
    }

    void ShowPauseDialog()
    {
       	// Hides the HUD on every call, so the pause button and counters stay hidden while the
       	// dialog is open.
       	showHud = false;

        Rect dlgRect = new Rect(0.5f * w - 0.45f*w * 0.6f,
                                0.5f * h - 0.53f*w * 0.57f,
                                0.6f * w, 1 * 0.57f*w);

		GUI.BeginGroup (dlgRect); 

		float d_width = dlgRect.width;
		float d_height = dlgRect.height;

		GUI.DrawTexture (new Rect(0, 0, d_width, d_height), texPauseDialog);

		if (GUI.Button (new Rect (d_width * 0.2f, d_height * 0.3f, 0.62f * d_width, 0.1f * d_width),string.Empty, PDResumeBtnStyle)) {
			Time.timeScale = 1.0f;
			GamePauseDialog = false;
            showHud = true;
			// Adds the whole seconds of level time between the pause press and the resume press to
			// the time limit.
			timeDuration += (int)Time.timeSinceLevelLoad - pauseTime;
		}
		if (GUI.Button (new Rect (d_width * 0.2f, d_height * 0.5f, 0.62f * d_width, 0.1f * d_width),string.Empty, PDMenuBtnStyle)) {
            Time.timeScale = 1.0f;
			GamePauseDialog = false;
            showHud = true;
			AppLData.ResetData ();
			Application.LoadLevel("Levels");
		}
		if (GUI.Button (new Rect (d_width * 0.2f, d_height * 0.7f, 0.62f * d_width, 0.1f * d_width),string.Empty, PDRestartBtnStyle)) 
		{
			GamePauseDialog = false;
			Time.timeScale = 1.0f;
			AppLData.ResetData ();
			Application.LoadLevel(Application.loadedLevelName);
		}
		GUI.EndGroup ();

        // Applied after the buttons on each GUI pass: time stays frozen while the dialog is open
        // and runs again as soon as a button closes it.
        if (GamePauseDialog)
            Time.timeScale = 0;
        else
            Time.timeScale = 1.0f;
    }

	/// <summary>
	/// Each call turns one head shot into 10 score and 5 coins. Once no head shots are left, it
	/// turns one accuracy point into 10 coins. Two head shots and 60 accuracy take 62 calls and end
	/// with score +20 and coins 610.
	/// </summary>
	public void HeadShotsBonus()
	{
		if(HeadShots>0)
		{
			HeadShots--;
			AppLData.score += 10;
			AppLData.coins += 5;
		}
		else if(HeadShots == 0 && Accuracy>0)
		{
			Accuracy--;
			AppLData.coins += 10;
		}
	}

	private IEnumerator CreateScore()
	{
		// Only posts when the score beats the best score already stored. The end dialogs start
		// this before they rewrite that value with the new score and head-shot points.
		if(PlayerPrefs.GetString (AppLevelData.PLAYER_EXISTS_KEY, "false").Equals ("true"))
		{
			// An empty name is used if none was saved.
			String Name = PlayerPrefs.GetString(AppLevelData.PLAYER_NAME_KEY,string.Empty);
			Int32 LastBestScore = PlayerPrefs.GetInt(AppLevelData.BEST_SCORE_KEY, 0);
			if (LastBestScore <AppLData.score) {
				LeaderBoards.CreateScore (Name, AppLData.score);
			}
		}
		// The yield only makes this a coroutine; all the work runs inside the StartCoroutine call,
		// before the yield.
		yield return null;
	}

	/// <summary>
	/// When CheckInternet is false, OverAllTopScore keeps whatever value it already had.
	/// </summary>
	private IEnumerator GetOverallBestScore()
	{
		if(LeaderBoards.CheckInternet())
		{
			AppLData.OverAllTopScore = LeaderBoards.GetBestScore();
		}
		yield return null;
	}

	/// <summary>
	/// Integer division of the smaller screen side by Ratio, so a larger ratio gives smaller text:
	/// 720/20 gives 36.
	/// </summary>
	private int GetFontSize(int Ratio)
	{
		return ((Mathf.Min(w,h))/Ratio);
	}
}

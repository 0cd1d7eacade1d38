/*
 * Tests the parking game: touch pedals, gear and steering, gear shifts driven by engine speed, the
 * bounds of the park area, crashing, the countdown, pausing and camera views. Car and Wheels look
 * the car up again on every use because each Begin loads a new scene. Hold pairs a touch command
 * with a 0.1-second wait, so the car has run before the wheels are read.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ParkingTests : Play
{
	private static PlayerCar_Script Car
	{
		get { return GameObject.Find("Car").GetComponent<PlayerCar_Script>(); }
	}

	private static WheelCollider[] Wheels
	{
		get { return new[] { Car.FrontLeftWheel, Car.FrontRightWheel }; }
	}

	private void Hold(string down)
	{
		Run(down);
		Run("wait 0.1");
	}

	[Fact]
	public void TouchControlsDriveBrakeAndSteer()
	{
		Begin("Parking");
		Hold("down 1 1150 600");
		Assert.True(Shows("accel_On"));
		// Holding the accelerator gives each front wheel a motor torque of 50 divided by 4.31; in
		// reverse the same value is negated.
		Assert.All(Wheels, w => Assert.Equal(50 / 4.31f, w.motorTorque, 3));
		Hold("up 1");
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));

		Tap("Gear_D");
		Assert.True(Shows("Gear_R"));
		Hold("down 1 1150 600");
		Assert.All(Wheels, w => Assert.Equal(-50 / 4.31f, w.motorTorque, 3));
		Hold("up 1");
		Tap("Gear_R");

		// The brake, on its own touch id, sets a brake torque of 100 while held and 0 after
		// release.
		Hold("down 2 960 610");
		Assert.True(Shows("brakes-on"));
		Assert.All(Wheels, w => Assert.Equal(100, w.brakeTorque));
		Hold("up 2");
		Assert.All(Wheels, w => Assert.Equal(0, w.brakeTorque));

		Hold("down 3 170 560");
		// Dragging the wheel control 170 pixels left or right from where it was pressed turns the
		// front wheels to -10 or 10 degrees, and letting go centres them.
		Hold("move 3 0 560");
		Assert.All(Wheels, w => Assert.Equal(-10, w.steerAngle, 3));
		Hold("move 3 330 560");
		Assert.All(Wheels, w => Assert.Equal(10, w.steerAngle, 3));
		Hold("up 3");
		Assert.All(Wheels, w => Assert.Equal(0, w.steerAngle));
	}

	[Fact]
	public void FingerSlidingOffAButtonReleasesIt()
	{
		Begin("Parking");
		Hold("down 1 1150 600");
		// Sliding the finger off the accelerator releases it even though the touch is still down.
		Hold("move 1 900 300");
		Assert.False(PlayerCar_Script.ForwardButtonPressed);
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Hold("up 1");
	}

	[Fact]
	public void GearsShiftUpAndDownOnlyWhenAGearFits()
	{
		Begin("Parking");
		// The rpm command sets the engine speed: 100 stays in gear 1 with a pitch of 1.9, 1000
		// still leaves gear 1, and 30 drops to gear 0, where 20 leaves it.
		Run("rpm 100");
		Assert.Equal(1, Car.CurrentGear);
		Run("wait 0.1");
		Assert.Contains("pitch 1.9", Host.Describe(Car.gameObject));
		Run("rpm 1000");
		Assert.Equal(1, Car.CurrentGear);
		Run("rpm 30");
		Assert.Equal(0, Car.CurrentGear);
		Run("rpm 20");
		Assert.Equal(0, Car.CurrentGear);
	}

	[Fact]
	public void ParkingInTheAreaCompletesTheLevel()
	{
		Begin("Parking");
		Run("wait 170");
		// Placing the car in the bay after 170 seconds completes the level: it saves 300 minus the
		// elapsed time under Parking and 13 under Level, disables steering and stops time.
		Run("place Car 0 0.5 25");
		Assert.True(Shows("level-cmplted-frame"));
		// The score counts down from this level's 300 seconds.
		Assert.Equal(300 - Car.startTime, PlayerPrefs.GetInt("Parking"));
		Assert.InRange(Car.startTime, 170, 172);
		Assert.Equal(13, PlayerPrefs.GetInt("Level"));
		Assert.False(Car.GetComponent<tuchsteering>().enabled);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("HZInterstitialAd.show", Log);
		// Next and main menu point at scenes that can't be loaded, so those taps return empty and
		// the log records the failure; only restart reloads Parking.
		Assert.Equal("", Tap("next-btn-off"));
		Assert.Contains("(13) couldn't be loaded", Log);
		Assert.Equal("", Tap("main-menu-btn-off"));
		Assert.Contains("Level 'LevelsMenu' (-1) couldn't be loaded", Log);
		Assert.Equal("scene Parking", Tap("restart-btn-off"));
	}

	[Fact]
	public void ParkAreaBoundsOnEachSide()
	{
		// Each pair brackets one edge of the bay, putting the edges between -1.6 and -1.4 and
		// between 0.4 and 0.6 in x, and between 24.1 and 24.3 and between 25.7 and 25.9 in z;
		// every point starts a fresh scene.
		string[] inside = { "-1.4 0.5 25", "0.4 0.5 25", "0 0.5 24.3", "0 0.5 25.7" };
		string[] outside = { "-1.6 0.5 25", "0.6 0.5 25", "0 0.5 24.1", "0 0.5 25.9" };
		foreach (string place in inside)
		{
			Begin("Parking");
			Run("place Car " + place);
			Assert.True(Car.levelCompleted, place);
		}
		foreach (string place in outside)
		{
			Begin("Parking");
			Run("place Car " + place);
			Assert.False(Car.levelCompleted, place);
		}
	}

	[Fact]
	public void CrashingIntoAnObstacleFailsButTheTerrainDoesNot()
	{
		Begin("Parking");
		// Touching the terrain is ignored, while hitting an obstacle shows the failed frame, plays
		// a glass-break sound and logs an interstitial call.
		Run("collide Car Terrain");
		Assert.False(Shows("failed-frame"));
		Run("collide Car Obstacle");
		Assert.True(Shows("failed-frame") && Shows("main-menu-btn-off"));
		Assert.Contains("sound Glass_Break-sound_artist-958181291", Host.Describe(Car.gameObject));
		Assert.Contains("Chartboost.CBBinding.showInterstitial", Log);
		Assert.Equal("scene Parking", Tap("restart-btn-off"));
	}

	[Fact]
	public void TimeOverAtZero()
	{
		Begin("Parking");
		// After 298.9 of the 300 seconds the clock shows 0:01, and 0.2 seconds more reach zero and
		// fail the level.
		Run("wait 298.9");
		Assert.True(Shows("0:01") && !Shows("failed-frame"));
		Run("wait 0.2");
		Assert.True(Car.timeOver && Shows("failed-frame") && Shows("restart-btn-off") && Shows("main-menu-btn-off"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		Begin("Parking");
		Run("key Escape");
		Assert.True(Shows("pause-menu-frame"));
		Assert.Equal(0f, Time.timeScale);
		Tap("resume-btn-off");
		Assert.False(Shows("pause-menu-frame"));
		Assert.Equal(1f, Time.timeScale);
		// Escape toggles the pause menu, so pressing it twice leaves the game running.
		Run("key Escape");
		Run("key Escape");
		Assert.True(Shows("pause-off") && !Shows("pause-menu-frame"));
		Assert.Equal(1f, Time.timeScale);
		Tap("pause-off");
		Assert.Equal("scene Parking", Tap("restart-btn-off"));
		Tap("pause-off");
		Assert.Equal("scene MainMenu", Tap("main-menu-btn-off"));
	}

	[Fact]
	public void CameraButtonStepsThroughTheViews()
	{
		Begin("Parking");
		SmoothFollow follow = GameObject.Find("Camera").GetComponent<SmoothFollow>();
		Tap("camera");
		// Five taps cycle the views: the first moves the camera to (0, 12.5, -10), following is
		// off after the third, the fourth turns it back on, and the fifth turns it off again at
		// the same fixed position.
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 12.5f, -10), follow.transform.position), 3);
		Tap("camera");
		Tap("camera");
		Assert.False(follow.enabled);
		Tap("camera");
		Assert.True(follow.enabled);
		Tap("camera");
		Assert.False(follow.enabled);
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 12.5f, -10), follow.transform.position), 3);
	}
}

/*
 * Drives the hunting game from its menus into play: the bird and level pickers, the crow level's
 * HUD, aiming, zoom and shooting, completing and failing a level, pausing, sparrow perching and a
 * duck's patrol. Each test starts a scene through Begin, acts with taps, drags and waits, and
 * reads results from drawn items, the host log, PlayerPrefs and the AppLevelData statics. Tap
 * returns what the command produced, so a scene change comes back as a "scene" string and a tap
 * that does nothing comes back empty.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class HuntingTests : Play
{
	[Fact]
	public void BirdSelectionOpensTheNextBirdOnlyAfterTheFirstIsFinished()
	{
		Begin("Hunting-Selection");
		Assert.True(Shows("Crow") && Shows("SelectOff") && !Shows("lock"));
		Tap("PreviousOff");
		Assert.True(Shows("Crow"));
		Tap("NextOff");
		Tap("NextOff");
		Assert.True(Shows("Sparrow") && Shows("lock") && !Shows("SelectOff"));
		// An empty result means tapping the locked bird loads nothing.
		Assert.Equal("", Tap("lock"));

		// Storing 9 under Crow counts the first bird as finished, which unlocks Sparrow; after a
		// 0.1-second wait, Select opens the level picker with Sparrow chosen.
		PlayerPrefs.SetInt("Crow", 9);
		Run("wait 0.1");
		Assert.Equal("scene Levels", Tap("SelectOff"));
		Assert.Equal("Sparrow", AppLevelData.SelectedBirdTag);

		Begin("Hunting-Selection");
		Assert.Equal("scene MainMenu", Tap("BackOff"));
	}

	[Fact]
	public void LevelPickerOpensOnlyUnlockedLevels()
	{
		AppLevelData.SelectedBirdTag = "Crow";
		Begin("Levels");
		// With no saved progress only level 1 on the first page is open, so five locks are drawn
		// and tapping Level2 does nothing.
		Assert.Equal(5, Host.Drawn.FindAll(d => d.what == "lock").Count);
		Assert.Equal("", Tap("Level2"));
		Tap("NextOff");
		Assert.True(Shows("MissionB") && Shows("Level7"));
		Tap("PreviousOff");
		Assert.True(Shows("MissionA"));
		Assert.Equal("scene 1", Tap("Level1"));

		Begin("Levels");
		Assert.Equal("scene Hunting-Selection", Tap("BackOff"));
	}

	[Fact]
	public void CrowLevelHudAimZoomAndShots()
	{
		BeginCrowLevel("1");
		Assert.Equal(5, All<CrowScript>().Length);
		Assert.True(Shows("0/5") && Shows("0/10") && Shows("Score: 0") && Shows("00:04:59"));
		// Waits in half-second steps, at most 40 times, until no crow is still flying to its
		// perch.
		for (int i = 0; i < 40 && Array.Exists(All<CrowScript>(), c => c.IsFly); i++)
			Run("wait 0.5");
		List<string> perches = new List<string>();
		foreach (CrowScript crow in All<CrowScript>())
		{
			Assert.False(crow.IsFly);
			// Each landed crow must sit within 0.1 of the object named by its targetPointNo, and
			// the set check below needs five different perches.
			Assert.True(Vector3.Distance(GameObject.Find("" + crow.targetPointNo).transform.position, crow.transform.position) < 0.1f);
			perches.Add("" + crow.targetPointNo);
		}
		Assert.Equal(5, new HashSet<string>(perches).Count);

		// A 100-pixel drag to the right on the left half turns the player 10 degrees, the same 0.1
		// degree a pixel that AimAt relies on.
		Run("down 1 300 400");
		Run("move 1 400 400");
		Run("up 1");
		Assert.Equal(10, GameObject.Find("Player").transform.rotation.eulerAngles.y, 3);
		// Space lifts the player above its standing height of 1.6, and after 2 seconds it is back
		// at 1.6.
		Run("key space");
		Assert.True(GameObject.Find("Player").transform.position.y > 1.6f);
		Run("wait 2");
		Assert.Equal(1.6f, GameObject.Find("Player").transform.position.y);

		Tap("ZoomOff");
		Assert.True(Shows("FireOff"));
		Assert.Contains(Host.Drawn, d => d.kind == "VerticalSlider");
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		// Zoom opens at a 15-degree field of view.
		Assert.Equal(15, camera.fieldOfView, 3);
		// Halfway down the slider is half the extra zoom.
		Run("tap 1216 288");
		Assert.Equal(20, camera.fieldOfView, 3);

		// One body shot kills the crow for 10 points, sets BestScore1 to 10, shows a +10 popup and
		// plays the falling death clip with the WellDone sound.
		CrowScript shot = ShootCrow();
		Assert.True(shot.IsBulletHit);
		Assert.Equal(1, AppLevelData.Instance.Killed);
		Assert.Equal(10, AppLevelData.Instance.score);
		Assert.Equal(10, PlayerPrefs.GetInt("BestScore1"));
		Assert.True(Shows("+10"));
		Assert.Contains("clip inAirDeathGoToFall sound WellDone", Host.Describe(shot.gameObject));
		// The crows still sitting are recorded to check the timing: none of them moves within 1.8
		// seconds of the shot, and at least one has taken off by 2.1.
		CrowScript[] sitting = Array.FindAll(All<CrowScript>(), c => !c.IsFly && !c.IsBulletHit);
		Run("wait 1.8");
		Assert.All(sitting, c => Assert.False(c.IsFly));
		Run("wait 0.3");
		Assert.Contains(sitting, c => c.IsFly);
		Assert.Contains("clip groundedDeath", Host.Describe(shot.gameObject));
		// Five more seconds remove the dead crow, leaving four.
		Run("wait 5");
		Assert.Equal(4, All<CrowScript>().Length);

		AimAt(new Vector3(0, 100, 1));
		Fire();
		Assert.Equal(1, AppLevelData.Missed);

		// A head shot counts both as a kill and as a head shot.
		ShootCrow(true);
		Assert.Equal(1, AppLevelData.Instance.HeadShots);
		Assert.Equal(2, AppLevelData.Instance.Killed);
	}

	[Fact]
	public void CompletedLevelSavesProgressAndCountsTheBonus()
	{
		// The same completed run is played once for each end-dialog button, and the dictionary
		// maps each button to the scene it should load.
		foreach (string button in new[] { "NextOff", "MenuOff", "RestartOff" })
		{
			BeginCrowLevel("1");
			for (int i = 0; i < 5; i++)
				ShootCrow(i == 0);
			Run("wait 0.1");
			Assert.True(Shows("LevelCompletedBg"));
			// Finishing level 1 stores 2 under Crow.
			Assert.Equal(2, PlayerPrefs.GetInt("Crow"));
			Assert.True(Shows("5") && Shows("100%") && Shows("50"));
			// Coins rise by 1000 plus 5, and the saved best score is the 50 from five kills plus
			// 10; the instance score reaches 60 after the 3-second wait.
			Assert.Equal(1000 + 5, PlayerPrefs.GetInt(AppLevelData.COINS_KEY));
			Assert.Equal(50 + 10, PlayerPrefs.GetInt(AppLevelData.BEST_SCORE_KEY));
			Run("wait 3");
			Assert.Equal(60, AppLevelData.Instance.score);
			Assert.True(AppLevelData.Instance.coins > 5);
			Assert.Equal(new Dictionary<string, string> { { "NextOff", "scene 2" }, { "MenuOff", "scene Levels" }, { "RestartOff", "scene 1" } }[button], Tap(button));
		}
	}

	[Fact]
	public void MissedShotsFailTheLevel()
	{
		BeginCrowLevel("1");
		AimAt(new Vector3(0, 100, 1));
		for (int i = 0; i < 10; i++)
			Fire();
		Assert.True(Shows("GameOverBg"));
		Assert.Contains("HZInterstitialAd.show", Log);
		Assert.Equal("scene 1", Tap("RestartOff"));
		// Restarting clears the static LevelFailedDialog flag, and the new scene's name dialog has
		// to be skipped.
		Assert.False(FPSInputController.LevelFailedDialog);
		Tap("SkipOff");

		// Even without firing, letting the five-minute clock run out fails the level.
		Run("wait 300");
		Assert.True(Shows("GameOverBg"));
		Assert.Equal("scene Levels", Tap("MenuOff"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		BeginCrowLevel("1");
		Tap("PauseOff");
		Assert.True(Shows("PauseDlgBg") && !Shows("PauseOff"));
		Assert.Contains("Chartboost.CBBinding.showInterstitial", Log);
		// While paused the time scale is 0, so a crow is in the same place after a second of
		// waiting.
		Vector3 crow = All<CrowScript>()[0].transform.position;
		Run("wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(crow, All<CrowScript>()[0].transform.position);
		Tap("PDResumeOff");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shows("PauseOff"));
		Tap("PauseOff");
		Assert.Equal("scene 1", Tap("PDRestartOff"));
		// Restart reloads the scene with its name dialog, which must be skipped before pausing
		// again.
		Tap("SkipOff");
		Tap("PauseOff");
		Assert.Equal("scene Levels", Tap("PDMenuOff"));
	}

	[Fact]
	public void SparrowsPerchRestAndDie()
	{
		// The static perch list outlives scenes, so it is cleared first; the four sparrows then
		// claim four distinct perches, and the perches are still distinct after 55 seconds.
		SparrowScript.mList.Clear();
		AppLevelData.SelectedBirdTag = "Sparrow";
		AppLevelData.BirdsCount = 4;
		Begin("1");
		Tap("SkipOff");
		Assert.Equal(4, new HashSet<object>(SparrowScript.mList.ToArray()).Count);
		Run("wait 15");
		// After 15 seconds every sparrow is playing idle1.
		Assert.All(All<SparrowScript>(), s => Assert.Contains("clip idle1", Host.Describe(s.gameObject)));
		Run("wait 40");
		Assert.Equal(4, new HashSet<object>(SparrowScript.mList.ToArray()).Count);

		int cash = PlayerPrefs.GetInt(AppLevelData.CASH_EARNED);
		SparrowScript sparrow = All<SparrowScript>()[0];
		AimAt(sparrow.transform.position);
		Fire();
		Run("wait 0.1");
		// A hit sparrow turns gravity on, counts a kill and adds 100 to the saved cash; seven
		// seconds later it is gone.
		Assert.True(sparrow.is_bullet_hit && sparrow.rigidbody.useGravity);
		Assert.Contains("clip inAirDeathGoToFall", Host.Describe(sparrow.gameObject));
		Assert.Equal(1, AppLevelData.Instance.Killed);
		Assert.Equal(cash + 100, PlayerPrefs.GetInt(AppLevelData.CASH_EARNED));
		Run("wait 7");
		Assert.Equal(3, All<SparrowScript>().Length);
	}

	[Fact]
	public void DuckSwimsItsWaypointsInALoop()
	{
		BeginCrowLevel("2");
		Transform duck = GameObject.Find("Duck").transform;
		List<string> reached = new List<string>();
		HashSet<string> clips = new HashSet<string>();
		// Samples the duck every 0.1 second for 50 seconds, recording each waypoint it comes
		// within 3 units of (skipping a repeat of the last one) and each animation clip seen.
		for (int i = 0; i < 500; i++)
		{
			Run("wait 0.1");
			clips.Add(duck.animation.clip.name);
			foreach (Transform point in GameObject.Find("WayPoints").transform)
				if (Vector3.Distance(point.position, duck.position) < 3 && (reached.Count == 0 || reached[reached.Count - 1] != point.name))
					reached.Add(point.name);
		}
		// The first seven waypoints are one full lap of six, back to the start, and only swim and
		// idle2 ever play.
		Assert.Equal("WayPoint1 WayPoint2 WayPoint3 WayPoint4 WayPoint5 WayPoint6 WayPoint1", string.Join(" ", reached.GetRange(0, 7)));
		Assert.Equal(new HashSet<string> { "swim", "idle2" }, clips);
	}
}

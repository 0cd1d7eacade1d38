/*
 * Checks the crow-hunting rules through the shared Play helpers: each level's bird count and
 * allowed misses, how birds claim perches, what the end dialog pays out, and how the per-scene
 * best score and the run reset behave. Static state such as SparrowScript.mList and the
 * AppLevelData fields is set before a scene begins and read back after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HuntingRulesTests : Play
{
	[Fact]
	public void LevelTableSetsBirdsAndAllowedMisses()
	{
		// Both arrays are indexed by level minus one, so level 4 expects 6 birds and 5 allowed
		// misses, and its HUD shows the counters 0/6 and 0/5.
		int[] birds = { 5, 5, 6, 6, 7, 8, 8, 10, 5 }, misses = { 10, 8, 10, 5, 5, 5, 5, 5, 3 };
		for (int level = 1; level <= 9; level++)
		{
			BeginCrowLevel("" + level);
			Assert.Equal(birds[level - 1], AppLevelData.BirdsCount);
			Assert.Equal(misses[level - 1], AppLevelData.Max_Missed_Fire);
			Assert.Equal(birds[level - 1], All<CrowScript>().Length);
			Assert.True(Shows("0/" + birds[level - 1]) && Shows("0/" + misses[level - 1]));
		}
	}

	[Fact]
	public void PerchesAreClaimedOnceWithALowestFreeFallback()
	{
		BeginCrowLevel("8");
		// A set drops duplicates, so a count of 10 for level 8's 10 crows means no perch was
		// claimed twice.
		HashSet<int> perches = new HashSet<int>(Array.ConvertAll(All<CrowScript>(), c => c.targetPointNo));
		Assert.Equal(10, perches.Count);

		// Perches 1..18 are held: the sparrow can only take 19, then 20 when it moves on.
		SparrowScript.mList.Clear();
		for (int i = 1; i <= 18; i++)
			SparrowScript.mList.Add(i);
		AppLevelData.SelectedBirdTag = "Sparrow";
		AppLevelData.BirdsCount = 1;
		Begin("2");
		Assert.Contains(20, SparrowScript.mList.ToArray());
		Assert.DoesNotContain(19, SparrowScript.mList.ToArray());
		// After 15 seconds the sparrow must be within 4 units of the object named 20, the perch it
		// was moved on to.
		Run("wait 15");
		Assert.True(Vector3.Distance(GameObject.Find("20").transform.position, All<SparrowScript>()[0].transform.position) < 4);
	}

	[Fact]
	public void EndDialogFiguresAccuracyAndBonus()
	{
		BeginCrowLevel("1");
		ShootCrow(true);
		ShootCrow();
		// Aiming at a far point straight up makes every shot a miss, and ten misses reach level
		// 1's allowance of 10 and fail the level.
		AimAt(new Vector3(0, 100, 1));
		for (int i = 0; i < 10; i++)
			Fire();
		Assert.True(Shows("GameOverBg"));
		// More misses than kills give no accuracy and no accuracy coins.
		Assert.True(Shows("0%") && Shows("20") && Shows("1") && Shows("2"));
		// The saved best score is the 20 from two kills plus 10, and coins rise by 5; the
		// instance's score and coins are checked only after a 3-second wait.
		Assert.Equal(5, PlayerPrefs.GetInt(AppLevelData.COINS_KEY));
		Assert.Equal(20 + 10, PlayerPrefs.GetInt(AppLevelData.BEST_SCORE_KEY));
		Run("wait 3");
		Assert.Equal(30, AppLevelData.Instance.score);
		Assert.Equal(5, AppLevelData.Instance.coins);
		Assert.Equal("scene Levels", Tap("MenuOff"));
	}

	[Fact]
	public void BestScoreIsKeptPerSceneAndResetDataClearsTheRun()
	{
		BeginCrowLevel("3");
		AppLevelData data = AppLevelData.Instance;
		// Seeding BestScore3 with 20 shows that the record moves only when the run passes it: one
		// kill (10) leaves 20, three kills (30) replace it, and BestScore4 is untouched.
		PlayerPrefs.SetInt("BestScore3", 20);
		data.BirdKilled();
		Assert.Equal(20, PlayerPrefs.GetInt("BestScore3"));
		data.BirdKilled();
		data.BirdKilled();
		Assert.Equal(30, PlayerPrefs.GetInt("BestScore3"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore4"));

		data.HeadShots = 2;
		AppLevelData.Missed = 4;
		// ResetData zeroes kills, head shots, score and the static miss count, but BestScore keeps
		// 30.
		data.ResetData();
		Assert.Equal(0, data.Killed + data.HeadShots + data.score + AppLevelData.Missed);
		Assert.Equal(30, data.BestScore);
	}
}

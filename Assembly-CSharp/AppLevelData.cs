/*
 * Holds game-wide settings and per-run statistics in one lazily created instance plus static
 * fields that every scene reads and writes. It names the PlayerPrefs keys used elsewhere;
 * CrowController overwrites the static BirdsCount and Max_Missed_Fire per level; and BirdKilled
 * and ResetData keep a best score per loaded level index in PlayerPrefs.
 */
using UnityEngine;

public class AppLevelData{
	private static AppLevelData instance;
	
	public static string FIRST_START_KEY = "firststart";
	public static string GAME_INDEX = "gameindex";
	public static string COINS_KEY = "coins";
	public static string PLAYER_EXISTS_KEY = "player_exists";
	public static string PLAYER_NAME_KEY = "player_name";
	public static string BEST_SCORE_KEY = "best_score";
	public static string GAME_BESTSCORE_KEY = "game_bestscore";
	public static string CASH_EARNED = "game_bestscore";
	/// <summary>
	/// Set by the selection screen before Levels loads; the static getter and setter below wrap it.
	/// </summary>
	public static string SelectedBirdTag = string.Empty;
	
	public static int Max_Missed_Fire = 5; //This decides the number of bullets the player has for each level.
	public static int BirdsCount = 10; // This decides the number of birds that are displayed for each level.
	public static int Max_Levels = 9;
	
	public int Killed;
	public int HeadShots;
	public int Accuracy;
	public int score;
	public int coins;
	public static int Missed;
	public int BestScore;
	
	public static int UnlockLevels;
	
	public int OverAllTopScore;
	
	public int target = 13;
	
	public int timeDuration = 400;
	
	public bool VolumeOn = true;
	
	public bool ShotPlayed;
	
	public Vector3 PlayerPos;
	/// <summary>
	/// Private, so Instance is the way to obtain the object.
	/// </summary>
	AppLevelData()
		{
			
		}
	
	/// <summary>
	/// Created on first access and reused afterwards; as a plain class it is not tied to a scene,
	/// so its values persist across scene loads.
	/// </summary>
	public static AppLevelData Instance
		{
			get
				{
					if(instance==null)
					{
				
						instance = new AppLevelData();
						
					}
				return instance;
				}
		}
	
	/// <summary>
	/// Adds one kill and 10 points, then raises the saved best for the current level index if the
	/// run's score now exceeds it: score 40 against a stored 30 saves 40 under "BestScore" plus the
	/// level index.
	/// </summary>
	public void BirdKilled()
	{
		Killed++;
		score +=10;
		
		BestScore = PlayerPrefs.GetInt("BestScore"+Application.loadedLevel,0);
		
		if(score > BestScore)
		{
			BestScore = score;
			
			PlayerPrefs.SetInt("BestScore"+Application.loadedLevel,BestScore);
		}
	}
	public static void setHuntingBirdSelected(string name)
	{
		SelectedBirdTag = name;
	}

	public static string getHuntingBirdSelected()
	{
		return SelectedBirdTag;
	}
	public void IncreaseKilled()
	{
		Killed ++;		
	}
	
	public void IncreaseHeadShots()
	{
		HeadShots++;
	}
	
	public void AddScore(int value)
	{
		score +=value;
	}
	
	public void AddCoins(int value)
	{
		coins +=value;
	}
	
	public void SetTarget(int value)
	{
		target = value;
	}
	
	public void SetTimeDuration(int value)
	{
		timeDuration = value;
	}
	
	public void SetPlayerPos(Vector3 pos)
	{
		PlayerPos = pos;
	}
	
	/// <summary>
	/// Zeroes the run counters, including the static Missed, and reloads BestScore for the current
	/// level so a new run compares against the saved value.
	/// </summary>
	public void ResetData()
	{
		Killed = 0;
	
		HeadShots = 0;
	
		Accuracy = 0;
	
		score = 0;
	
		coins = 0;
	
		Missed = 0;
			
		BestScore = PlayerPrefs.GetInt("BestScore"+Application.loadedLevel,0);
	}
}

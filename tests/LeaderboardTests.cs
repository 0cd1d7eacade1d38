/*
 * Checks the online leaderboard against a local server object that keeps its players in a file:
 * the name dialog registering a player, a better score being posted, and the client calls for an
 * unknown player, a taken name and score totals. Each using block limits one server's lifetime to
 * the scene starts inside it.
 */
using System.IO;
using System.Net;
using Scoreoid;
using UnityEngine;
using Xunit;

public class LeaderboardTests : Play
{
	[Fact]
	public void NameDialogRegistersThePlayerAndABetterScoreIsPosted()
	{
		// Two starts in one directory: the player registers in the first and scores in the second.
		string directory = Directory.CreateTempSubdirectory().FullName;
		// The two starts share the prefs file and the player file, so the second start finds the
		// registered player and shows no name dialog.
		string prefs = Path.Combine(directory, "PlayerPrefs.txt"), players = Path.Combine(directory, "Scoreoid.txt");
		AppLevelData.SelectedBirdTag = "Crow";
		using (new ScoreoidServer(players))
		{
			Begin("1", true, prefs);
			Assert.True(Shows("PopupNameBg"));
			Run("type Hunter");
			Tap("SubmitOff");
			Assert.False(Shows("PopupNameBg"));
			Assert.Equal("true", PlayerPrefs.GetString(AppLevelData.PLAYER_EXISTS_KEY));
			Assert.Equal("Hunter", PlayerPrefs.GetString(AppLevelData.PLAYER_NAME_KEY));
			PlayerPrefs.Save();
		}
		using (new ScoreoidServer(players))
		{
			Begin("1", true, prefs);
			Assert.False(Shows("PopupNameBg"));
			for (int i = 0; i < 5; i++)
				ShootCrow();
			// Five kills at 10 each make 50 the best score.
			Assert.Equal(50, LeaderBoards.GetBestScore());

			Assert.Equal("scene 2", Tap("NextOff"));
			Assert.False(Shows("PopupNameBg"));
			AimAt(new Vector3(0, 100, 1));
			// Eight misses reach level 2's allowance and fail it, and the game-over dialog still
			// shows the best score of 50.
			for (int i = 0; i < 8; i++)
				Fire();
			Assert.True(Shows("GameOverBg") && Shows("50"));
			Tap("MenuOff");
		}
		Directory.Delete(directory, true);
	}

	[Fact]
	public void ClientAgainstTheServerTakenNameUnknownPlayerNoTopScore()
	{
		using (new ScoreoidServer())
		{
			Assert.Equal(0, LeaderBoards.GetBestScore());
			// GetPlayer reports true for a name nobody holds, CreatePlayer fails the second time
			// for the same name, and increments of 5 and 2 total 7.
			Assert.True(LeaderBoards.GetPlayer("Nobody"));
			Assert.True(LeaderBoards.CreatePlayer("Taken"));
			Assert.False(LeaderBoards.CreatePlayer("Taken"));
			LeaderBoards.IncrementScore("Taken", 5);
			LeaderBoards.IncrementScore("Taken", 2);
			Assert.Contains("score=\"7\"", new WebClient().UploadString("https://api.scoreoid.com/v1/getPlayer", "username=Taken"));

			Begin("1", true);
			Run("type Taken");
			Tap("SubmitOff");
			// A taken name keeps the dialog open with an error and leaves PLAYER_EXISTS_KEY empty
			// until Skip closes the dialog.
			Assert.True(Shows("Username already exists enter another name") && Shows("PopupNameBg"));
			Assert.Equal("", PlayerPrefs.GetString(AppLevelData.PLAYER_EXISTS_KEY));
			Tap("SkipOff");
			Assert.False(Shows("PopupNameBg"));
		}
	}
}

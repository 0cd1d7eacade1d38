/*
 * Exercises the main menu: its buttons, the sound toggle, the about page, the store links,
 * starting a new game and quitting, plus how the first start treats saved coins. The prefs files
 * hold one tab-separated name, type and value on each line.
 */
using System.IO;
using StandIn;
using Start;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void MenuButtonsWork()
	{
		Begin("MainMenu");
		Run("wait 0.1");
		foreach (string button in new[] { "NewOff", "AboutOff", "RateOff", "MoreAppsOff", "ExitOff", "SoundOn" })
			Assert.True(Shows(button), button);

		// Sound On pauses the audio listener and swaps the button to Sound Off, which undoes it.
		Tap("SoundOn");
		Assert.True(AudioListener.pause);
		Assert.True(Shows("SoundOff"));
		Tap("SoundOff");
		Assert.False(AudioListener.pause);

		Tap("AboutOff");
		Assert.True(Shows("aboutus"));
		Tap("BackOff");
		Assert.False(Shows("aboutus"));

		Tap("RateOff");
		Tap("MoreAppsOff");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.norlaren.birdhuntingleague", Log);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=NorlaRen", Log);

		Assert.Equal("scene Hunting-Selection", Tap("NewOff"));
		// New Game sets target to 4 and timeDuration to 36 before loading bird selection.
		Assert.Equal(4, AppLevelData.Instance.target);
		Assert.Equal(36, AppLevelData.Instance.timeDuration);

		Begin("MainMenu");
		Assert.Equal("quit", Tap("ExitOff"));
	}

	[Fact]
	public void FirstStartClearsCoinsAndLaterStartRestoresThem()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "coins\tint\t70\n");
		// Without a firststart entry, the saved 70 coins are overwritten with 0; once firststart
		// is false, the 70 is loaded back.
		Commands.Begin("MainMenu", prefs, false);
		Assert.Contains("coins\tint\t0", File.ReadAllText(prefs));

		File.WriteAllText(prefs, "firststart\tstring\tfalse\ncoins\tint\t70\n");
		AppLevelData.Instance.coins = 0;
		Commands.Begin("MainMenu", prefs, false);
		Assert.Equal(70, AppLevelData.Instance.coins);
		File.Delete(prefs);
	}
}

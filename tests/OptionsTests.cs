/*
 * Two tests. The first changes music, sound, difficulty and scan lines on the options menu and
 * checks the labels, music volume and saved prefs. A second Play on the same data folder then
 * shows the choices loaded. The second seeds a saved game, cancels the reset once, confirms it,
 * and checks that the prefs return to a new game's values and the intro comes back.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void OptionsAreSavedAndTheNextRunLoadsThem()
	{
		Play play = new Play();
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Options", "wait 2");
		// Two Music Down taps leave the label at 10% while the menu music's volume reads 0.05.
		string options = play.Do("tap button_Music_Down", "tap button_Music_Down", "tap button_Sound", "tap button_Difficulty", "tap button_ScanLines", "wait 1", "show");
		Assert.Contains("text label: Music: 10%", options);
		Assert.Contains("text label: Sound: Off", options);
		Assert.Contains("text label: HARD\\nDIFFICULTY", options);
		Assert.Equal(0.05f, GameObject.Find("musicObj_menus").audio.volume, 3);
		// Scan lines are on when their container object exists.
		Assert.True(GameObject.Find("scanLineContainer") != null);
		Assert.Equal(1, play.Saved("PlayerPrefs", "soundEnabled"));
		Assert.Equal(1, play.Saved("PlayerPrefs", "difficulty"));
		Assert.Equal(1, play.Saved("PlayerPrefs", "scanlines"));
		Assert.Contains("menu MenuSet_MainMenu", play.Do("tap button_Back", "wait 2", "show"));

		// The next run starts with the options the player chose; difficulty wraps from HARD to EASY.
		Play next = new Play(play.data);
		next.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Options", "wait 2");
		Assert.True(GameObject.Find("scanLineContainer") != null);
		// One more tap from HARD wraps difficulty to EASY.
		string loaded = next.Do("tap button_Difficulty", "show");
		Assert.Contains("text label: Music: 10%", loaded);
		Assert.Contains("text label: Sound: Off", loaded);
		Assert.Contains("text label: EASY\\nDIFFICULTY", loaded);
	}

	[Fact]
	public void ResetDeletesTheSavedGameAndGoesBackToTheIntro()
	{
		// A game saved by earlier sessions.
		Play play = new Play();
		// Set before any frame runs, so the game starts with this progress already saved.
		foreach (string key in new[] { "level1", "level2", "skillLevels2", "modLevels1", "activeSkills0" })
			P31Prefs.setInt(key, 3);
		P31Prefs.setInt("ram", 700);
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Options", "wait 2", "tap button_OpenResetConfirm", "wait 2");
		// Back in the reset confirmation cancels and returns to the options menu.
		Assert.Contains("menu MenuSet_Options", play.Do("tap button_Back", "wait 2", "show"));

		string deleted = play.Do("tap button_OpenResetConfirm", "wait 2", "tap button_DeletePrefs", "wait 0.5", "show");
		Assert.Contains("Deleted ALL\\nUser Data", deleted);
		// After the delete, level1 and ram hold the values a new game saves, 2 and 100, and the
		// other keys read 0.
		Assert.Equal(2, play.Saved("P31Prefs", "level1"));
		Assert.Equal(0, play.Saved("P31Prefs", "level2"));
		Assert.Equal(100, play.Saved("P31Prefs", "ram"));
		Assert.Equal(0, play.Saved("P31Prefs", "skillLevels2"));
		Assert.Equal(0, play.Saved("P31Prefs", "modLevels1"));
		Assert.Equal(0, play.Saved("P31Prefs", "activeSkills0"));
		// After three more seconds the game is back at the intro.
		Assert.Contains("menu MenuSet_Intro", play.Do("wait 3", "show"));
	}
}

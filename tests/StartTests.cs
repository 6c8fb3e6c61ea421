/*
 * Checks that difficulty wraps around its three settings. Also follows the boot: the intro with
 * loading text, the main menu with playing music and 100 RAM, and Quit. Saved prefs must survive a
 * second Play on the same data folder.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DifficultyWrapsAroundItsThreeSettings()
	{
		new Play().Do("wait 1");
		MainScript_DR main = Play.Find<MainScript_DR>("Main");
		main.SetDifficulty(2);
		Assert.Equal((int)difficultyEnum.EASY, main.difficulty);
		main.SetDifficulty(-2);
		Assert.Equal((int)difficultyEnum.HARD, main.difficulty);
	}

	[Fact]
	public void BootsToTheIntroGoesToTheMainMenuAndQuits()
	{
		Play play = new Play();
		string intro = play.Do("wait 3", "show");
		Assert.Contains("menu MenuSet_Intro", intro);
		Assert.Contains("text text_loading: LOADING...", intro);
		Assert.True(GameObject.Find("musicObj_menus") != null);
		// The loading text is gone one second later.
		Assert.DoesNotContain("LOADING", play.Do("wait 1", "show"));

		string main = play.Do("tap button_GoToMain", "wait 2", "show");
		Assert.DoesNotContain("MenuSet_Intro", main);
		Assert.Contains("menu MenuSet_MainMenu", main);
		Assert.Contains("text label: PLAY", main);
		Assert.True(GameObject.Find("musicObj_menus").audio.isPlaying);
		Assert.Equal(100, Play.Find<PlayerScript_DR>("Player").GetRam());

		Assert.Contains("Application.Quit", play.Do("tap button_Quit"));
		Assert.True(play.game.quit);

		// A second run sees what the first saved.
		Assert.Equal(2, play.Saved("P31Prefs", "level1"));
		new Play(play.data).Do("wait 1");
		Assert.Equal(2, play.Saved("P31Prefs", "level1"));
	}
}

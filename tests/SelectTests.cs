/*
 * Seeds progress prefs, then checks the level select page. It covers labels, the launch code
 * letter, and which level buttons show lock and star sprites. Taps on a locked level and a locked
 * next enemy are refused. A difficulty tap and Prev turn to the tutorial page. The challenge
 * select shows the saved high score, and the main menu offers CONTINUE once challenge 44 is in
 * progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests
{
	[Fact]
	public void LevelSelectShowsAnEnemysPageAndChallengeSelectItsHighScore()
	{
		// The tutorial is finished and level 2 is new; level 5 is cleared, which reveals a letter of
		// the launch code.
		Play play = new Play();
		P31Prefs.setInt("level1", 3);
		P31Prefs.setInt("level2", 1);
		P31Prefs.setInt("level5", 3);
		P31Prefs.setInt("high_score44", 1234);
		HUDScript_DR hud = Play.Find<HUDScript_DR>("HUD");

		string page = play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Play", "wait 3", "show");
		Assert.Contains("menu MenuSet_LevelSelect", page);
		Assert.Contains("text label: 1-1", page);
		Assert.Contains("text specialTextMesh: New", page);
		Assert.Contains("text label: 1-4", page);
		Assert.DoesNotContain("text label: 1-2", page);
		Assert.Contains("text textScript_launchCode: ^2Launch Code:\\n^4B", page);
		ClickableLevelSelect_DR[] buttons = Object.FindObjectsOfType(typeof(ClickableLevelSelect_DR)).Cast<ClickableLevelSelect_DR>().ToArray();
		// Enumerable.Range(2, 8) gives Level2 through Level9, which fixes the order the buttons
		// are found in.
		Assert.Equal(Enumerable.Range(2, 8).Select(n => "button_Level" + n), buttons.Select(b => b.name));
		// Level 2 (new) and level 5 (cleared) are unlocked, and the other six are locked.
		Assert.Equal(new[] { false, true, true, false, true, true, true, true }, buttons.Select(b => b.lockSprite.renderer.enabled));
		// Only cleared level 5 shows a star.
		Assert.Equal(new[] { false, false, false, true, false, false, false, false }, buttons.Select(b => b.starSprite.renderer.enabled));

		// A locked level and the locked next enemy are refused.
		page = play.Do("tap button_Level3", "tap button_Next", "wait 1", "show");
		Assert.Contains("menu MenuSet_LevelSelect", page);
		Assert.Contains("text label: 1-1", page);
		Assert.Equal(1, hud.GetCurrentEnemyNum());

		// Prev from enemy 1 reaches enemy 0, the tutorial page.
		page = play.Do("tap button_Difficulty", "tap button_Prev", "wait 2", "show");
		Assert.Contains("text label: HARD\\nDIFFICULTY", page);
		Assert.Equal((int)difficultyEnum.HARD, Play.Find<MainScript_DR>("Main").difficulty);
		Assert.Contains("text label: 0-1", page);
		Assert.Contains("text specialTextMesh: Tutorial", page);
		Assert.DoesNotContain("1-1", page);
		Assert.Equal(0, hud.GetCurrentEnemyNum());

		page = play.Do("tap button_Back", "wait 2", "tap button_Challenges", "wait 3", "show");
		Assert.Contains("menu MenuSet_ChallengeSelect", page);
		Assert.Contains("text textScript_description: ^0Destroy as many opponents", page);
		Assert.Contains("text textScript_highScore: ^3HIGH SCORE:\\n^01234", page);
		Assert.DoesNotContain("CONTINUE", page);

		// Continue is offered while challenge 44 is in progress.
		P31Prefs.setInt("challenge_in_progress", 44);
		// Do clears its output once per call, so page holds both shows: the main menu first, then
		// CONTINUE and its warning.
		page = play.Do("tap button_Back", "wait 2", "show", "tap button_Challenges", "wait 3", "show");
		Assert.Contains("menu MenuSet_MainMenu", page);
		Assert.Contains("text label: CONTINUE", page);
		Assert.Contains("text textScript_continueWarning: ^1BEGIN ends the", page);
	}
}

using UnityEngine;
using Xunit;

public class PauseTests
{
	// A tile's sprite: see-through while the level is paused.
	static float Alpha() { return Play.Find<TileScript>("tile00").spriteAnimObj.color.a; }

	static int EnemyHealth() { return Play.Find<OpponentScript_DR>("Opponent").GetHealth(); }

	[Fact]
	public void ALevelPausesResumesShowsHelpAndOptionsAndExitsToTheMainMenu()
	{
		// The tutorial's briefing takes four taps, its first two tips one each.
		Play play = new Play();
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Play", "wait 5", "tap button_Back", "wait 1", "tap button_Back", "wait 1", "tap button_Back", "wait 1", "tap button_Back", "wait 5", "tap button_Back", "wait 3", "tap button_Back", "wait 3");
		MainScript_DR main = Play.Find<MainScript_DR>("Main");
		string drag = "drag " + string.Join(" ", Play.Chain(3, tileTypeEnum.MISSILE));

		// Paused, the board takes no chain; resumed, it takes the same chain.
		Assert.Contains("menu MenuSet_Pause", play.Do("tap button_Pause", "wait 2", "show"));
		Assert.Equal((int)GAMESTATE.PAUSED, main.gameState);
		Assert.Equal(0f, Alpha());
		play.Do(drag, "wait 2");
		Assert.Equal(20, EnemyHealth());
		Assert.DoesNotContain("menu MenuSet", play.Do("tap button_Resume", "wait 2", "show"));
		Assert.Equal((int)GAMESTATE.MAIN_GAME, main.gameState);
		Assert.Equal(1f, Alpha());
		play.Do(drag, "wait 6");
		Assert.Equal(17, EnemyHealth());
		play.Do("tap button_Back", "wait 3", "tap button_Back", "wait 3");

		// Escape pauses and resumes.
		Assert.Contains("menu MenuSet_Pause", play.Do("key Escape", "wait 2", "show"));
		Assert.DoesNotContain("menu MenuSet", play.Do("key Escape", "wait 2", "show"));
		Assert.Equal((int)GAMESTATE.MAIN_GAME, main.gameState);

		// Help pages the tips from the third on; OK resumes.
		Assert.Contains("text text_tip: howToDrag", play.Do("tap button_Pause", "wait 2", "tap button_Help", "wait 2", "show"));
		Assert.Contains("text text_tip: tile function health", play.Do("tap button_Next", "wait 1", "show"));
		Assert.Contains("text text_tip: howToDrag", play.Do("tap button_Prev", "wait 1", "show"));
		Assert.DoesNotContain("menu MenuSet", play.Do("tap button_Back", "wait 2", "show"));
		Assert.Equal((int)GAMESTATE.MAIN_GAME, main.gameState);
		Assert.Equal(1f, Alpha());

		// Escape backs out of the options to the pause menu, Exit leaves the level, and Escape on
		// the main menu quits.
		Assert.Contains("menu MenuSet_Options", play.Do("tap button_Pause", "wait 2", "tap button_Options", "wait 2", "show"));
		Assert.Contains("menu MenuSet_Pause", play.Do("key Escape", "wait 2", "show"));
		string menu = play.Do("tap button_Exit", "wait 3", "show");
		Assert.Contains("menu MenuSet_MainMenu", menu);
		Assert.DoesNotContain("text_health", menu);
		Assert.Equal(5.12f, Play.Find<CameraScript_DR>("Camera").cam_monitorObj.camera.orthographicSize, 2);
		Assert.Contains("Application.Quit", play.Do("key Escape"));
	}
}

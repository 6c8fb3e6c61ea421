/*
 * Plays the tutorial to its end screen. Play.Turns drags the chain that a chooser picks, and the
 * tests check the end texts and saved prefs for a win and a loss. Two more tests start from
 * TacticsTests.StartLevel: one checks max health from upgrade levels, the other a tile touched
 * while it pops in.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// From the main menu: the tutorial starts, its briefing is closed, and each turn drags the
	// chain that choose picks, until the level-end screen shows.
	static Play Tutorial(Func<string[]> choose)
	{
		Play play = new Play();
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Play", "wait 3");
		Assert.Contains("text text_story: ^4Ah, good! You're finally online.", play.Do("wait 2", "show"));
		// Taps Back until the story menu object is gone, so the loop does not depend on how many
		// briefing pages there are.
		while (GameObject.Find("MenuSet_Story") != null)
			play.Do("tap button_Back", "wait 1");
		play.Do("wait 4");
		// The end screen's menu object appearing is what stops the turns.
		play.Turns(() => GameObject.Find("MenuSet_LevelEnd") != null, choose);
		return play;
	}

	[Fact]
	public void TheTutorialIsWonWithMissileChains()
	{
		// Chain takes the first type, in this order, that has a run of at least three, so missile
		// runs of up to six tiles come first.
		Play play = Tutorial(() => Play.Chain(6, tileTypeEnum.MISSILE, tileTypeEnum.MONEY, tileTypeEnum.HEALTH, tileTypeEnum.DEFENSE));
		string end = play.Do("wait 15", "show");
		Assert.Contains("text text_complete: ^1SIMULATION SUCCESSFUL", end);
		Assert.Contains("text text_ramGained: ^4RAM Acquired: ^0210kB\\n   (+100kB 1st Time Win Bonus)\\n   (+10kB Full Health Bonus)", end);
		Assert.Contains("text text_starDescription: Gold Star!", end);
		Assert.Equal(0, Play.Find<OpponentScript_DR>("Opponent").GetHealth());
		// 310 is the starting 100 RAM plus the 210 shown as gained.
		Assert.Equal(310, play.Saved("P31Prefs", "ram"));
		Assert.Equal(6, play.Saved("P31Prefs", "level1"));
		Assert.Equal(1, play.Saved("P31Prefs", "level2"));

		Assert.Contains("menu MenuSet_Story", play.Do("tap button_ReplayLevel", "wait 3", "show"));
	}

	[Fact]
	public void TheTutorialIsLostWhenTheEnemyMissilesAreLeftToFire()
	{
		// One missile chain brings the enemy's missiles; then only short chains that spare it.
		Play play = Tutorial(() => Play.Find<OpponentScript_DR>("Opponent").GetHealth() == 20 ? Play.Chain(3, tileTypeEnum.MISSILE) : Play.Chain(3, tileTypeEnum.MONEY, tileTypeEnum.DEFENSE, tileTypeEnum.HEALTH));
		string end = play.Do("wait 15", "show");
		Assert.Contains("text text_complete: ^2SIMULATION FAILED", end);
		Assert.Contains("text text_ramGained: ^4RAM Acquired: ^020kB", end);
		Assert.Contains("text text_starDescription: Please\\nTry\\nAgain", end);
		Assert.Equal(0, Play.Find<PlayerScript_DR>("Player").GetHealth());
		// 120 is the starting 100 RAM plus the 20 gained.
		Assert.Equal(120, play.Saved("P31Prefs", "ram"));
		Assert.Equal(2, play.Saved("P31Prefs", "level1"));
		Assert.Equal(0, play.Saved("P31Prefs", "level2"));
	}

	[Fact]
	public void EachUpgradeLevelOfAnyItemAddsThreeMaxHealth()
	{
		TacticsTests.StartLevel("skillLevels12", "2", "modLevels12", "3");
		// Expected 59: the base 50 plus 3 for each of the three upgrade levels.
		Assert.Equal(50 + 3 * 3, Play.Find<PlayerScript_DR>("Player").GetHealthMax());
	}

	[Fact]
	public void ATileTouchedWhileItPopsInGetsItsFullSizeAndCanPopAgain()
	{
		Play play = TacticsTests.StartLevel();
		BoardScript board = Play.Find<BoardScript>("Board");
		// Turns stops as soon as the board locks after the first chain, and UntilUnlocked then
		// runs frames until the board takes chains again, while refilled tiles may still be
		// popping in.
		play.Turns(() => board.GetTilesLocked(), () => Play.Chain(3, tileTypeEnum.MISSILE, tileTypeEnum.MONEY, tileTypeEnum.HEALTH, tileTypeEnum.DEFENSE));
		play.UntilUnlocked();
		TileScript popping = Play.Tiles().First(t => t.tileIsSpawning);
		// A one-tile drag touches the spawning tile without forming a chain.
		play.Do("drag " + popping.GetTileRow() + "," + popping.GetTileCol(), "wait 1");
		Assert.False(popping.tileIsSpawning);
		// Full size means the sprite's scale equals the board's tile width.
		Assert.Equal(board.GetTileWidth(), popping.spriteAnimObj.scale.x);
	}
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	// From the main menu: Begin on the challenge select, Next on the stats manager, and the board
	// of level 44 is up.
	static Play Begin(params string[] keysAndValues)
	{
		Play play = new Play();
		for (int i = 0; i < keysAndValues.Length; i += 2)
			P31Prefs.setInt(keysAndValues[i], int.Parse(keysAndValues[i + 1]));
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Challenges", "wait 3", "tap button_Begin", "wait 3", "tap button_Next", "wait 5");
		Assert.Equal(44, Play.Find<HUDScript_DR>("HUD").GetCurrentLevelNum());
		Assert.Equal(44, play.Saved("P31Prefs", "challenge_in_progress"));
		return play;
	}

	// Missile chains until the first opponent falls, then other chains first.
	static string[] OtherChainsFirst()
	{
		return Play.Find<OpponentScript_DR>("Opponent").GetCurrentChallengeLevel() < 2 ? Play.Chain(3, tileTypeEnum.MISSILE)
			: Play.Chain(3, tileTypeEnum.MONEY, tileTypeEnum.DEFENSE, tileTypeEnum.HEALTH, tileTypeEnum.MISSILE);
	}

	[Fact]
	public void TheChallengeBringsOpponentsOneAfterAnotherUntilThePlayerFalls()
	{
		// Begin ends the run in progress: the board and the opponent are new.
		Play play = Begin("challenge_in_progress", "44");
		Assert.Contains("opponent: health 1/1", play.Do("show"));
		string shown = play.Do("drag " + string.Join(" ", Play.Chain(3, tileTypeEnum.MISSILE)), "wait 0.5", "show");
		Assert.Contains(": 1\\nEnemy\\nDestroyed", shown);
		Assert.Contains("opponent: health 2/2", play.Do("wait 2", "show"));

		PlayerScript_DR player = Play.Find<PlayerScript_DR>("Player");
		play.Turns(() => player.IsLevelOver(), OtherChainsFirst);
		Assert.Contains(": Game Over!", play.Do("show"));
		string end = play.Do("wait 15", "show");
		Assert.Contains("text text_complete: ^1SIMULATION FINISHED", end);
		Assert.Contains("text text_unlockedItem: ^3Opponents\\nDefeated:\\n^01", end);
		Assert.Contains("text text_ramGained: ^4RAM Acquired: ^019kB", end);
		Assert.Contains("text text_starDescription: New\\nHigh\\nScore!", end);
		Assert.Equal(1, play.Saved("P31Prefs", "high_score44"));
		Assert.Equal(0, play.Saved("P31Prefs", "challenge_in_progress"));
		Assert.Equal(119, play.Saved("P31Prefs", "ram"));
		string select = play.Do("tap button_Exit", "wait 3", "show");
		Assert.Contains("text textScript_highScore: ^3HIGH SCORE:\\n^01", select);
		Assert.DoesNotContain("CONTINUE", select);
	}

	[Fact]
	public void AnExitedRunContinuesInTheNextProgramRunWhereItWasLeft()
	{
		// Peace is equipped in the first slot.
		Play play = Begin("skillLevels1", "2", "activeSkills0", "1");
		PlayerScript_DR player = Play.Find<PlayerScript_DR>("Player");
		play.Turns(() => player.GetHealth() < 50, OtherChainsFirst);
		string before = play.Do("wait 3", "show");
		before = before.Substring(before.IndexOf("board"));
		play.Do("tap button_Pause", "wait 2", "tap button_Exit", "wait 3");
		Assert.Equal(player.GetHealth(), play.Saved("P31Prefs", "boardstateplayer_health"));
		Assert.Equal(2, play.Saved("P31Prefs", "boardstateopponent_currentChallengeLevel"));

		Play next = new Play(play.data);
		next.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Challenges", "wait 3", "tap button_ContinueGame", "wait 6");
		string after = next.Do("show");
		Assert.Equal(before, after.Substring(after.IndexOf("board")));
		OpponentScript_DR opponent = Play.Find<OpponentScript_DR>("Opponent");
		Assert.Equal(2, opponent.GetCurrentChallengeLevel());
		// Its new tiles come from the tables of challenge level 2: a missile's base is 22 to 24.
		Assert.InRange(opponent.GetPotencyForEnemyType((int)tileTypeEnum.MISSILE, 0), 22, 24);
		Assert.Equal(next.Saved("P31Prefs", "boardstateopponent_spriteId"), opponent.portraitSprite.spriteId);
		Assert.Equal((int)skillTypeEnum.PEACE, Play.Find<BoardScript>("Board").skill[0].GetSkillType());
	}

	[Fact]
	public void AnEnemyStrikeInsideATurnLeavesTheNextChainsTurnLocked()
	{
		// A saved run whose opponent's radar is full: it spends it on strikes (116 damage), and the
		// player's upgrades give it the health to take one.
		Play play = new Play();
		string[] saved = { "challenge_in_progress", "44", "boardstateopponent_currentChallengeLevel", "1", "boardstateopponent_health", "30", "boardstateopponent_healthMax", "30",
			"boardstateopponent_xp_radars", "100", "boardstateplayer_health", "122", "skillLevels1", "9", "skillLevels2", "9", "skillLevels3", "9" };
		for (int i = 0; i < saved.Length; i += 2)
			P31Prefs.setInt(saved[i], int.Parse(saved[i + 1]));
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Challenges", "wait 3", "tap button_ContinueGame", "wait 6");
		Func<string[]> choose = () => Play.Chain(3, tileTypeEnum.MONEY, tileTypeEnum.DEFENSE, tileTypeEnum.HEALTH, tileTypeEnum.MISSILE);
		play.Turns(() => Play.Tiles().Any(t => t.GetTileType() == (int)tileTypeEnum.POWERUP_BOMBER && t.potency > 0 && t.powerTokenLifetime == 1), choose);

		// The chain whose enemy turn fires the strike, then the next one as soon as the board takes
		// it: the board takes no other until that chain's turn has refilled it.
		play.UntilUnlocked();
		play.Do("drag " + string.Join(" ", choose()));
		play.UntilUnlocked();
		Assert.Equal(122 - 116, Play.Find<PlayerScript_DR>("Player").GetHealth());
		play.Do("drag " + string.Join(" ", choose()));
		play.UntilUnlocked();
		Assert.DoesNotContain(Play.Tiles(), t => t.GetTileType() == (int)tileTypeEnum.NONE);
	}
}

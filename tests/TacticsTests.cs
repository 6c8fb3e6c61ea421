/*
 * Tests the tactics used during a level. StartLevel presets prefs and passes through the stats
 * manager, the skipped story and the board's entry. Play.Find, Play.Tile and Play.Tiles then read
 * the live scene. Nuke and airstrike are checked for their cost, cooldown and effect on the board.
 * Radar chains are played until the radar menu offers instant items, and the one chosen is then
 * checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TacticsTests
{
	// Level 2 (1-1) from the level select, through the stats manager, with these prefs (tactics
	// owned and equipped) preset; its story is skipped and the board has come in.
	internal static Play StartLevel(params string[] keysAndValues)
	{
		Play play = Play.AtStatsManager(keysAndValues);
		play.Do("tap button_Next", "wait 3", "tap button_Skip", "wait 6");
		return play;
	}

	// A column's tile types, top to bottom.
	static int[] Column(int col) { return Enumerable.Range(0, 6).Select(row => Play.Tile(row, col).GetTileType()).ToArray(); }

	[Fact]
	public void NukeDamagesTheEnemyThenFailsWhileCoolingDownWithTooLittleMoneyLeft()
	{
		Play play = StartLevel("skillLevels2", "2", "activeSkills0", "2");
		PlayerScript_DR player = Play.Find<PlayerScript_DR>("Player");
		OpponentScript_DR opponent = Play.Find<OpponentScript_DR>("Opponent");
		// The level starts with 25 money, which bounds what each tactic can cost.
		Assert.Equal(25, player.GetMoney());

		// The nuke costs 20 here: money goes 25 → 5, the enemy ends at 25 health and the cooldown
		// shows 1.
		string shown = play.Do("skill 0", "wait 3", "show");
		Assert.Equal(25, opponent.GetHealth());
		Assert.Equal(5, player.GetMoney());
		Assert.Contains("text textObj_cooldown: 1", shown);

		// A second use during the cooldown, with only 5 left, changes neither health nor money.
		play.Do("skill 0", "wait 3");
		Assert.Equal(25, opponent.GetHealth());
		Assert.Equal(5, player.GetMoney());
	}

	[Fact]
	public void AirstrikeClearsTheThreeByThreeAroundTheTileTappedAndBackCancelsIt()
	{
		Play play = StartLevel("skillLevels7", "2", "activeSkills0", "7");
		PlayerScript_DR player = Play.Find<PlayerScript_DR>("Player");
		// Single throws unless exactly one enemy tile is on the board, and the drag target is
		// built from it.
		TileScript enemy = Play.Tiles().Single(t => t.IsEnemy());
		int enemyRow = enemy.GetTileRow(), enemyCol = enemy.GetTileCol();
		string target = "drag " + enemyRow + "," + enemyCol;

		Assert.Contains("menu MenuSet_Destroy", play.Do("skill 0", "wait 1", "show"));
		// Back closes the target menu, so the later drag hits nothing: money stays 25 and the
		// enemy tile remains.
		string shown = play.Do("tap button_Back", "wait 1", target, "wait 1", "show");
		Assert.DoesNotContain("menu MenuSet_Destroy", shown);
		Assert.Equal(25, player.GetMoney());
		Assert.True(enemy.IsEnemy());

		// The enemy and its neighbours go; the tiles above them fall into their place.
		int[][] before = Enumerable.Range(0, 6).Select(Column).ToArray();
		shown = play.Do("skill 0", "wait 1", target, "wait 3", "show");
		Assert.DoesNotContain("menu MenuSet_Destroy", shown);
		Assert.DoesNotContain(Play.Tiles(), t => t.IsEnemy());
		for (int col = 0; col < 6; col++)
		{
			// For each column, the tiles outside the 3×3 around the enemy must keep their order
			// and sit at the bottom. Example: with the enemy at row 2, column 3, columns 2–4 keep
			// rows 0, 4 and 5, and these end up in rows 3–5.
			int[] kept = before[col].Where((type, row) => System.Math.Abs(col - enemyCol) > 1 || System.Math.Abs(row - enemyRow) > 1).ToArray();
			Assert.Equal(kept, Column(col).Skip(6 - kept.Length));
		}
		// The strike spent all 25 money and started a cooldown of 1.
		Assert.Equal(0, player.GetMoney());
		Assert.Contains("text textObj_cooldown: 1", shown);
	}

	[Fact]
	public void FullRadarOffersInstantItemsAndTheOneChosenIsUsedForAHundredRadar()
	{
		Play play = StartLevel();
		BoardScript board = Play.Find<BoardScript>("Board");
		PlayerScript_DR player = Play.Find<PlayerScript_DR>("Player");
		// Radar chains (else others) until the radar fills.
		play.Turns(() => GameObject.Find("MenuSet_Defense") != null, () => Play.Chain(6, tileTypeEnum.DEFENSE, tileTypeEnum.MONEY, tileTypeEnum.HEALTH, tileTypeEnum.MISSILE));
		OpponentScript_DR opponent = Play.Find<OpponentScript_DR>("Opponent");
		// Radar and health are read when the menu appears; the last checks expect exactly 100 and
		// 8 less than these.
		int radar = player.GetRadarXp(), health = opponent.GetHealth();
		Assert.True(radar >= 100);
		Assert.Contains("text text_window: Choose 1 Item To Use Instantly", play.Do("wait 2", "show"));
		Assert.Contains("text text_window: Deal 8 damage to the enemy", play.Do("tap item0", "wait 2", "show"));
		// Accepting closes the menu, spends 100 radar, deals the 8 damage and unlocks the board.
		Assert.DoesNotContain("menu MenuSet_Defense", play.Do("tap button_AcceptUpgrade", "wait 3", "show"));
		Assert.Equal(radar - 100, player.GetRadarXp());
		Assert.Equal(health - 8, opponent.GetHealth());
		Assert.False(board.GetTilesLocked());
	}
}

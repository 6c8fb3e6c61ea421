using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// The board names its tiles "tile" + row + column.
	static TileScript Tile(int row, int col) { return GameObject.Find("tile" + row + col).GetComponent<TileScript>(); }

	// The longest run (of at most max tiles) of neighbouring tiles of one type, as the words of a drag.
	static string[] Chain(int type, int max)
	{
		string[] best = new string[0];
		Action<List<TileScript>> grow = null;
		grow = path =>
		{
			if (path.Count > best.Length)
				best = path.Select(t => t.GetTileRow() + "," + t.GetTileCol()).ToArray();
			TileScript end = path[path.Count - 1];
			for (int row = Math.Max(end.GetTileRow() - 1, 0); path.Count < max && row <= Math.Min(end.GetTileRow() + 1, 5); row++)
			{
				for (int col = Math.Max(end.GetTileCol() - 1, 0); col <= Math.Min(end.GetTileCol() + 1, 5); col++)
				{
					TileScript next = Tile(row, col);
					if (next.GetTileType() == type && !path.Contains(next))
					{
						path.Add(next);
						grow(path);
						path.RemoveAt(path.Count - 1);
					}
				}
			}
		};
		for (int i = 0; i < 36; i++)
		{
			if (Tile(i / 6, i % 6).GetTileType() == type)
				grow(new List<TileScript> { Tile(i / 6, i % 6) });
		}
		return best;
	}

	// The first of these types that makes a chain of three or more.
	internal static string[] Chain(int max, params tileTypeEnum[] types)
	{
		return types.Select(type => Chain((int)type, max)).First(chain => chain.Length >= 3);
	}

	// From the main menu: the tutorial starts, its briefing and every tooltip are closed, and each
	// turn drags the chain that choose picks, until the level-end screen shows. A chain waits a
	// second after the board takes one again: the game opens some tooltips within that second, and
	// a chain dragged before one opens would open a second tooltip over it.
	static Play Tutorial(Func<string[]> choose)
	{
		Play play = new Play();
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Play", "wait 3");
		Assert.Contains("text text_story: ^4Ah, good! You're finally online.", play.Do("wait 2", "show"));
		while (GameObject.Find("MenuSet_Story") != null)
			play.Do("tap button_Back", "wait 1");
		play.Do("wait 4");
		MainScript_DR main = Play.Find<MainScript_DR>("Main");
		BoardScript board = Play.Find<BoardScript>("Board");
		bool ready = false;
		for (int step = 0; GameObject.Find("MenuSet_LevelEnd") == null; step++)
		{
			Assert.True(step < 1000);
			bool menu = GameObject.Find("MenuSet_Tooltip") != null || GameObject.Find("MenuSet_Story") != null;
			bool busy = main.gameState != MainScript.WS_RUNNING || board.GetTilesLocked();
			if (menu)
				play.Do("tap button_Back", "wait 1");
			else if (busy)
				play.Do("wait 0.5");
			else if (ready)
				play.Do("drag " + string.Join(" ", choose()));
			else
				play.Do("wait 1");
			ready = !menu && !busy && !ready;
		}
		return play;
	}

	[Fact]
	public void TheTutorialIsWonWithMissileChains()
	{
		Play play = Tutorial(() => Chain(6, tileTypeEnum.MISSILE, tileTypeEnum.MONEY, tileTypeEnum.HEALTH, tileTypeEnum.DEFENSE));
		string end = play.Do("wait 15", "show");
		Assert.Contains("text text_complete: ^1SIMULATION SUCCESSFUL", end);
		Assert.Contains("text text_ramGained: ^4RAM Acquired: ^0210kB\\n   (+100kB 1st Time Win Bonus)\\n   (+10kB Full Health Bonus)", end);
		Assert.Contains("text text_starDescription: Gold Star!", end);
		Assert.Equal(0, Play.Find<OpponentScript_DR>("Opponent").GetHealth());
		Assert.Equal(310, play.Saved("P31Prefs", "ram"));
		Assert.Equal(6, play.Saved("P31Prefs", "level1"));
		Assert.Equal(1, play.Saved("P31Prefs", "level2"));

		Assert.Contains("menu MenuSet_Story", play.Do("tap button_ReplayLevel", "wait 3", "show"));
	}

	[Fact]
	public void TheTutorialIsLostWhenTheEnemyMissilesAreLeftToFire()
	{
		// One missile chain brings the enemy's missiles; then only short chains that spare it.
		Play play = Tutorial(() => Play.Find<OpponentScript_DR>("Opponent").GetHealth() == 20 ? Chain(3, tileTypeEnum.MISSILE) : Chain(3, tileTypeEnum.MONEY, tileTypeEnum.DEFENSE, tileTypeEnum.HEALTH));
		string end = play.Do("wait 15", "show");
		Assert.Contains("text text_complete: ^2SIMULATION FAILED", end);
		Assert.Contains("text text_ramGained: ^4RAM Acquired: ^020kB", end);
		Assert.Contains("text text_starDescription: Please\\nTry\\nAgain", end);
		Assert.Equal(0, Play.Find<PlayerScript_DR>("Player").GetHealth());
		Assert.Equal(120, play.Saved("P31Prefs", "ram"));
		Assert.Equal(2, play.Saved("P31Prefs", "level1"));
		Assert.Equal(0, play.Saved("P31Prefs", "level2"));
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's game in a data folder of its own, driven by a player's commands.</summary>
public sealed class Play
{
	public readonly string data;
	readonly StringWriter output = new StringWriter();
	public readonly Game game;

	public Play(string data = null)
	{
		this.data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.errors.Clear();
		game = new Game(1, this.data, output);
	}

	/// <summary>Runs the commands and returns what they printed; fails when a frame reported an error.</summary>
	public string Do(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			game.Command(command);
		Assert.Empty(Engine.errors);
		return output.ToString();
	}

	/// <summary>
	/// A game whose tutorial is finished and level 2 new, with these prefs saved too (key, value,
	/// key, value...), at the stats manager that level 2's button opens from the level select.
	/// </summary>
	public static Play AtStatsManager(params string[] keysAndValues)
	{
		Play play = new Play();
		P31Prefs.setInt("level1", 3);
		P31Prefs.setInt("level2", 1);
		for (int i = 0; i < keysAndValues.Length; i += 2)
			P31Prefs.setInt(keysAndValues[i], int.Parse(keysAndValues[i + 1]));
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_Play", "wait 3", "tap button_Level2", "wait 3");
		return play;
	}

	public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	// The board names its tiles "tile" + row + column.
	public static TileScript Tile(int row, int col) { return GameObject.Find("tile" + row + col).GetComponent<TileScript>(); }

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

	/// <summary>The first of these types that makes a chain of three or more.</summary>
	public static string[] Chain(int max, params tileTypeEnum[] types)
	{
		return types.Select(type => Chain((int)type, max)).First(chain => chain.Length >= 3);
	}

	/// <summary>
	/// Plays turns until done: every story and tooltip is closed, and each turn drags the chain that
	/// choose picks. A chain waits a second after the board takes one again: the game opens some
	/// tooltips within that second, and a chain dragged before one opens would open a second
	/// tooltip over it.
	/// </summary>
	public void Turns(Func<bool> done, Func<string[]> choose)
	{
		MainScript_DR main = Find<MainScript_DR>("Main");
		BoardScript board = Find<BoardScript>("Board");
		bool ready = false;
		for (int step = 0; !done(); step++)
		{
			Assert.True(step < 1000);
			bool menu = GameObject.Find("MenuSet_Tooltip") != null || GameObject.Find("MenuSet_Story") != null;
			bool busy = main.gameState != (int)GAMESTATE.MAIN_GAME || board.GetTilesLocked();
			if (menu)
				Do("tap button_Back", "wait 1");
			else if (busy)
				Do("wait 0.5");
			else if (ready)
				Do("drag " + string.Join(" ", choose()));
			else
				Do("wait 1");
			ready = !menu && !busy && !ready;
		}
	}

	/// <summary>Runs frames until the board takes a chain again.</summary>
	public void UntilUnlocked()
	{
		BoardScript board = Find<BoardScript>("Board");
		for (int step = 0; board.GetTilesLocked(); step++)
		{
			Assert.True(step < 400);
			Do("wait 0.05");
		}
	}

	public static TileScript[] Tiles() { return UnityEngine.Object.FindObjectsOfType(typeof(TileScript)).Cast<TileScript>().ToArray(); }

	/// <summary>The prefs that the game saved, as the data folder holds them.</summary>
	public int Saved(string file, string key)
	{
		string path = Path.Combine(data, file + ".txt");
		string line = File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(key + "\t")) : null;
		return line == null ? 0 : (int)double.Parse(line.Substring(key.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
	}
}

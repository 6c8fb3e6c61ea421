using System;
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

	public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The prefs that the game saved, as the data folder holds them.</summary>
	public int Saved(string file, string key)
	{
		string path = Path.Combine(data, file + ".txt");
		string line = File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(key + "\t")) : null;
		return line == null ? 0 : (int)double.Parse(line.Substring(key.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
	}
}

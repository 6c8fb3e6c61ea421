// The engine's host part: builds the game's scene in code (Scene.cs), runs its frames and reads
// the player's commands, one a line, from a script or from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads the options, then feeds each input line to the game as one command. "--seed" and
	/// "--data" each take the next argument as their value. Any other argument is opened as the
	/// command script, and a later script argument replaces an earlier one. Reading stops at the
	/// end of input or as soon as a command has set game.quit, so lines after a quit are never
	/// read.
	/// </summary>
	public static int Main(string[] args)
	{
		// Defaults: seed 1, the "data" folder under the current directory, and commands from
		// standard input.
		int seed = 1;
		string data = Path.Combine(Environment.CurrentDirectory, "data");
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed")
				seed = int.Parse(args[++i]);
			else if (args[i] == "--data")
				data = args[++i];
			else
				input = File.OpenText(args[i]);
		}
		// The constructor has already loaded level 0, so the first command acts on a built scene.
		Game game = new Game(seed, data, Console.Out);
		for (string line; (line = input.ReadLine()) != null && !game.quit; )
			game.Command(line);
		// The program closes at the end of input, and the game hears of it.
		if (!game.quit)
			game.Command("quit");
		return 0;
	}
}

/// <summary>The running game, driven by the commands of a player.</summary>
public class Game
{
	readonly TextWriter output;
	/// <summary>
	/// Objects made by the "place" command, kept so that Show can report on them.
	/// </summary>
	readonly List<GameObject> placed = new List<GameObject>();
	/// <summary>
	/// How many of Engine.errors have already been printed, so each command prints only the new
	/// ones.
	/// </summary>
	int errorsShown;
	/// <summary>
	/// Set once Application.Quit has been seen; Main stops reading input when it is true.
	/// </summary>
	public bool quit;

	public Game(int seed, string dataFolder, TextWriter output)
	{
		this.output = output;
		// The random seed, the clock, the data folder and the level builder are all set before
		// LoadLevel(0), so the load sees a fixed seed, a fresh clock and Scene.Build.
		UnityEngine.Random.InitState(seed);
		Time.Restart();
		Engine.dataFolder = dataFolder;
		Application.levelBuilder = Scene.Build;
		Application.LoadLevel(0);
	}

	public void Command(string line)
	{
		// Anything after '#' is dropped, and words are split on spaces and tabs, so "tap
		// button_Play 2  # second" gives tap, button_Play, 2. A blank or comment-only line does
		// nothing.
		string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			// Seconds are parsed with the invariant culture, so "0.5" reads the same on any
			// system.
			case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			// The optional count picks the k-th match and defaults to the first.
			case "tap": Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1); break;
			case "drag": Drag(words.Skip(1).Select(Tile).ToArray()); break;
			// A one-object path: pressed and released on the skill slot.
			case "skill": Drag(Skill(int.Parse(words[1]))); break;
			case "key": Key(words[1]); break;
			case "show": Show(); break;
			case "place": Place(words[1]); break;
			case "send": Send(words[1], words[2]); break;
			case "quit": Application.Quit(); Engine.Step(); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		// With 3 errors printed before and 5 now, Skip(3) prints the last 2.
		foreach (string error in Engine.errors.Skip(errorsShown))
			output.WriteLine("error: " + error);
		errorsShown = Engine.errors.Count;
		foreach (string url in Application.openedURLs)
			output.WriteLine("opened " + url);
		// The list is cleared so each opened URL is printed once.
		Application.openedURLs.Clear();
		if (Application.quitCalled)
		{
			output.WriteLine("Application.Quit");
			quit = true;
		}
	}

	// A finger on the HUD camera: a frame of Began, then one of Ended.
	void Tap(string name, int k)
	{
		// Matches active objects whose name starts with the given text, in AllObjects order. A
		// count of 0 or less skips nothing and so picks the first match.
		GameObject target = Engine.AllObjects().Where(g => g.activeInHierarchy && g.name.StartsWith(name)).Skip(k - 1).FirstOrDefault();
		if (target == null)
		{
			output.WriteLine("nothing to tap: " + name);
			return;
		}
		// The target is projected through the HUD camera that the MainCamera's CameraScript_DR
		// points to.
		Camera hud = GameObject.FindWithTag("MainCamera").GetComponent<CameraScript_DR>().cam_hudObj.camera;
		Vector3 screen = hud.WorldToScreenPoint(target.transform.position);
		Vector2 point = new Vector2(screen.x, screen.y);
		Input.SetTouches(new Touch(point, TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(new Touch(point, TouchPhase.Ended));
		Engine.Step();
		// A last frame with no touches, so the finger does not linger into the next command.
		Input.SetTouches();
		Engine.Step();
	}

	// The board names its tiles "tile" + row + column.
	static GameObject Tile(string rowAndColumn)
	{
		// "2,3" and "23" both give "tile23", because only commas are removed.
		return GameObject.Find("tile" + rowAndColumn.Replace(",", ""));
	}

	static GameObject Skill(int slot) { return GameObject.FindWithTag("Board").GetComponent<BoardScript>().skill[slot].gameObject; }

	// The mouse on the main camera: pressed on the first object, moved over the others, released on the last.
	void Drag(params GameObject[] path)
	{
		Camera main = GameObject.FindWithTag("MainCamera").camera;
		foreach (GameObject g in path)
		{
			// Each object in the path gets a frame with the button held at its screen point.
			Input.SetMouse(main.WorldToScreenPoint(g.transform.position), true);
			Engine.Step();
		}
		Input.SetMouse(main.WorldToScreenPoint(path[path.Length - 1].transform.position), false);
		Engine.Step();
	}

	void Key(string name)
	{
		// Enum.Parse needs the exact KeyCode name, in matching case, such as "Escape".
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
		Engine.Step();
	}

	void Send(string name, string message)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			output.WriteLine("nothing to send to: " + name);
			return;
		}
		Engine.SendMessage(target, message);
		Engine.Step();
	}

	void Place(string className)
	{
		// The class is looked up by full name in the assembly that holds BaseObjectScript, and
		// only MonoBehaviour types are accepted.
		Type type = typeof(BaseObjectScript).Assembly.GetType(className);
		if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			output.WriteLine("no script: " + className);
			return;
		}
		GameObject g = new GameObject(className);
		// Show reads the audio source and the particle emitter of every placed object, so both are
		// added with the script.
		g.AddComponent<AudioSource>().clip = new AudioClip();
		g.AddComponent<ParticleEmitter>();
		g.AddComponent(type);
		placed.Add(g);
		Engine.Step();
	}

	static bool OnScreen(Camera camera, Vector3 position)
	{
		Vector3 p = camera.WorldToScreenPoint(position);
		// Inside the screen rectangle, edges included; depth is not checked.
		return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
	}

	public void Show()
	{
		foreach (GameObject menu in GameObject.FindGameObjectsWithTag("MenuSet"))
			output.WriteLine("menu " + menu.name);
		// Only enabled cameras on active objects count when judging whether a text is visible.
		Camera[] cameras = Engine.AllObjects().Select(g => g.camera).Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).ToArray();
		foreach (tk2dTextMesh text in Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<tk2dTextMesh>()))
		{
			// A text is listed only when it is active, rendered, not blank and on screen for at
			// least one of those cameras. Newlines are written as \n so each text stays on one
			// line.
			if (text != null && text.renderer.enabled && text.shownText.Trim().Length > 0 && cameras.Any(c => OnScreen(c, text.transform.position)))
				output.WriteLine("text " + text.name + ": " + text.shownText.Replace("\n", "\\n"));
		}
		// Entries that now compare equal to null are skipped.
		foreach (GameObject g in placed.Where(g => g != null))
		{
			output.WriteLine("placed " + g.name + " at " + g.transform.position + " turned " + g.transform.localRotation.eulerAngles);
			output.WriteLine(string.Format("  sound: {0} one-shot(s), volume {1:0.00}, pitch {2:0.00}; particles {3}", g.audio.oneShots, g.audio.volume, g.audio.pitch, g.GetComponent<ParticleEmitter>().emit ? "emitting" : "off"));
			foreach (string text in GUILayout.DrawnBy(g))
				output.WriteLine("  gui: " + text.Replace("\n", "\\n"));
		}
		Scene.ShowLevel(output);
	}
}

// The game's scene, built in code as the engine would load it: the objects that the scripts look
// up and dereference (../shared/SCENE.md), with blank placeholders for art and sound. Menus are
// prefabs: assets that the HUD clones when it opens them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Counts the buttons made so far, which places each at its own grid spot. Build resets it, so
	/// rebuilding the scene gives the same layout.
	/// </summary>
	static int buttons;

	/// <summary>
	/// Builds in order: the main object and its sounds, the cameras, both competitors, the
	/// containers, the board, the HUD with its menu prefabs, the controller, and the achievement
	/// and leaderboard objects. ClearSpot looks at the buttons already made, so reordering the
	/// menus moves the cloned blocks.
	/// </summary>
	public static void Build()
	{
		buttons = 0;
		// Registers a builder for the named additive scene that makes a listener object when that
		// scene is loaded.
		Application.additiveScenes["Dragon_Scene_GooglePlay_IAP"] = () => new GameObject("GoogleIABEventListener").AddComponent<GoogleIABEventListener_DR>();
		GameObject main = Obj("Main", null, "MainGameObj");
		MainScript_DR mainScript = main.AddComponent<MainScript_DR>();
		main.AddComponent<AudioSource>();
		mainScript.soundObj_typing = Sound("soundObj_typing", main, null);
		mainScript.soundObj_normalPitch = Sound("soundObj_normalPitch", main, null);
		// Each name fills the MainParentScript field "musicObj_" plus that name with a looping
		// source tagged Music. The names must match public fields.
		foreach (string music in new[] { "menus", "game", "game2", "game3", "levelEnd_win", "levelEnd_lose", "wopr" })
			typeof(MainParentScript).GetField("musicObj_" + music).SetValue(mainScript, Sound("musicObj_" + music, main, "Music"));
		mainScript.audioClips = Enumerable.Range(0, 28).Select(i => new AudioClip()).ToArray();
		mainScript.audioClips_normalPitch = Enumerable.Range(0, 22).Select(i => new AudioClip()).ToArray();

		GameObject camera = Obj("Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		CameraScript_DR cameraScript = camera.AddComponent<CameraScript_DR>();
		foreach (string name in new[] { "cam_hudObj", "cam_monitorObj", "cam_screenBlockerObj_left", "cam_screenBlockerObj_right" })
		{
			GameObject cam = Obj(name, camera);
			cam.AddComponent<Camera>();
			// Each sub-camera goes into the CameraScript_DR field of the same name.
			typeof(CameraScript_DR).GetField(name).SetValue(cameraScript, cam);
		}

		// The two sides sit on opposite sides of the board, at y -4.2 and 4.2.
		PlayerScript_DR player = Competitor<PlayerScript_DR>("Player", new Vector3(0f, -4.2f, 0f));
		OpponentScript_DR opponent = Competitor<OpponentScript_DR>("Opponent", new Vector3(0f, 4.2f, 0f));

		Obj("_TILES", null);
		Obj("_FX", null);
		Obj("_TEXT_CONTAINER", null);
		Obj("MiscFunctions", null).AddComponent<MiscFunctionsScript_DR>();

		BoardScript board = Obj("Board", null, "Board").AddComponent<BoardScript>();
		// Fill runs first so that the markers exist before they are positioned below.
		Fill(board);
		// The tiles lie around the board's centre (BoardScript.GetTilePosition), the skills below them.
		board.marker_startingTile.transform.position = new Vector3(0f, 0f, 0f);
		// The skill row starts at y -4.4, below the tiles.
		board.marker_startingSkill.transform.position = new Vector3(0f, -4.4f, 0f);
		board.skillsContainer_spacer.transform.parent = board.skillsContainer.transform;
		board.marker_boardCorner.transform.position = new Vector3(3.4f, 3.4f, 0f);
		board.pauseButton = Button(board.gameObject, "button_Pause", "");
		board.prefab_tile = TilePrefab();
		board.prefab_skill = SkillPrefab();

		HUDScript_DR hud = Obj("HUD", null, "HUD").AddComponent<HUDScript_DR>();
		// The text mesh is added to the object returned by Prefab.
		hud.textMeshPrefab = Engine.Prefab(Obj("floatingText", null));
		hud.textMeshPrefab.AddComponent<tk2dTextMesh>();
		// Keys at 0, 0.5 and 1: this one rises from 0 to 1 and falls back, the next falls from 1
		// to 0 by halfway and then holds 0, and the eased one goes from 0 to 1.
		hud.curve_zeroOneZero = new AnimationCurve(new[] { 0f, 0.5f, 1f }, new[] { 0f, 1f, 0f });
		hud.curve_oneZeroPause = new AnimationCurve(new[] { 0f, 0.5f, 1f }, new[] { 1f, 0f, 0f });
		hud.curve_zeroOneEased = new AnimationCurve(new[] { 0f, 1f }, new[] { 0f, 1f });
		hud.scanLineContainer = Obj("scanLineContainer", hud.gameObject);
		hud.MenuSet_Intro = IntroMenu();
		hud.MenuSet_MainMenu = MainMenu();
		hud.MenuSet_Options = OptionsMenu();
		hud.MenuSet_ResetGame = ResetGameMenu();
		hud.MenuSet_LevelSelect = LevelSelectMenu();
		hud.MenuSet_ChallengeSelect = ChallengeSelectMenu();
		hud.MenuSet_IAPPopup = IAPPopupMenu();
		// The popup is built first and passed in, so the item grid is kept off the popup's
		// buttons.
		hud.MenuSet_Stats_Manager = StatsManagerMenu(hud.MenuSet_IAPPopup);
		hud.MenuSet_RamStore = RamStoreMenu();
		hud.MenuSet_About = AboutMenu();
		hud.MenuSet_Pause = PauseMenu();
		LevelMenus(hud);
		hud.MenuSet_Destroy = DestroyMenu();
		hud.MenuSet_Defense = DefenseMenu();

		ObjectsController_DR controller = Obj("ObjectsController", null).AddComponent<ObjectsController_DR>();
		controller.fxPrefab = Engine.Prefab(Obj("fx", null));
		// The fx prefab's engine-type fields get child objects.
		Fill(controller.fxPrefab.AddComponent<FxScript_DR>());
		controller.theGlobeObj = Globe();

		Obj("AchievementClass", null).AddComponent<AchievementClass>();
		Obj("LeaderboardClass", null).AddComponent<LeaderboardClass>();
	}

	// ---- helpers ----

	static GameObject Obj(string name, GameObject parent, string tag = null)
	{
		// A child takes its parent's layer before it is parented. The tag is set only when one is
		// given.
		GameObject g = new GameObject(name);
		if (tag != null)
			g.tag = tag;
		if (parent != null)
		{
			g.layer = parent.layer;
			g.transform.parent = parent.transform;
		}
		return g;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// Music sources loop.
	static GameObject Sound(string name, GameObject parent, string tag)
	{
		GameObject g = Obj(name, parent, tag);
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = new AudioClip();
		// Only sources tagged Music loop.
		source.loop = tag == "Music";
		return g;
	}

	// Gives each empty field of an engine type (a sprite, a text, a marker, a particle system) a
	// child object of that type, named after the field.
	static void Fill(Component script, params string[] skip)
	{
		// Only public instance fields are considered. Fields named in skip, and fields already
		// set, are left alone. ReferenceEquals tests the real reference, bypassing any overloaded
		// ==. A null GameObject field such as marker_boardCorner gets a child with that name.
		// Component fields get a child carrying that component, but only for types from
		// GameObject's assembly, so fields of script types stay null.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (skip.Contains(f.Name) || !ReferenceEquals(f.GetValue(script), null))
				continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Obj(f.Name, script.gameObject));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly)
				f.SetValue(script, Obj(f.Name, script.gameObject).AddComponent(f.FieldType));
		}
	}

	// Kept off screen at hidePos until the level reveals it.
	static T Competitor<T>(string tag, Vector3 position) where T : CompetitorScript, new()
	{
		// The object is named and tagged with the same string.
		T script = Obj(tag, null, tag).AddComponent<T>();
		script.transform.position = position;
		// hidePos is the start position's y times 5, on the same side: -4.2 gives -21.
		script.hidePos = new Vector3(0f, position.y * 5f, 0f);
		Fill(script);
		// animObj is filled by Fill and gets a 0.5 s "hit" clip that does not play by itself.
		script.animObj.AddComponent<Animation>().AddClip("hit", 0.5f);
		script.animObj.animation.playAutomatically = false;
		return script;
	}

	// A menu prefab: its root is tagged MenuSet and shows and hides with clips that send the menu's
	// animation events.
	static T Menu<T>(string name) where T : MenuSetScript_DR
	{
		GameObject root = Obj(name, null, "MenuSet");
		// The root lies on the Clickable layer, like the menu's buttons.
		root.layer = LayerMask.NameToLayer("Clickable");
		T script = (T)root.AddComponent(typeof(T));
		Animation animation = root.AddComponent<Animation>();
		foreach (string show in new[] { "menu_show", "menu_show_left", "menu_show_right", "menu_show_down" })
			animation.AddClip(show, 0.5f, 0f, "ShowAnimStarted", 0.5f, "ShowAnimFinished");
		foreach (string side in new[] { "up", "down", "left", "right" })
			animation.AddClip("menu_hide_" + side + "_kill", 0.5f, 0.5f, "HideAnimFinished");
		return script;
	}

	static TextScript_DR Label(GameObject parent, string name, string text)
	{
		GameObject g = Obj(name, parent);
		// The text is set on the mesh before the TextScript_DR is added.
		g.AddComponent<tk2dTextMesh>().text = text;
		return g.AddComponent<TextScript_DR>();
	}

	// A button: its object name is its action; it lies on the Clickable layer, on screen apart from
	// the other buttons, and answers when the finger lifts.
	static Clickable Button(GameObject parent, string name, string text, Type type = null)
	{
		GameObject g = Obj(name, parent);
		g.layer = LayerMask.NameToLayer("Clickable");
		// The buttons form a grid of 10 columns 1.4 apart from x -6.3, and rows 1.4 apart downward
		// from y 4.2, which repeats after 7 rows. The button made when buttons is 12 sits at x
		// -3.5, y 2.8. The position is local to the parent.
		g.transform.localPosition = new Vector3(-6.3f + buttons % 10 * 1.4f, 4.2f - buttons / 10 % 7 * 1.4f, 0f);
		buttons++;
		g.AddComponent<Collider>();
		tk2dSlicedSprite sprite = g.AddComponent<tk2dSlicedSprite>();
		// A custom type must derive from Clickable, or the cast fails.
		Clickable button = (Clickable)g.AddComponent(type ?? typeof(Clickable));
		button.activateOnInputUp = true;
		TextScript_DR label = Label(g, "label", text);
		// The label child links back to its button and to the button's sprite.
		label.clickable = button;
		label.button_slicedSprite = sprite;
		return button;
	}

	static GameObject IntroMenu()
	{
		MenuSetScript_Intro_DR menu = Menu<MenuSetScript_Intro_DR>("MenuSet_Intro");
		menu.text_loading = Label(menu.gameObject, "text_loading", "LOADING...");
		Button(menu.gameObject, "button_GoToMain", "CONNECT");
		return Engine.Prefab(menu.gameObject);
	}

	static GameObject MainMenu()
	{
		MenuSetScript_MainMenu_DR menu = Menu<MenuSetScript_MainMenu_DR>("MenuSet_MainMenu");
		Button(menu.gameObject, "button_Play", "PLAY");
		Button(menu.gameObject, "button_Challenges", "CHALLENGES");
		Button(menu.gameObject, "button_Options", "OPTIONS");
		Button(menu.gameObject, "button_About", "ABOUT");
		// Of the main menu's buttons, only Quit is kept in a field.
		menu.button_main_menu_quit = Button(menu.gameObject, "button_Quit", "QUIT");
		return Engine.Prefab(menu.gameObject);
	}

	static GameObject TilePrefab()
	{
		GameObject tile = Obj("tile", null, "Tile");
		tile.layer = LayerMask.NameToLayer("Tile");
		tile.AddComponent<Collider>();
		TileScript script = tile.AddComponent<TileScript>();
		script.spriteAnimObj = Add<tk2dAnimatedSprite>(tile, "spriteAnimObj");
		foreach (string kind in new[] { "missile", "health", "defense", "money", "club", "diamond", "heart", "spade", "x", "o" })
		{
			// Each of the ten kinds gets a 0.5 s spin clip that plays once and a 1 s idle clip
			// that loops.
			script.spriteAnimObj.AddClip(kind + "_spin", 0.5f, tk2dSpriteAnimationClip.WrapMode.Once);
			script.spriteAnimObj.AddClip(kind + "_idle", 1f, tk2dSpriteAnimationClip.WrapMode.Loop);
		}
		// prevTile and nextTile are skipped and stay null. spritePowerTokenObj is filled here,
		// before its animation is added below.
		Fill(script, "prevTile", "nextTile");
		Animation tokenAnimation = script.spritePowerTokenObj.gameObject.AddComponent<Animation>();
		tokenAnimation.AddClip("poker_arrow_up_down", 1f);
		tokenAnimation.AddClip("powerTokenFx_rotate", 1f);
		tokenAnimation.playAutomatically = false;
		return Engine.Prefab(tile);
	}

	static GameObject SkillPrefab()
	{
		GameObject skill = Obj("skill", null, "Skill");
		skill.layer = LayerMask.NameToLayer("Skill");
		skill.AddComponent<Collider>();
		Fill(skill.AddComponent<SkillScript>());
		return Engine.Prefab(skill);
	}

	static GlobeScript_DR Globe()
	{
		GlobeScript_DR globe = Obj("Globe", null).AddComponent<GlobeScript_DR>();
		globe.globeObj = Obj("globeObj", globe.gameObject);
		globe.globeObj.AddComponent<Renderer>();
		NukeTrailScript trail = Add<NukeTrailScript>(globe.gameObject, "nukeTrailObj");
		Fill(trail);
		Animation trails = trail.gameObject.AddComponent<Animation>();
		trails.playAutomatically = false;
		// Five names, each with "to" and "from" in variants a and b, give 20 trail clips.
		foreach (string country in new[] { "russia", "uk", "france", "india", "china" })
		{
			foreach (string way in new[] { "to", "from" })
			{
				trails.AddClip("nuke_trail_" + way + "_" + country + "_a", 1f);
				trails.AddClip("nuke_trail_" + way + "_" + country + "_b", 1f);
			}
		}
		// fx_explosion must be filled by Fill above, since its game object gets the "explode"
		// clip.
		trail.fx_explosion.gameObject.AddComponent<Animation>().AddClip("explode", 0.5f);
		trail.fx_explosion.gameObject.animation.playAutomatically = false;
		globe.nukeTrailObj_original = trail;
		return globe;
	}

	/// <summary>In a level: the board (each tile's type and potency) and both sides' health, money and radar.</summary>
	public static void ShowLevel(TextWriter output)
	{
		MainScript_DR main = GameObject.FindWithTag("MainGameObj").GetComponent<MainScript_DR>();
		// && binds tighter than ||, so this returns in any state other than MAIN_GAME or PAUSED,
		// and also whenever the player's level is over.
		if (main.gameState != (int)GAMESTATE.MAIN_GAME && main.gameState != (int)GAMESTATE.PAUSED || GameObject.FindWithTag("Player").GetComponent<PlayerScript_DR>().IsLevelOver())
			return;
		output.WriteLine("board (type:potency/turns left of an enemy tile):");
		for (int row = 0; row < 6; row++)
		{
			string line = " ";
			for (int col = 0; col < 6; col++)
			{
				// The 6x6 board is read by tile name, row then column, so this needs the tiles
				// named that way.
				TileScript tile = GameObject.Find("tile" + row + col).GetComponent<TileScript>();
				string text = ((tileTypeEnum)tile.GetTileType()).ToString();
				// A tile with potency 3 that is an enemy with 2 turns left shows its type name
				// followed by ":3/2".
				if (tile.potency > 0)
					text += ":" + tile.potency;
				if (tile.IsEnemy())
					text += "/" + tile.powerTokenLifetime;
				// PadRight(12) aligns the columns; a longer text only widens its own cell.
				line += " " + text.PadRight(12);
			}
			output.WriteLine(line.TrimEnd());
		}
		foreach (string tag in new[] { "Player", "Opponent" })
		{
			CompetitorScript side = GameObject.FindWithTag(tag).GetComponent<CompetitorScript>();
			output.WriteLine(tag.ToLower() + ": health " + side.GetHealth() + "/" + side.GetHealthMax() + ", money " + side.GetMoney() + ", radar " + side.GetRadarXp());
		}
	}
}

// The level select (a page of level buttons per enemy, with its own globe) and the challenge
// select.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static GameObject LevelSelectMenu()
	{
		MenuSetScript_LevelSelect_DR menu = Menu<MenuSetScript_LevelSelect_DR>("MenuSet_LevelSelect");
		menu.textScript_launchCode = Label(menu.gameObject, "textScript_launchCode", "");
		menu.button_difficulty = Button(menu.gameObject, "button_Difficulty", "");
		menu.button_difficulty.associatedTextScript = menu.button_difficulty.textScript;
		menu.button_prev = Button(menu.gameObject, "button_Prev", "PREV");
		menu.button_next = Button(menu.gameObject, "button_Next", "NEXT");
		menu.button_next.specialSprite = Add<tk2dSprite>(menu.button_next.gameObject, "specialSprite");
		menu.button_next.specialSprite.tag = "Special";
		Button(menu.gameObject, "button_Back", "BACK");

		GlobeLevelSelectScript_DR globe = Add<GlobeLevelSelectScript_DR>(menu.gameObject, "globeLevelSelectObj");
		Fill(globe);
		globe.globeObj.AddComponent<Renderer>();
		Animation turns = globe.globeObj.AddComponent<Animation>();
		turns.playAutomatically = false;
		for (int enemy = 0; enemy < 6; enemy++)
			turns.AddClip("level_select_globe_enemy" + enemy, 1f);
		menu.globeLevelSelectObj = globe;

		Fill(menu, "prefab_levelButton");
		menu.marker_firstButton.transform.localPosition = ClearSpot(4, 1.25f, 2, 1f);
		menu.prefab_levelButton = LevelButtonPrefab();
		return Engine.Prefab(menu.gameObject);
	}

	// A level button: its star, lock and "New" label are marked Special, so that the button's own
	// sprite and text are found first.
	static GameObject LevelButtonPrefab()
	{
		GameObject g = Obj("button_Level", null);
		g.layer = LayerMask.NameToLayer("Clickable");
		g.AddComponent<Collider>();
		tk2dSlicedSprite sprite = g.AddComponent<tk2dSlicedSprite>();
		ClickableLevelSelect_DR button = g.AddComponent<ClickableLevelSelect_DR>();
		button.activateOnInputUp = true;
		TextScript_DR label = Label(g, "label", "");
		label.clickable = button;
		label.button_slicedSprite = sprite;
		Fill(button, "specialSprite");
		foreach (Component special in new Component[] { button.starSprite, button.lockSprite, button.specialTextMesh })
			special.tag = "Special";
		return Engine.Prefab(g);
	}

	static GameObject ChallengeSelectMenu()
	{
		MenuSetScript_ChallengeSelect_DR menu = Menu<MenuSetScript_ChallengeSelect_DR>("MenuSet_ChallengeSelect");
		menu.textScript_description = Label(menu.gameObject, "textScript_description", "");
		menu.textScript_highScore = Label(menu.gameObject, "textScript_highScore", "");
		// The challenge in progress shows these two itself.
		menu.textScript_continueWarning = Label(menu.gameObject, "textScript_continueWarning", "^1BEGIN ends the\nchallenge in progress");
		menu.textScript_continueWarning.revealTextAtEndOfMenuShowAnim = false;
		menu.button_continue = Button(menu.gameObject, "button_ContinueGame", "CONTINUE");
		menu.button_continue.textScript.revealTextAtEndOfMenuShowAnim = false;
		Button(menu.gameObject, "button_Begin", "BEGIN");
		Button(menu.gameObject, "button_Back", "BACK");
		Fill(menu);
		menu.globeChallengeSelectObj.AddComponent<Renderer>();
		return Engine.Prefab(menu.gameObject);
	}

	// The first place of a block of clones (columns dx apart, rows dy apart, 1x1 boxes) on the HUD
	// camera's screen where no box meets a button already placed, nor one of the menus that open
	// over it: a tap then hits what it aims at.
	static Vector3 ClearSpot(int columns, float dx, int rows, float dy, params GameObject[] openOver)
	{
		Vector3[] taken = Engine.AllObjects().Where(g => g.layer == LayerMask.NameToLayer("Clickable") && g.GetComponent<Collider>() != null).Select(g => g.transform.position)
			.Concat(openOver.SelectMany(menu => menu.GetComponentsInChildren<Collider>()).Select(c => c.transform.position)).ToArray();
		for (float y = 4.5f; y >= -4.5f + (rows - 1) * dy; y -= 0.1f)
		{
			for (float x = -7f; x <= 7f - (columns - 1) * dx; x += 0.1f)
			{
				if (Enumerable.Range(0, columns * rows).All(i => taken.All(t => Math.Abs(x + i % columns * dx - t.x) >= 1f || Math.Abs(y - i / columns * dy - t.y) >= 1f)))
					return new Vector3(x, y, 0f);
			}
		}
		throw new InvalidOperationException("no room on screen for " + columns + "x" + rows + " clones");
	}
}

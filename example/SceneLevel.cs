// The menus of a level: the story between levels, the tooltips and the level-end screen.
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	static void LevelMenus(HUDScript_DR hud)
	{
		hud.MenuSet_Story = StoryMenu();
		hud.MenuSet_Tooltip = TooltipMenu();
		hud.MenuSet_LevelEnd = LevelEndMenu();
	}

	static GameObject StoryMenu()
	{
		MenuSetScript_Story_DR menu = Menu<MenuSetScript_Story_DR>("MenuSet_Story");
		menu.textScript_enemyName = Label(menu.gameObject, "text_enemyName", "");
		menu.textScript_playerName = Label(menu.gameObject, "text_playerName", "");
		menu.textScript_story = Label(menu.gameObject, "text_story", "");
		menu.button_ok = Button(menu.gameObject, "button_Back", "OK");
		menu.button_skip = Button(menu.gameObject, "button_Skip", "SKIP");
		Fill(menu);
		return Engine.Prefab(menu.gameObject);
	}

	// Each panel holds a line naming what it teaches; a panel shows when it moves to the window's origin.
	static GameObject TooltipMenu()
	{
		MenuSetScript_Tooltip_DR menu = Menu<MenuSetScript_Tooltip_DR>("MenuSet_Tooltip");
		Fill(menu, "toolTipContainer");
		foreach (FieldInfo f in typeof(MenuSetScript_Tooltip_DR).GetFields())
		{
			if (f.Name.StartsWith("instructionsObj_"))
				Label((GameObject)f.GetValue(menu), "text_tip", f.Name.Substring(16).Replace('_', ' '));
		}
		// Next and Prev show when the pager asks (SetNavigationButtonsVisible); the window types in
		// only the panel and OK, so their labels are plain text (their typing script is switched off).
		menu.button_next = Button(menu.gameObject, "button_Next", "NEXT");
		menu.button_prev = Button(menu.gameObject, "button_Prev", "PREV");
		foreach (Clickable button in new[] { menu.button_next, menu.button_prev })
		{
			button.textScript.enabled = false;
			button.textScript.GetComponent<tk2dTextMesh>().Commit();
		}
		menu.acceptButton = Button(menu.gameObject, "button_Back", "OK");
		return Engine.Prefab(menu.gameObject);
	}

	static GameObject LevelEndMenu()
	{
		MenuSetScript_EndLevel_DR menu = Menu<MenuSetScript_EndLevel_DR>("MenuSet_LevelEnd");
		foreach (string name in new[] { "complete", "levelName", "numMissiles", "numTurns", "longestChain", "ramGained", "starDescription", "unlockedItem", "unlockedDescription" })
			typeof(MenuSetScript_EndLevel_DR).GetField("textScript_" + name).SetValue(menu, Label(menu.gameObject, "text_" + name, ""));
		menu.button_exit = Button(menu.gameObject, "button_Exit", "EXIT");
		menu.button_nextLevel = Button(menu.gameObject, "button_Next", "NEXT");
		menu.button_replayLevel = Button(menu.gameObject, "button_ReplayLevel", "REPLAY");
		Fill(menu);
		return Engine.Prefab(menu.gameObject);
	}
}

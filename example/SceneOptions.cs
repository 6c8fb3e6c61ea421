// The options menu and the confirmation that deletes the saved game (HUDScript_DR.LoadMenu,
// ComputeClickableActivation). The music, sound and difficulty buttons show their setting in
// the label that associatedTextScript names; the up and down buttons name their setting's label.
using UnityEngine;

public static partial class Scene
{
	static GameObject OptionsMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_Options");
		foreach (string setting in new[] { "Music", "Sound" })
		{
			Clickable button = Button(menu.gameObject, "button_" + setting, setting.ToUpper());
			button.associatedTextScript = button.gameObject.GetComponentInChildren<TextScript_DR>();
			Button(menu.gameObject, "button_" + setting + "_Up", "+").associatedTextScript = button.associatedTextScript;
			Button(menu.gameObject, "button_" + setting + "_Down", "-").associatedTextScript = button.associatedTextScript;
		}
		Clickable difficulty = Button(menu.gameObject, "button_Difficulty", "DIFFICULTY");
		difficulty.associatedTextScript = difficulty.gameObject.GetComponentInChildren<TextScript_DR>();
		Button(menu.gameObject, "button_ScanLines", "SCANLINES");
		Button(menu.gameObject, "button_OpenResetConfirm", "RESET GAME");
		Button(menu.gameObject, "button_Back", "BACK");
		return Engine.Prefab(menu.gameObject);
	}

	static GameObject ResetGameMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_ResetGame");
		Button(menu.gameObject, "button_DeletePrefs", "DELETE ALL DATA");
		Button(menu.gameObject, "button_Back", "BACK");
		return Engine.Prefab(menu.gameObject);
	}
}

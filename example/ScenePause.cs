// The pause menu that the board's pause button and the Escape key open in a level
// (HUDScript_DR.ComputeClickableActivation).
using UnityEngine;

public static partial class Scene
{
	static GameObject PauseMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_Pause");
		Button(menu.gameObject, "button_Resume", "RESUME");
		Button(menu.gameObject, "button_Help", "HELP");
		Button(menu.gameObject, "button_Options", "OPTIONS");
		Button(menu.gameObject, "button_Exit", "EXIT");
		return Engine.Prefab(menu.gameObject);
	}
}

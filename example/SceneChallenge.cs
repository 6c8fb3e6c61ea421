// The pause menu that the board's pause button opens in a level; its Exit saves an endless run
// (HUDScript_DR.ComputeClickableActivation).
using UnityEngine;

public static partial class Scene
{
	static GameObject PauseMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_Pause");
		Button(menu.gameObject, "button_Resume", "RESUME");
		Button(menu.gameObject, "button_Exit", "EXIT");
		return Engine.Prefab(menu.gameObject);
	}
}

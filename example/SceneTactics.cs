// The menus of tactics and items in a level: the prompt of the 3x3 and row strikes, and the
// instant-use items offered when the radar fills.
using UnityEngine;

public static partial class Scene
{
	// While it is open the next tile touched is the strike's target; Back cancels it.
	static GameObject DestroyMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_Destroy");
		Button(menu.gameObject, "button_Back", "CANCEL");
		return Engine.Prefab(menu.gameObject);
	}

	// Three items of distinct types; a card level offers only four types, so there are fewer
	// slots than that.
	static GameObject DefenseMenu()
	{
		MenuSetScript_Upgrades_DR menu = Menu<MenuSetScript_Upgrades_DR>("MenuSet_Defense");
		menu.windowTextScript = Label(menu.gameObject, "text_window", "");
		menu.menuOptionObjs = new MenuOptionScript_DR[3];
		for (int i = 0; i < 3; i++)
		{
			menu.menuOptionObjs[i] = (MenuOptionScript_DR)Button(menu.gameObject, "item" + i, "", typeof(MenuOptionScript_DR));
			Option(menu.menuOptionObjs[i]);
		}
		menu.acceptButton = Button(menu.gameObject, "button_AcceptUpgrade", "USE");
		return Engine.Prefab(menu.gameObject);
	}
}

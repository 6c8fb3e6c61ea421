// The stats manager: a grid of tactics or mods to buy, upgrade and equip in five slots.
using UnityEngine;

public static partial class Scene
{
	static GameObject StatsManagerMenu(GameObject popup)
	{
		MenuSetScript_Stats_Manager_DR menu = Menu<MenuSetScript_Stats_Manager_DR>("MenuSet_Stats_Manager");
		foreach (string name in new[] { "textScript_windowName", "textScript_itemName", "textScript_description", "textScript_currentLevel", "textScript_nextLevel", "textScript_ram" })
			typeof(MenuSetScript_Stats_Manager_DR).GetField(name).SetValue(menu, Label(menu.gameObject, name, ""));
		// These five show themselves when the chosen item allows them; Prev and Next come with the
		// menu's text.
		menu.button_upgrade = Button(menu.gameObject, "button_Upgrade", "UPGRADE");
		menu.button_confirmUpgrade = Button(menu.gameObject, "button_ConfirmUpgrade", "CONFIRM");
		menu.button_cancel = Button(menu.gameObject, "button_Cancel", "CANCEL");
		menu.button_equip = Button(menu.gameObject, "button_Equip", "EQUIP");
		menu.button_getCredits = Button(menu.gameObject, "button_GetMoreRam", "GET MORE RAM");
		foreach (Clickable button in new[] { menu.button_upgrade, menu.button_confirmUpgrade, menu.button_cancel, menu.button_equip, menu.button_getCredits })
			button.textScript.revealTextAtEndOfMenuShowAnim = false;
		menu.button_prev = Button(menu.gameObject, "button_Prev", "BACK");
		menu.button_next = Button(menu.gameObject, "button_Next", "NEXT");
		menu.equippedObjs = new MenuOptionScript_DR[5];
		for (int i = 0; i < 5; i++)
		{
			menu.equippedObjs[i] = (MenuOptionScript_DR)Button(menu.gameObject, "equip" + i, "", typeof(MenuOptionScript_DR));
			Option(menu.equippedObjs[i]);
		}
		Fill(menu, "prefab_itemSelectorButton");
		menu.marker_firstItem.transform.localPosition = ClearSpot(6, 1f, 2, 1f, popup);
		GameObject item = Obj("item", null);
		item.layer = LayerMask.NameToLayer("Clickable");
		item.AddComponent<Collider>();
		item.AddComponent<tk2dSlicedSprite>();
		Option(item.AddComponent<MenuOptionScript_DR>());
		menu.prefab_itemSelectorButton = Engine.Prefab(item);
		return Engine.Prefab(menu.gameObject);
	}

	// An item or an equipment slot: its icon, its lock and its texts; only the icon is the
	// button's own sprite, and a slot's empty label does not hide it when the menu's text types in.
	static void Option(MenuOptionScript_DR option)
	{
		option.tag = "MenuOption";
		option.activateOnInputUp = true;
		if (option.textScript != null)
			option.textScript.clickable = null;
		Add<tk2dSprite>(option.gameObject, "sprite");
		Fill(option);
		foreach (Component special in new Component[] { option.specialSprite, option.specialTextMesh, option.text_itemLevel })
			special.tag = "Special";
	}
}

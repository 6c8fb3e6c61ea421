// The RAM store, the RAM doubler popup (both sold through the billing plug-in) and the About screen.
using UnityEngine;

public static partial class Scene
{
	static GameObject RamStoreMenu()
	{
		// The same store script serves both this menu and the popup.
		MenuSetScript_RamStore_DR menu = Menu<MenuSetScript_RamStore_DR>("MenuSet_RamStore");
		menu.text_ram = Label(menu.gameObject, "text_ram", "");
		// The doubler's button label goes into text_ram_doubler.
		menu.text_ram_doubler = Button(menu.gameObject, "button_IAP_DOUBLER", "RAM Doubler\n$1.99").textScript;
		Button(menu.gameObject, "button_IAP_1", "2,000 Kb\n$0.99");
		Button(menu.gameObject, "button_IAP_2", "5,000 Kb\n$1.99");
		Button(menu.gameObject, "button_IAP_3", "15,000 Kb\n$4.99");
		Button(menu.gameObject, "button_IAP_4", "35,000 Kb\n$9.99");
		// The fifth button starts with an empty label, and its text script is kept as
		// text_ram_level_e.
		menu.button_ramLevelE = Button(menu.gameObject, "button_IAP_5", "");
		menu.text_ram_level_e = menu.button_ramLevelE.textScript;
		menu.button_xperiaRam = Button(menu.gameObject, "button_FreeRam", "FREE RAM");
		Button(menu.gameObject, "button_Back", "BACK");
		// The note about ads is placed under an object of its own, removeAdsParent, held by the
		// menu.
		menu.removeAdsParent = Obj("removeAdsParent", menu.gameObject);
		menu.text_remove_ads_text = Label(menu.removeAdsParent, "text_remove_ads_text", "Any purchase removes ads\nexcept 2,000 Kb");
		return Engine.Prefab(menu.gameObject);
	}

	// Opens over the stats manager, with a store script of its own.
	static GameObject IAPPopupMenu()
	{
		MenuSetScript_RamStore_DR menu = Menu<MenuSetScript_RamStore_DR>("MenuSet_IAPPopup");
		// Only the doubler button and an exit are built here; the script's other fields, such as
		// text_ram, stay unset.
		menu.text_ram_doubler = Button(menu.gameObject, "button_IAP_DOUBLER", "RAM Doubler\n$1.99").textScript;
		Button(menu.gameObject, "button_Exit", "NO THANKS");
		return Engine.Prefab(menu.gameObject);
	}

	static GameObject AboutMenu()
	{
		MenuSetScript_DR menu = Menu<MenuSetScript_DR>("MenuSet_About");
		foreach (string name in new[] { "MoreGames", "Facebook", "Twitter", "BuyMovie", "Beep_Alex", "Beep_Thanks", "Beep_Sam", "Beep_Sony", "Back" })
			Button(menu.gameObject, "button_" + name, name.ToUpper().Replace("_", " "));
		return Engine.Prefab(menu.gameObject);
	}
}

/*
 * Drives the level-2 stats manager from preset prefs and checks what it shows and saves. The first
 * test starts with 3000kB and a mod owned. It buys a tactic, unequips it and pages through TACTICS
 * and MODS. It then restarts with every tactic slot full and too little RAM, checks both refusals,
 * and checks that Next starts the level. The second test checks that each tactic's modifier text
 * leads with its power.
 */
using UnityEngine;
using Xunit;

public class StatsTests
{
	[Fact]
	public void StatsManagerSellsUpgradesAndEquipsTacticsWithinTheRamAndSlots()
	{
		Play play = Play.AtStatsManager("ram", "3000", "modLevels2", "1");
		string shown = play.Do("show", "tap slot", "wait 2", "show");
		Assert.Contains("text textScript_windowName: TACTICS", shown);
		Assert.Contains("text textScript_itemName: Peace:", shown);
		Assert.Contains("text textScript_description: ^4Deal damage to all enemy tiles on\\nthe board", shown);
		Assert.Contains("text textScript_currentLevel: ^3Item Locked!", shown);
		Assert.Contains("text label: ^1STEAL FOR 1000kB", shown);

		shown = play.Do("tap button_Upgrade", "wait 2", "show");
		Assert.Contains("text label: ^2CONFIRM PURCHASE 1000kB", shown);
		Assert.Contains("text label: CANCEL", shown);

		shown = play.Do("tap button_ConfirmUpgrade", "wait 2", "show");
		// The purchase stores level 2 while the page shows "Current Level: 1", so the saved value
		// is one above the shown level. Buying also put tactic 1 into slot 0, and RAM went from
		// 3000 to 3000 − 1000 = 2000.
		Assert.Equal(2, play.Saved("P31Prefs", "skillLevels1"));
		Assert.Equal(1, play.Saved("P31Prefs", "activeSkills0"));
		Assert.Equal(2000, play.Saved("P31Prefs", "ram"));
		Assert.Contains("text textScript_ram: ^3RAM: ^02000kB", shown);
		Assert.Contains("text textScript_currentLevel: ^3Current Level: ^01\\n^025 ^4Dmg to enemy tiles", shown);
		Assert.Contains("text label: ^1UPGRADE FOR 350kB", shown);
		Assert.Contains("text label: UNEQUIP", shown);

		// While the tactic is equipped this button reads UNEQUIP; tapping it puts slot 0 back to 0
		// and turns the label to EQUIP.
		shown = play.Do("tap button_Equip", "wait 1", "show");
		Assert.Equal(0, play.Saved("P31Prefs", "activeSkills0"));
		Assert.Contains("text label: EQUIP", shown);

		shown = play.Do("tap button_Next", "wait 3", "show");
		Assert.Contains("text textScript_windowName: MODS", shown);
		Assert.Contains("text label: PLAY", shown);
		// Next reaches MODS and Prev comes back to TACTICS; a second Prev leaves the stats manager
		// for the level select.
		Assert.Contains("text textScript_windowName: TACTICS", play.Do("tap button_Prev", "wait 3", "show"));
		Assert.Contains("menu MenuSet_LevelSelect", play.Do("tap button_Prev", "wait 3", "show"));

		// Six tactics owned, five of them equipped, and the RAM at its floor of 100: nothing
		// changes; Next with no mods owned starts the level.
		play = Play.AtStatsManager("skillLevels1", "2", "skillLevels2", "2", "skillLevels3", "2", "skillLevels4", "2", "skillLevels5", "2", "skillLevels6", "2",
			"activeSkills0", "1", "activeSkills1", "2", "activeSkills2", "3", "activeSkills3", "4", "activeSkills4", "5");
		// Slot 6 holds the one owned tactic that is not in slots 0 to 4, so equipping it must be
		// refused.
		shown = play.Do("tap slot 6", "wait 1", "tap button_Equip", "wait 1", "show");
		Assert.Contains("Too many items equipped\\nUnequip an item first", shown);
		shown = play.Do("tap button_Upgrade", "wait 1", "show");
		Assert.Contains("You do not have enough RAM\\nto make this purchase", shown);
		Assert.DoesNotContain("CONFIRM", shown);
		// The refused upgrade leaves the saved level at 2 and the RAM at its floor.
		Assert.Equal(2, play.Saved("P31Prefs", "skillLevels6"));
		Assert.Equal(100, Play.Find<PlayerScript_DR>("Player").GetRam());

		play.Do("tap button_Next");
		Assert.Equal(2, Play.Find<HUDScript_DR>("HUD").GetCurrentLevelNum());
		Assert.False(Play.Find<MenuSetScript_Stats_Manager_DR>("MenuSet_Stats_Manager").allowButtonClicks);
	}

	[Fact]
	public void EachDamagingTacticDealsTheDamageItsLevelShows()
	{
		new Play();
		MiscFunctionsScript_DR misc = Play.Find<MiscFunctionsScript_DR>("MiscFunctions");
		// The first test's page shows "^025 ^4Dmg to enemy tiles" for tactic 1 at saved level 2,
		// the form this check expects: the ^0 mark, the power, then a space.
		for (int type = 1; type <= 8; type++)
		{
			for (int level = 2; level <= 9; level++)
				Assert.StartsWith("^0" + misc.GetSkillPower(type, level) + " ", misc.GetSkillModifierText(type, level));
		}
	}
}

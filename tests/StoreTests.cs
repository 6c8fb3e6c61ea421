/*
 * Checks the RAM store, the in-app popup and the About page against stubbed ad and billing
 * services. Purchases only succeed while the static billing flag accepts payments; otherwise
 * nothing is granted. A paid pack big enough turns ads off for the next start. The About page
 * opens its links, scales its globe and returns to the main menu.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	// The stats manager of level 2, with this much RAM and, if asked, a mod owned.
	static Play OpenStats(int ram, bool withMod)
	{
		// The ad service's call log is static, so it is cleared first; the counts below then cover
		// only this start.
		ChartboostAndroid.calls.Clear();
		return withMod ? Play.AtStatsManager("ram", ram.ToString(), "modLevels2", "1") : Play.AtStatsManager("ram", ram.ToString());
	}

	[Fact]
	public void UnpaidPurchasesGrantNothing()
	{
		Play play = OpenStats(3000, true);
		Assert.Equal(2, ChartboostAndroid.calls.Count);
		Assert.Equal("init", ChartboostAndroid.calls[0]);
		// A start with ads on makes exactly two calls: init, then one interstitial cache with a
		// single argument.
		Assert.Matches("^cacheInterstitial [^ ]+$", ChartboostAndroid.calls[1]);

		// The second visit of the mods page offers the RAM doubler; only the popup answers then.
		string shown = play.Do("tap button_Next", "wait 3", "tap button_Prev", "wait 3", "tap button_Next", "wait 3", "show");
		Assert.Contains("menu MenuSet_IAPPopup", shown);
		// GetMoreRam and the doubler are tapped while the popup is up, but only Exit takes effect.
		// The popup closes onto the stats manager and ram_doubler stays 0.
		shown = play.Do("tap button_GetMoreRam", "wait 1", "tap button_IAP_DOUBLER", "wait 1", "tap button_Exit", "wait 1", "show");
		Assert.DoesNotContain("MenuSet_IAPPopup", shown);
		Assert.Contains("menu MenuSet_Stats_Manager", shown);
		Assert.Equal(0, play.Saved("P31Prefs", "ram_doubler"));

		shown = play.Do("tap button_GetMoreRam", "wait 3", "show");
		Assert.Contains("menu MenuSet_RamStore", shown);
		Assert.Contains("text text_ram: ^3RAM:^03000kB", shown);
		Assert.Contains("text label: 2,000 Kb\\n$0.99", shown);
		Assert.Contains("text label: 160,000 Kb\\n$39.99", shown);
		Assert.DoesNotContain("FREE RAM", shown);

		// With payments not accepted, the first pack reports no purchase and RAM stays at 3000.
		shown = play.Do("tap button_IAP_1", "wait 1", "show");
		Assert.DoesNotContain("Purchase", shown);
		Assert.Contains("text text_ram: ^3RAM:^03000kB", shown);
		Assert.Equal(3000, Play.Find<PlayerScript_DR>("Player").GetRam());
		Assert.Contains("menu MenuSet_Stats_Manager", play.Do("tap button_Back", "wait 3", "show"));
	}

	[Fact]
	public void PaidPurchasesAddRamAndTheLargerOnesRemoveAds()
	{
		Play play = OpenStats(3000, false);
		string shown, more;
		// The flag is static, so the finally block resets it even when a step inside throws, and
		// no other test sees accepted payments.
		GoogleIAB.paymentsAccepted = true;
		try
		{
			shown = play.Do("tap button_GetMoreRam", "wait 3", "tap button_IAP_1", "wait 1", "show");
			Assert.Equal(0, play.Saved("P31Prefs", "no_ads"));
			more = play.Do("tap button_IAP_2", "wait 1", "show");
		}
		finally
		{
			GoogleIAB.paymentsAccepted = false;
		}
		// Worked: 3000 + 2000 = 5000 after the first pack, then 5000 + 5000 = 10000 after the
		// second. Only the second pack sets no_ads to 1.
		Assert.Contains("Purchase\\nSuccessful\\n2000kB", shown);
		Assert.Contains("text text_ram: ^3RAM:^05000kB", shown);
		Assert.Contains("Purchase\\nSuccessful\\n5000kB", more);
		Assert.Equal(10000, play.Saved("P31Prefs", "ram"));
		Assert.Equal(1, play.Saved("P31Prefs", "no_ads"));

		// Without ads the next start calls no ad service.
		ChartboostAndroid.calls.Clear();
		// A new Play built from the saved data stands for the next start.
		new Play(play.data).Do("wait 1");
		Assert.Empty(ChartboostAndroid.calls);
	}

	[Fact]
	public void AboutOpensLinksBeepsOverTheGlobeAndGoesBack()
	{
		Play play = new Play();
		string shown = play.Do("wait 3", "tap button_GoToMain", "wait 2", "tap button_About", "wait 3", "show",
			"tap button_MoreGames", "tap button_Facebook", "tap button_Twitter", "tap button_BuyMovie");
		Assert.Contains("menu MenuSet_About", shown);
		Assert.Contains("opened http://www.studio.example/mobile/", shown);
		Assert.Contains("opened http://www.facebook.com/ExampleStudio", shown);
		Assert.Contains("opened http://twitter.com/#!/ExampleStudio", shown);
		Assert.Contains("opened http://www.amazon.com/", shown);
		// The globe's x scale must be 1 to two decimal places.
		Assert.Equal(1f, Play.Find<GlobeScript_DR>("Globe").globeObj.transform.localScale.x, 2);

		play.Do("tap button_Beep_Alex");
		// Beeping creates the trail object.
		Assert.NotNull(GameObject.Find("trailObj_g"));
		shown = play.Do("wait 1", "tap button_Back", "wait 2", "show");
		Assert.Contains("menu MenuSet_MainMenu", shown);
		Assert.DoesNotContain("MenuSet_About", shown);
	}
}

/*
 * RAM store page. Start hides the remove-ads group when ads are off, hides restore-purchases, and
 * shows the free RAM button only while that offer is enabled and not yet claimed. Once the show
 * animation ends, it fills and types out the RAM, RAM-doubler, level-E price and remove-ads texts.
 */
using UnityEngine;

public class MenuSetScript_RamStore_DR : MenuSetScript_DR {
	public Clickable button_xperiaRam;
	
	public Clickable button_ramLevelE;
	public Clickable button_restorePurchases;
	
	public TextScript_DR text_ram;
	public TextScript_DR text_ram_level_e;
	public TextScript_DR text_remove_ads_text;
	public TextScript_DR text_ram_doubler;
	
	public GameObject removeAdsParent;
	
	/* ----------------------------------------------------------
	 * 
	 * METHODS
	 * 
	 * ------------------------------------------------------- */
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		if(text_ram != null) {
			text_ram.ClearVisibleText(false);
		}
		
		if(!BaseObjectScript.theHudScript.ShowAds() && removeAdsParent) {
			removeAdsParent.SetActive(false);
		}
		
		if(button_restorePurchases) {
			button_restorePurchases.gameObject.SetActive(false);
		}
		
		// The offer counts as claimed when the saved "free_xperia_ram" value is 1.
		if(BaseObjectScript.theHudScript.FreeXperiaRamEnabled() && P31Prefs.getInt("free_xperia_ram") != 1) {
			button_xperiaRam.gameObject.SetActive(true);
			button_xperiaRam.textScript.StartCoroutine("RevealText_TypingStyle");
			
		} else if(button_xperiaRam) {
			button_xperiaRam.gameObject.SetActive(false);
		}
	} //end Start
	
	
	public override void ShowAnimFinished () {
		base.ShowAnimFinished();
		
		SetRamText();
		SetRamDoublerText();
		
		// The price text is set only while the level-E button is active in the hierarchy, and the
		// free build gets a different price string.
		if(text_ram_level_e != null && button_ramLevelE.gameObject.activeInHierarchy) {
			text_ram_level_e.ClearVisibleText(false);
			
			if(BaseObjectScript.theHudScript.IsFreeBuild()) {
				text_ram_level_e.SetFullText("160,000 Kb\n$39.99");
			} else {
				text_ram_level_e.SetFullText("99,000 Kb\n$24.99");
			}
		}
		
		if(BaseObjectScript.theHudScript.IsFreeBuild() && text_remove_ads_text != null && BaseObjectScript.theHudScript.ShowAds()) {
			
			text_remove_ads_text.StartCoroutine("RevealText_TypingStyle");
		}
	} //end ShowAnimFinished
	
	
	public void SetRamText() {
		
		if(text_ram != null) {
			string fullText = "^3RAM:^0" + BaseObjectScript.thePlayerScript.GetRam() + "kB";
			text_ram.SetFullText(fullText);
			text_ram.StartCoroutine("RevealText_TypingStyle");
		}
	} //end SetRamText
	
	
	public void SetRamDoublerText() {
		// The owned text replaces the label only when "ram_doubler" is saved as 1. The reveal
		// below runs either way, typing out whatever text the script already holds.
		if(text_ram_doubler != null && P31Prefs.getInt("ram_doubler") == 1) {
			text_ram_doubler.SetFullText("RAM Doubler\nOwned!");
		}
		
		if(text_ram_doubler) {
			text_ram_doubler.StartCoroutine("RevealText_TypingStyle");
		}
	} //end SetRamDoublerText
} //end of class

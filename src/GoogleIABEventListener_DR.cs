using UnityEngine;

/// <summary>
/// Lives in the additive scene "Dragon_Scene_GooglePlay_IAP" that HUDScript_DR.LoadIAP loads, and
/// hands the billing plug-in's events on to the HUD.
/// </summary>
public class GoogleIABEventListener_DR : BaseObjectScript
{
	protected override void Start()
	{
		base.Start();

		GoogleIAB.billingSupportedEvent += BillingSupported;
		GoogleIAB.queryInventorySucceededEvent += InventoryQueried;
		GoogleIAB.purchaseSucceededEvent += PurchaseSucceeded;
	}

	void OnDestroy()
	{
		GoogleIAB.billingSupportedEvent -= BillingSupported;
		GoogleIAB.queryInventorySucceededEvent -= InventoryQueried;
		GoogleIAB.purchaseSucceededEvent -= PurchaseSucceeded;
	}

	void BillingSupported()
	{
		theHudScript.SetAndroidBillingSupported(true);
		theHudScript.QueryIABProducts();
	}

	void PurchaseSucceeded(string sku)
	{
		theHudScript.RamPurchaseSuccessful(sku);
	}

	// Products bought but not yet consumed are restored.
	void InventoryQueried(string[] ownedSkus)
	{
		foreach (string sku in ownedSkus)
		{
			theHudScript.RestorePurchase(sku);
		}
	}
}

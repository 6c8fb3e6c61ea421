// Stand-in for prime31's GoogleIAB billing plug-in. A billing service is not rebuilt here: the
// service is reachable, but it answers unpaid (every purchase fails) unless a test's own call sets
// paymentsAccepted. Results come back as events, as the plug-in reports them.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>Only a test sets this: purchases then succeed.</summary>
	public static bool paymentsAccepted;

	static readonly HashSet<string> owned = new HashSet<string>();

	public static event Action billingSupportedEvent;
	public static event Action<string[]> queryInventorySucceededEvent;
	public static event Action<string> purchaseSucceededEvent;

	public static void init(string publicKey)
	{
		billingSupportedEvent?.Invoke();
	}

	// Reports the products of these that are bought and not yet consumed.
	public static void queryInventory(string[] skus)
	{
		queryInventorySucceededEvent?.Invoke(Array.FindAll(skus, owned.Contains));
	}

	public static void purchaseProduct(string sku)
	{
		if (!paymentsAccepted || owned.Contains(sku))
			return;
		owned.Add(sku);
		purchaseSucceededEvent?.Invoke(sku);
	}

	public static void consumeProduct(string sku) { owned.Remove(sku); }

	public static void unbindService() { }
}

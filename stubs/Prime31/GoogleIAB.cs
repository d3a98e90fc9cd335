// Stand-in for the Prime31 Google Play billing plug-in: billing is supported, the inventory holds no purchase,
// and every purchase fails unpaid unless a test sets testPurchasesSucceed.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>Test-facing: when true, purchases and consumes succeed. Nothing but tests sets it.</summary>
	public static bool testPurchasesSucceed;

	const string UnpaidError = "unpaid";
	const int UnpaidResponse = 6;

	static readonly HashSet<string> owned = new HashSet<string>();

	public static void init(string publicKey)
	{
		Console.Error.WriteLine("GoogleIAB: init, billing supported");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		// No purchase is held; each asked-for sku is listed so the store can offer it.
		var skuInfos = new List<GoogleSkuInfo>();
		foreach (var sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo { productId = sku, price = "unpaid" });
		}
		Console.Error.WriteLine("GoogleIAB: inventory queried, " + skuInfos.Count + " skus, no purchases");
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), skuInfos);
	}

	public static void purchaseProduct(string sku)
	{
		if (testPurchasesSucceed)
		{
			owned.Add(sku);
			Console.Error.WriteLine("GoogleIAB: purchase succeeded (test) " + sku);
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		}
		else
		{
			Console.Error.WriteLine("GoogleIAB: purchase failed (" + UnpaidError + ") " + sku);
			GoogleIABManager.RaisePurchaseFailed(UnpaidError, UnpaidResponse);
		}
	}

	public static void consumeProduct(string sku)
	{
		if (testPurchasesSucceed && owned.Remove(sku))
		{
			Console.Error.WriteLine("GoogleIAB: consume succeeded (test) " + sku);
			GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		}
		else
		{
			Console.Error.WriteLine("GoogleIAB: consume failed (" + UnpaidError + ") " + sku);
			GoogleIABManager.RaiseConsumePurchaseFailed(UnpaidError + ": " + sku);
		}
	}
}

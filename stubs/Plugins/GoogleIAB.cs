// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB and the events of
// GoogleIABManager): a purchase always answers purchaseFailedEvent (unpaid). Nothing here makes a
// payment pass.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>The products asked for, oldest first.</summary>
	public static readonly List<string> Purchases = new List<string>();

	public static void purchaseProduct(string iSku)
	{
		Purchases.Add(iSku);
		GoogleIABManager.PurchaseFailed(iSku + ": not paid");
	}
}

public static class GoogleIABManager
{
	public static event Action<string> purchaseFailedEvent;

	internal static void PurchaseFailed(string iError)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(iError);
	}
}

/// <summary>
/// The in-app billing: Play168's in the Play168 build, else Google Play's. A failed purchase
/// shows its box and gives nothing.
/// </summary>
public static class TStoreKitManager
{
	public const string cDollar = "TWD";
	public static bool sIsInit;

	public static void Init()
	{
		sIsInit = true;
		GoogleIABManager.purchaseFailedEvent += PayFailed;
	}

	/// <summary>
	/// Asks the billing for the pack of the page iPage; the order id is the player's id and the
	/// time.
	/// </summary>
	public static void Buy(TStorePackData iPack, string iPage)
	{
		if (DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_TWPlay168)
			MPlay168Connector.Pay(iPack.Dia + TUITextManager.Self.GetUIText(200208), iPage, iPack.Code, iPack.Price, cDollar, GManData.mPlayer.ManID + "-" + System.DateTime.Now.Ticks);
		else
			GoogleIAB.purchaseProduct(iPack.Code);
	}

	static void PayFailed(string iError)
	{
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200605), TUITextManager.Self.GetUIText(100009), null);
	}
}

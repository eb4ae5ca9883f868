/// <summary>
/// The in-app billing's start. The billing here answers unpaid; nothing can be bought with money.
/// </summary>
public static class TStoreKitManager
{
	public static bool sIsInit;

	public static void Init()
	{
		sIsInit = true;
	}
}

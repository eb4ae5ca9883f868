/// <summary>
/// The war prize received.
/// </summary>
public class TWarPrizeEndManager : TPanelManager<TWarPrizeEndManager, MWarPrizeEndUI>
{
	protected override string BundleName
	{
		get { return CBundle.WarPrizeEnd; }
	}

	protected override string PrefabName
	{
		get { return "WarPrizeEnd"; }
	}
}

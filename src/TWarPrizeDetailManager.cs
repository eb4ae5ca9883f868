/// <summary>
/// The details of one war prize.
/// </summary>
public class TWarPrizeDetailManager : TPanelManager<TWarPrizeDetailManager, MWarPrizeDetailUI>
{
	protected override string BundleName
	{
		get { return CBundle.WarPrizeDetail; }
	}

	protected override string PrefabName
	{
		get { return "WarPrizeDetail"; }
	}
}

/// <summary>
/// The war prize screen.
/// </summary>
public class TWarPrizeManager : TPanelManager<TWarPrizeManager, MWarPrizeUI>
{
	protected override string BundleName
	{
		get { return CBundle.WarPrize; }
	}

	protected override string PrefabName
	{
		get { return "WarPrize"; }
	}
}

/// <summary>
/// The dragon card payment page.
/// </summary>
public class TDragonCardManager : TPanelManager<TDragonCardManager, MDragonCardUI>
{
	protected override string BundleName
	{
		get { return CBundle.DragonCard; }
	}

	protected override string PrefabName
	{
		get { return "DragonCard"; }
	}
}

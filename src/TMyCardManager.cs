/// <summary>
/// The MyCard payment page.
/// </summary>
public class TMyCardManager : TPanelManager<TMyCardManager, MMyCardUI>
{
	protected override string BundleName
	{
		get { return CBundle.MyCard; }
	}

	protected override string PrefabName
	{
		get { return "MyCard"; }
	}
}

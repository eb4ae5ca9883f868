/// <summary>
/// The 98X card payment page.
/// </summary>
public class TNineEightXCardManager : TPanelManager<TNineEightXCardManager, MNineEightXCardUI>
{
	protected override string BundleName
	{
		get { return CBundle.NineEightXCard; }
	}

	protected override string PrefabName
	{
		get { return "NineEightXCard"; }
	}
}

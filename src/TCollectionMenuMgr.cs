/// <summary>
/// The lobby's Other screen.
/// </summary>
public class TCollectionMenuMgr : TPanelManager<TCollectionMenuMgr, MCollectionMenuUI>
{
	protected override string BundleName
	{
		get { return CBundle.CollectionMenu; }
	}

	protected override string PrefabName
	{
		get { return "CollectionMenu"; }
	}
}

/// <summary>
/// The diamond store.
/// </summary>
public class TJewelStoreManager : TPanelManager<TJewelStoreManager, MJewelStoreUI>
{
	/// <summary>
	/// The bundle and prefab names the TPanelManager base is given for the diamond store.
	/// </summary>
	protected override string BundleName
	{
		get { return CBundle.JewelStore; }
	}

	protected override string PrefabName
	{
		get { return "JewelStore"; }
	}
}

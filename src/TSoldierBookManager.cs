/// <summary>
/// The soldier book.
/// </summary>
public class TSoldierBookManager : TPanelManager<TSoldierBookManager, MSoldierBookUI>
{
	protected override string BundleName
	{
		// Init loads this bundle and Free releases it by the same name.
		get { return CBundle.SoldierBook; }
	}

	protected override string PrefabName
	{
		get { return "SoldierBook"; }
	}
}

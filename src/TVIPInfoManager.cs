/// <summary>
/// Singleton owner of the VIP page that the store leads to.
/// </summary>
public class TVIPInfoManager : TPanelManager<TVIPInfoManager, MVipInfoUI>
{
	protected override string BundleName
	{
		get { return CBundle.VipInfo; }
	}

	protected override string PrefabName
	{
		get { return "VipInfo"; }
	}
}

/// <summary>
/// The PVP screen.
/// </summary>
public class TPVPManager : TPanelManager<TPVPManager, MPVPUI>
{
	protected override string BundleName
	{
		get { return CBundle.PVP; }
	}

	protected override string PrefabName
	{
		get { return "PVP"; }
	}
}

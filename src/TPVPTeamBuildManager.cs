/// <summary>
/// The PVP team editor that the siege wars start from.
/// </summary>
public class TPVPTeamBuildManager : TPanelManager<TPVPTeamBuildManager, MPVPTeamBuildUI>
{
	protected override string BundleName
	{
		get { return CBundle.PVPTeamBuild; }
	}

	protected override string PrefabName
	{
		get { return "PVPTeamBuild"; }
	}
}

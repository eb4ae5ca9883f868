/// <summary>
/// The PVP rank award list, loaded with the PVP screen.
/// </summary>
public class TPVPRankAwardManager : TPanelManager<TPVPRankAwardManager, MPVPRankAwardUI>
{
	protected override string BundleName
	{
		get { return CBundle.PVPRankAward; }
	}

	protected override string PrefabName
	{
		get { return "PVPRankAward"; }
	}
}

/// <summary>
/// The reward screen after a war is cleared.
/// </summary>
public class TClearRewardManager : TPanelManager<TClearRewardManager, MClearRewardUI>
{
	protected override string BundleName
	{
		get { return CBundle.ClearReward; }
	}

	protected override string PrefabName
	{
		get { return "ClearReward"; }
	}
}

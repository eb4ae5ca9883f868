using System.Collections;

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

	/// <summary>
	/// Builds the reward screen and returns once its helper card, or its OK without a helper, is
	/// answered.
	/// </summary>
	public new static IEnumerator Init()
	{
		yield return MGameSys.DoStartCoroutine(TPanelManager<TClearRewardManager, MClearRewardUI>.Init());
		yield return MGameSys.DoStartCoroutine(Self.mUI.ShowAddFriend());
	}
}

using UnityEngine;

/// <summary>
/// The reward screen after a war is cleared; mIsAddFriend is set once the helper card has been answered.
/// </summary>
public class MClearRewardUI : MBaseUI
{
	public bool mIsAddFriend;
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The reward screen after a war is cleared; mIsAddFriend is set once the helper card has been answered.
/// </summary>
public class MClearRewardUI : MBaseUI
{
	public bool mIsAddFriend;

	/// <summary>
	/// When the battle's helper is not yet a friend, shows the helper card and waits until one of
	/// its buttons sets mIsAddFriend, then frees it.
	/// </summary>
	public IEnumerator ShowAddFriend()
	{
		uint aManID = GManData.mHelpFriendSoldier.Friend.ManID;
		if (aManID == 0 || GManData.FindFriendIdx(aManID) != 0)
			yield break;
		MAddFriendUI.sMonsterData = GManData.mHelpFriendSoldier;
		yield return MGameSys.DoStartCoroutine(TAddFriendManager.Init());
		TAddFriendManager.Self.mUI.SetContent();
		TAddFriendManager.Self.mUI.Show();
		while (!mIsAddFriend)
			yield return true;
		yield return MGameSys.DoStartCoroutine(TAddFriendManager.Free());
	}
}

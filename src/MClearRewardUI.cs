using System.Collections;
using UnityEngine;

/// <summary>
/// The reward screen after a quick raid; mIsAddFriend is set once the helper card, or without a
/// helper the screen's OK, has been answered.
/// </summary>
public class MClearRewardUI : MBaseUI
{
	public bool mIsAddFriend;

	/// <summary>
	/// Shows what the raid gave and, when a helper fought, the helper card; waits until one of
	/// their buttons sets mIsAddFriend, then frees the card.
	/// </summary>
	public IEnumerator ShowAddFriend()
	{
		TPMissonResult aBonus = GMsgWar.mSiegeBonusData;
		this.GetComponent<UILabel>("Frame/Word_Silver").text = TUITextManager.Self.GetUIText(200546) + " " + aBonus.SMN;
		this.GetComponent<UILabel>("Frame/Word_Reputation").text = TUITextManager.Self.GetUIText(200544) + " " + aBonus.Reputation;
		this.GetComponent<UILabel>("Frame/Word_Diamond").text = TUITextManager.Self.GetUIText(201020) + " " + aBonus.Diamond;
		this.SetBtn("Frame/OkBtn", "OkBtnEvent", 200014);
		Show();
		MAddFriendUI.sMonsterData = GManData.mHelpFriendSoldier;
		if (MAddFriendUI.sMonsterData.Friend.ManID != 0)
		{
			yield return MGameSys.DoStartCoroutine(TAddFriendManager.Init());
			TAddFriendManager.Self.mUI.SetContent();
			TAddFriendManager.Self.mUI.Show();
		}
		while (!mIsAddFriend)
			yield return true;
		yield return MGameSys.DoStartCoroutine(TAddFriendManager.Free());
	}

	void OkBtnEvent()
	{
		mIsAddFriend = true;
	}
}

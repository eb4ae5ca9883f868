using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of friends that can help in a war, and the choice of none; the chosen one becomes
/// GManData.mHelpFriendSoldier and the confirmation follows.
/// </summary>
public class MFriendHelpUI : MBaseUI
{
	GameObject mEntryObj;
	readonly List<GameObject> mEntryList = new List<GameObject>();

	/// <summary>
	/// Shows the helpers in the war list's place, with the back button to the war list.
	/// </summary>
	public void ToFriendHelp()
	{
		if (mEntryObj == null)
		{
			mEntryObj = this.FindChild("Frame/Friend").gameObject;
			mEntryObj.SetActive(false);
		}
		foreach (GameObject aObj in mEntryList)
			Destroy(aObj);
		mEntryList.Clear();
		AddEntry(-1, TUITextManager.Self.GetUIText(200902));
		TFriendData[] aFriendAy = GManData.mPlayer.mFriendData ?? new TFriendData[0];
		for (int i = 0; i < aFriendAy.Length; i++)
			AddEntry(i, aFriendAy[i].Name + " " + TUITextManager.Self.GetUIText(10007) + aFriendAy[i].LV);
		if (TSecondWarManager.Self.mUI.gameObject.activeSelf)
			TSecondWarManager.Self.mUI.UnShow();
		TMainUIManger.Self.mUI.mNowUI = this;
		gameObject.SetActive(true);
		Show();
		TMainUIManger.Self.BackBtn("FriendHelpToSecondWar", gameObject, TUITextManager.Self.GetUIText(200025));
	}

	void AddEntry(int iIdx, string iText)
	{
		MItem aItem = GBuild.BuildEntry(mEntryObj, "Friend_" + (iIdx + 1), mEntryList.Count, iText, gameObject, "FriendEvent");
		mEntryList.Add(aItem.gameObject);
		aItem.mIdx = iIdx;
	}

	/// <summary>
	/// A helper was chosen (index -1 for none): the confirmation takes the list's place.
	/// </summary>
	void FriendEvent(GameObject iObj)
	{
		int aIdx = iObj.GetComponent<MItem>().mIdx;
		GManData.SetHelper(aIdx);
		UnShow();
		TWarConfirmManager.Self.mUI.ToWarConfirm();
	}

	public void FriendHelpToSecondWar()
	{
		UnShow();
		MGameSys.DoStartCoroutine(TSecondWarManager.Self.mUI.SetWarList());
	}
}

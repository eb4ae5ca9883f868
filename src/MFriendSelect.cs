using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The helper choice before a siege war: the friends and their PVP teams, and which one is chosen (-1 for none).
/// </summary>
public class MFriendSelect : MBaseUI
{
	public static int sFriendSelectedIdx = -1;
	public static TFriendPVPTeamInfoData[] sPVPShowData = new TFriendPVPTeamInfoData[0];

	GameObject mEntryObj;
	readonly List<GameObject> mEntryList = new List<GameObject>();

	/// <summary>
	/// Shows the choice with the back button to the lobby; no helper is chosen yet. The friends
	/// are listed after the entry for none.
	/// </summary>
	public void LobbyToFriendSelect()
	{
		sFriendSelectedIdx = -1;
		if (mEntryObj == null)
		{
			mEntryObj = this.FindChild("Frame/Friend").gameObject;
			mEntryObj.SetActive(false);
		}
		foreach (GameObject aObj in mEntryList)
			Destroy(aObj);
		mEntryList.Clear();
		TFriendData[] aFriendAy = GManData.mPlayer.mFriendData ?? new TFriendData[0];
		sPVPShowData = new TFriendPVPTeamInfoData[aFriendAy.Length];
		AddEntry(-1, TUITextManager.Self.GetUIText(200902));
		for (int i = 0; i < aFriendAy.Length; i++)
		{
			sPVPShowData[i].Friend = aFriendAy[i];
			AddEntry(i, aFriendAy[i].Name + " " + TUITextManager.Self.GetUIText(10007) + aFriendAy[i].LV);
		}
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	void AddEntry(int iIdx, string iText)
	{
		MItem aItem = GBuild.BuildEntry(mEntryObj, "Friend_" + (iIdx + 1), mEntryList.Count, iText, gameObject, "FriendEvent");
		mEntryList.Add(aItem.gameObject);
		aItem.mIdx = iIdx;
	}

	/// <summary>
	/// A helper was chosen: the PVP team editor, which starts the siege war, takes the list's place.
	/// </summary>
	void FriendEvent(GameObject iObj)
	{
		sFriendSelectedIdx = iObj.GetComponent<MItem>().mIdx;
		GManData.SetHelper(sFriendSelectedIdx);
		UnShow();
		TPVPTeamBuildManager.Self.mUI.ToPVPTeamBuild();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PVP screen: the player's PVP standing and the fights on offer.
/// </summary>
public class MPVPUI : MBaseUI
{
	GameObject mEntryObj;
	readonly List<GameObject> mEntryList = new List<GameObject>();

	/// <summary>
	/// Shows the PVP screen with the back button to the lobby.
	/// </summary>
	public void ToPVP()
	{
		// Opened by its own button, not through the lobby's OpenUI, so it brings out the green
		// bar and puts the right-hand buttons away itself.
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RightTopThreeBtn(false);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	/// <summary>
	/// Lists the opponents the server offers with their levels; a tap on one fights them.
	/// </summary>
	public void SetEnemyList(TFriendData[] iEnemyAy)
	{
		mEntryObj = mEntryObj ?? this.FindChild("Frame/Enemy").gameObject;
		mEntryObj.SetActive(false);
		mEntryList.ForEach(Destroy);
		mEntryList.Clear();
		foreach (TFriendData aEnemy in iEnemyAy)
		{
			MItem aItem = GBuild.BuildEntry(mEntryObj, "Enemy_" + aEnemy.ManID, mEntryList.Count, aEnemy.Name + " " + TUITextManager.Self.GetUIText(10007) + aEnemy.LV, gameObject, "EnemyEvent");
			aItem.mID = (int)aEnemy.ManID;
			mEntryList.Add(aItem.gameObject);
		}
	}

	void EnemyEvent(GameObject iObj)
	{
		GManData.mPVPKind = (byte)EPVPKind.SList;
		GMsgWar.Send_IntoSiegePVP(iObj.GetComponent<MItem>().mID);
	}

	public void UnShowPVPUI()
	{
		UnShow();
	}
}

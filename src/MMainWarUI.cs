using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The war screen: the normal wars, or the special ones (the special normal wars and the YY
/// wars), one entry for each main war; an entry opens the main war's second wars.
/// </summary>
public class MMainWarUI : MBaseUI
{
	public eWarState mNowState;

	GameObject mEntryObj;
	readonly List<GameObject> mEntryList = new List<GameObject>();

	/// <summary>
	/// Builds the entries of mNowState again; the lobby calls it each time the screen opens.
	/// </summary>
	public override void Init()
	{
		if (mEntryObj == null)
		{
			mEntryObj = this.FindChild("Frame/War").gameObject;
			mEntryObj.SetActive(false);
			this.SetBtn("Frame/NormalBtn", "NormalEvent", 200900);
			this.SetBtn("Frame/SpecilBtn", "SpecilEvent", 200901);
		}
		foreach (GameObject aObj in mEntryList)
			Destroy(aObj);
		mEntryList.Clear();
		if (mNowState == eWarState.Normal)
		{
			AddWarTable(false);
		}
		else
		{
			AddWarTable(true);
			// The YY wars are already grouped by their main war.
			foreach (TFileYYWar.TMainWar aMain in TFileYYWar.Self.mWarIDAy[0].War)
				AddEntry(aMain.SecondWarAy, TFileYYWar.Self.mWar.FindData(aMain.SecondWarAy[0]).NameID, 3);
		}
	}

	/// <summary>
	/// The war table's normal wars (IDs under 20000, kind 1) or special ones (kind 2), grouped by
	/// hundreds into main wars: 101 to 105 are one main war, named after its first war.
	/// </summary>
	void AddWarTable(bool iSpecil)
	{
		SortedDictionary<int, List<int>> aMainDic = new SortedDictionary<int, List<int>>();
		for (int i = 0; i < TFileWar.Self.mWar.Count; i++)
		{
			int aID = TFileWar.Self.mWar.Items(i).ID;
			if ((aID > 20000) != iSpecil)
				continue;
			if (!aMainDic.ContainsKey(aID / 100))
				aMainDic[aID / 100] = new List<int>();
			aMainDic[aID / 100].Add(aID);
		}
		foreach (List<int> aWarList in aMainDic.Values)
			AddEntry(aWarList.ToArray(), TFileWar.Self.mWar.FindData(aWarList[0]).NameID, iSpecil ? 2 : 1);
	}

	void AddEntry(int[] iWarIDAy, int iNameID, int iKind)
	{
		MItem aItem = GBuild.BuildEntry(mEntryObj, "War_" + iWarIDAy[0], mEntryList.Count, TUITextManager.Self.GetUIText(iNameID), gameObject, "MainWarEvent");
		mEntryList.Add(aItem.gameObject);
		aItem.mObject = iWarIDAy;
		aItem.mKind = (byte)iKind;
		aItem.mID = iNameID;
	}

	/// <summary>
	/// Shows the war screen with the back button to the lobby.
	/// </summary>
	public void ToMainWar()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	void NormalEvent()
	{
		mNowState = eWarState.Normal;
		Init();
	}

	void SpecilEvent()
	{
		mNowState = eWarState.Specil;
		Init();
	}

	/// <summary>
	/// A main war was chosen: its second wars take the screen's place.
	/// </summary>
	void MainWarEvent(GameObject iObj)
	{
		MItem aItem = iObj.GetComponent<MItem>();
		UnShow();
		TSecondWarManager.Self.Show((int[])aItem.mObject, TUITextManager.Self.GetUIText(aItem.mID), aItem.mKind);
	}
}

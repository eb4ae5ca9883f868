using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of a main war's second wars, each with its name and energy; mKind is the wars' kind
/// (1 normal, 2 special, 3 YY). Choosing one leads to the helper choice.
/// </summary>
public class MSecondWarUI : MBaseUI
{
	public int[] mWarIDAy = new int[0];
	public int mKind;
	public string mTitle = string.Empty;

	GameObject mEntryObj;
	readonly List<GameObject> mEntryList = new List<GameObject>();

	public IEnumerator SetWarList()
	{
		if (mEntryObj == null)
		{
			mEntryObj = this.FindChild("Frame/War").gameObject;
			mEntryObj.SetActive(false);
		}
		foreach (GameObject aObj in mEntryList)
			Destroy(aObj);
		mEntryList.Clear();
		foreach (int aWarID in mWarIDAy)
		{
			bool aYY = mKind == 3;
			MItem aItem = GBuild.BuildEntry(mEntryObj, "War_" + aWarID, mEntryList.Count, TUITextManager.Self.GetUIText(aYY ? TFileYYWar.Self.mWar.FindData(aWarID).NameID : TFileWar.Self.mWar.FindData(aWarID).NameID), gameObject, "WarEvent");
			mEntryList.Add(aItem.gameObject);
			aItem.mID = aWarID;
			TextMesh aWord = aItem.GetComponent<TextMesh>("Word_ENG");
			TDynamicTextManager.Self.AddFont(aWord);
			aWord.text = string.Format(TUITextManager.Self.GetUIText(200903), aYY ? TFileYYWar.Self.mWar.FindData(aWarID).ENG : TFileWar.Self.mWar.FindData(aWarID).ENG);
		}
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, mTitle);
		yield return true;
	}

	/// <summary>
	/// A war was chosen: it becomes the war being fought, and the helper choice follows.
	/// </summary>
	void WarEvent(GameObject iObj)
	{
		TFileWar.sNowWarID = iObj.GetComponent<MItem>().mID;
		TFileWar.sNowWarKind = mKind;
		TFriendHelpManager.Self.mUI.ToFriendHelp();
	}
}

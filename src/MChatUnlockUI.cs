using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat's block list, a page of names at a time; pressing a name unblocks it.
/// </summary>
public class MChatUnlockUI : MonoBehaviour
{
	public const int cPageCount = 5;

	public int mNowPage;

	TextMesh[] mNameAy;

	public void Init()
	{
		mNameAy = new TextMesh[cPageCount];
		for (int i = 0; i < cPageCount; i++)
		{
			UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("Frame/Name_" + i);
			aBtn.target = gameObject;
			aBtn.functionName = "UnlockEvent";
			aBtn.AddComponent<MItem>().mIdx = i;
			mNameAy[i] = aBtn.GetComponent<TextMesh>("Word");
			TDynamicTextManager.Self.AddFont(mNameAy[i]);
		}
		UIButtonMessage aNext = this.AddComponent<UIButtonMessage>("Frame/NextBtn");
		aNext.target = gameObject;
		aNext.functionName = "NextPage";
		UIButtonMessage aClose = this.AddComponent<UIButtonMessage>("Frame/CloseBtn");
		aClose.target = gameObject;
		aClose.functionName = "CloseUnlockUI";
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Puts the names of page mNowPage on the buttons; a button with no name is hidden.
	/// </summary>
	public void SetLockName()
	{
		List<TLockData> aList = MChatUI.mLockFriendList ?? new List<TLockData>();
		for (int i = 0; i < cPageCount; i++)
		{
			int aIdx = mNowPage * cPageCount + i;
			bool aHave = aIdx < aList.Count;
			mNameAy[i].transform.parent.gameObject.SetActive(aHave);
			mNameAy[i].text = aHave ? aList[aIdx].Name : string.Empty;
		}
	}

	public void ToUnlockUI()
	{
		gameObject.SetActive(true);
	}

	void UnlockEvent(GameObject iObj)
	{
		string aName = mNameAy[iObj.GetComponent<MItem>().mIdx].text;
		TChatMgr.Self.mChatUI.DelLockFriend(aName);
		if (mNowPage > 0 && mNowPage * cPageCount >= MChatUI.mLockFriendList.Count)
			mNowPage--;
		SetLockName();
		if (MChatUI.mLockFriendList.Count == 0)
			CloseUnlockUI();
	}

	/// <summary>
	/// The next page of names; after the last page comes the first.
	/// </summary>
	void NextPage()
	{
		mNowPage = (mNowPage + 1) * cPageCount < MChatUI.mLockFriendList.Count ? mNowPage + 1 : 0;
		SetLockName();
	}

	void CloseUnlockUI()
	{
		gameObject.SetActive(false);
	}
}

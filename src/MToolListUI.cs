using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of the player's equipment: one card each, in the order of the sort mode that the sort
/// filter chose (the highest first, the newest first among equals). In the breakdown mode a card
/// is chosen unless a soldier wears it, and the breakdown button asks for confirmation
/// (MToolDecomposeComfirmUI).
/// </summary>
public class MToolListUI : MBaseUI
{
	public enum eListMode
	{
		Normal = 0,
		Decompose,
	}

	/// <summary>The text of each sort mode, by the mode (the filter's button index).</summary>
	static readonly int[] cSortText = { 200466, 10034, 10033, 10035, 200467, 10175 };

	public eListMode mListMode;
	public int mSortMode;
	public List<uint> mChosenList = new List<uint>();
	public MSoldierFilterUI mFilterUI;
	UIGrid mGrid;
	GameObject mIconBase;
	UIButtonMessage mDecomposeBtn;
	UILabel mNumWord;
	readonly List<MSoldierIcon> mIconList = new List<MSoldierIcon>();

	public override void Init()
	{
		mGrid = this.GetComponent<UIGrid>("Frame/Grid");
		mGrid.maxPerLine = 5;
		mGrid.cellWidth = 110f;
		mGrid.cellHeight = 120f;
		mIconBase = this.GetComponent<BoxCollider>("Frame/ToolIcon").gameObject;
		mIconBase.SetActive(false);
		mDecomposeBtn = this.SetBtn("DecomposeBtn", "DecomposeBtnEvent", 201008);
		mNumWord = this.GetComponent<UILabel>("Word_Num");
		mFilterUI = this.AddComponent<MSoldierFilterUI>("SortFilter");
		mFilterUI.Init();
		mFilterUI.LocalPostion(new Vector3(0f, 0f, -100f));
		mFilterUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds the list when it is not yet built, then slides iFrom out and the list in.
	/// </summary>
	public static IEnumerator ToToolList(MBaseUI iFrom, eListMode iMode)
	{
		yield return MGameSys.DoStartCoroutine(TToolListManager.Init());
		iFrom.UnShow();
		TToolListManager.Self.mUI.ToToolList(iMode);
	}

	public void ToToolList(eListMode iMode)
	{
		mListMode = iMode;
		mChosenList.Clear();
		mFilterUI.gameObject.SetActive(false);
		mDecomposeBtn.gameObject.SetActive(iMode == eListMode.Decompose);
		mNumWord.gameObject.SetActive(iMode == eListMode.Decompose);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ListToMenu", gameObject, TUITextManager.Self.GetUIText(iMode == eListMode.Decompose ? 201003 : 200549));
		MMainUI aMain = TMainUIManger.Self.mUI;
		aMain.mRightBtn2.target = gameObject;
		aMain.mRightBtn2.functionName = "OpenSortFilter";
		aMain.mRightBtn2.gameObject.SetActive(true);
		Refresh();
	}

	void ListToMenu()
	{
		UnShow();
		if (mListMode == eListMode.Decompose)
			TSoldierMenuManager.Self.mSellMenuUI.ToSellMenu();
		else
			TSoldierMenuManager.Self.mUI.ToSoldierMenu();
	}

	void OpenSortFilter()
	{
		mFilterUI.ToolListToSortFilter();
	}

	public void ChangeSortMode(int iMode)
	{
		mSortMode = iMode;
		Refresh();
	}

	/// <summary>
	/// Lays the player's equipment out again in the sort mode's order.
	/// </summary>
	public void Refresh()
	{
		TSaveEItem[] aEItemAy = GManData.mPlayer.EItemAy ?? new TSaveEItem[0];
		List<uint> aList = new List<uint>();
		for (int i = 1; i <= aEItemAy.Length; i++)
			aList.Add((uint)i);
		aList.Sort((a, b) => Value(b) != Value(a) ? Value(b) - Value(a) : (int)b - (int)a);
		for (int i = 0; i < aList.Count; i++)
			SetIcon(MSoldierListUI.Icon(mIconList, i, mIconBase, mGrid, gameObject), aList[i]);
		for (int i = aList.Count; i < mIconList.Count; i++)
		{
			mIconList[i].name = "Icon";
			mIconList[i].gameObject.SetActive(false);
		}
		mGrid.Reposition();
		mNumWord.text = string.Format(TUITextManager.Self.GetUIText(201004), mChosenList.Count);
		TMainUIManger.Self.mUI.mRight2Title.text = TUITextManager.Self.GetUIText(cSortText[mSortMode]);
	}

	/// <summary>
	/// The equipment's value that the sort mode orders by: its level, or its kind for the star,
	/// exclusive, quality and filter modes (no equipment table is read here); 0 keeps the newest
	/// first.
	/// </summary>
	int Value(uint iSerial)
	{
		TSaveEItem aEItem = GManData.mPlayer.EItemAy[iSerial - 1];
		if (mSortMode == 5)
			return aEItem.Lv;
		return mSortMode == 0 ? 0 : aEItem.ID;
	}

	void SetIcon(MSoldierIcon iIcon, uint iSerial)
	{
		TSaveEItem aEItem = GManData.mPlayer.EItemAy[iSerial - 1];
		bool aWorn = IsWorn(GManData.mPlayer, (int)iSerial);
		iIcon.name = iSerial.ToString();
		iIcon.mSerial = iSerial;
		iIcon.gameObject.SetActive(true);
		iIcon.SwitchUsed(aWorn);
		iIcon.SwitchDarken(mListMode == eListMode.Decompose && aWorn);
		int aChosen = mChosenList.IndexOf(iSerial);
		if (!aWorn)
			iIcon.SwitchUseIcon(aChosen >= 0, (aChosen + 1).ToString(), false);
		iIcon.ShowLV(aEItem.Lv, 0);
		MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(iIcon.mSoldier, aEItem.ID, true, false, aEItem.Lv, 0));
	}

	/// <summary>
	/// In the breakdown mode, chooses the equipment or lets it go when it was chosen.
	/// </summary>
	void IconEvent(GameObject iObj)
	{
		uint aSerial = iObj.GetComponent<MSoldierIcon>().mSerial;
		if (mListMode != eListMode.Decompose || IsWorn(GManData.mPlayer, (int)aSerial))
			return;
		if (!mChosenList.Remove(aSerial))
			mChosenList.Add(aSerial);
		Refresh();
	}

	void DecomposeBtnEvent()
	{
		if (mChosenList.Count > 0)
			MGameSys.DoStartCoroutine(OpenComfirm());
	}

	IEnumerator OpenComfirm()
	{
		yield return MGameSys.DoStartCoroutine(TToolDecomposeComfirmManager.Init());
		TToolDecomposeComfirmManager.Self.mUI.Open(mChosenList.ToArray());
	}

	/// <summary>
	/// The breakdown is done: nothing stays chosen and the list shows the equipment left.
	/// </summary>
	public void DecomposeFinish()
	{
		mChosenList.Clear();
		Refresh();
	}

	/// <summary>
	/// Whether a soldier of iData wears the equipment at the serial (1-based place).
	/// </summary>
	public static bool IsWorn(TPlayerData iData, int iSerial)
	{
		return iData.ItemAy != null && System.Array.Exists(iData.ItemAy, s => s.EquipAy != null && System.Array.IndexOf(s.EquipAy, (ushort)iSerial) >= 0);
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of the player's soldiers: one MSoldierIcon each, in the order of the sort mode that
/// the sort filter chose (the highest first, the newest first among equals). In the normal mode a
/// card opens the soldier's details; in the sale mode a card is chosen on the sale bar
/// (MSoldierSellUI), unless the soldier is in a team; in the mix's mode the chosen are the sub
/// soldiers of the power mix (MSoldierPowerMixProUI), and back returns to it.
/// </summary>
public class MSoldierListUI : MBaseUI
{
	public enum eListMode
	{
		Normal = 0,
		PowerMixToSoldierList_ChooseSub,
		Sell,
	}

	/// <summary>The text of each sort mode, by the mode (the filter's button index).</summary>
	public static readonly int[] cSortText = { 10173, 10174, 10175, 10176, 10033, 10034, 10035, 10224, 200690, 0, 36, 37, 38, 40, 41 };

	public eListMode mListMode;
	public int mSortMode;
	public MSoldierFilterUI mFilterUI;
	UIGrid mGrid;
	GameObject mIconBase;
	readonly List<MSoldierIcon> mIconList = new List<MSoldierIcon>();

	public new IEnumerator Init()
	{
		mGrid = this.GetComponent<UIGrid>("Frame/Grid");
		mGrid.maxPerLine = 5;
		mGrid.cellWidth = 110f;
		mGrid.cellHeight = 120f;
		mIconBase = this.GetComponent<BoxCollider>("Frame/SoldierIcon").gameObject;
		mIconBase.SetActive(false);
		mFilterUI = this.AddComponent<MSoldierFilterUI>("SortFilter");
		mFilterUI.Init();
		mFilterUI.LocalPostion(new Vector3(0f, 0f, -100f));
		mFilterUI.gameObject.SetActive(false);
		yield return true;
	}

	/// <summary>
	/// Builds the list when it is not yet built, then slides iFrom out and the list in.
	/// </summary>
	public static IEnumerator ToSoldierList(MBaseUI iFrom, eListMode iMode)
	{
		yield return MGameSys.DoStartCoroutine(TSoldierListManager.Init());
		iFrom.UnShow();
		TSoldierListManager.Self.mUI.ToSoldierList(iMode);
	}

	public void ToSoldierList(eListMode iMode)
	{
		mListMode = iMode;
		mFilterUI.gameObject.SetActive(false);
		MSoldierSellUI aSellUI = TSoldierListManager.Self.mSellUI;
		aSellUI.mChosenList.Clear();
		aSellUI.ShowNum();
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		if (iMode == eListMode.Sell)
			aSellUI.Show();
		TMainUIManger.Self.BackBtn("ListToMenu", gameObject, TUITextManager.Self.GetUIText(iMode == eListMode.Sell ? 201002 : 200548));
		MMainUI aMain = TMainUIManger.Self.mUI;
		aMain.mRightBtn2.target = gameObject;
		aMain.mRightBtn2.functionName = "OpenSortFilter";
		aMain.mRightBtn2.gameObject.SetActive(true);
		Refresh();
	}

	/// <summary>
	/// The sale bar leaves with the list.
	/// </summary>
	public override void UnShow()
	{
		base.UnShow();
		if (TSoldierListManager.Self.mSellUI.gameObject.activeSelf)
			TSoldierListManager.Self.mSellUI.UnShow();
	}

	void ListToMenu()
	{
		UnShow();
		if (mListMode == eListMode.Sell)
			TSoldierMenuManager.Self.mSellMenuUI.ToSellMenu();
		else if (mListMode == eListMode.PowerMixToSoldierList_ChooseSub)
			TSoldierPowerMixManager.Self.mMixProUI.ToPowerMix(TSoldierPowerMixManager.Self.mMixProUI.mSerial);
		else
			TSoldierMenuManager.Self.mUI.ToSoldierMenu();
	}

	void OpenSortFilter()
	{
		mFilterUI.SoldierListToSortFilter();
	}

	public void ChangeSortMode(int iMode)
	{
		mSortMode = iMode;
		Refresh();
	}

	/// <summary>
	/// Lays the player's soldiers out again in the sort mode's order; the role modes (10 to 14)
	/// keep only the soldiers of that role.
	/// </summary>
	public void Refresh()
	{
		TSaveItem[] aItemAy = GManData.mPlayer.ItemAy ?? new TSaveItem[0];
		List<TIconInfo> aList = new List<TIconInfo>();
		for (int i = 0; i < aItemAy.Length; i++)
		{
			TIconInfo aInfo = new TIconInfo { Serial = (uint)(i + 1), ID = (ushort)aItemAy[i].ID, IsUse = InTeam(GManData.mPlayer, i + 1) };
			if (mSortMode < 10 || TFileMonster.Self.mMonster.FindData(aInfo.ID).KIND == mSortMode - 9)
				aList.Add(aInfo);
		}
		aList.Sort((a, b) => Value(b) != Value(a) ? Value(b) - Value(a) : (int)b.Serial - (int)a.Serial);
		TSoldierListManager.Self.mSoldierInfo = aList.ToArray();
		TSoldierListManager.Self.mSoldierCount = aItemAy.Length;
		for (int i = 0; i < aList.Count; i++)
			SetIcon(Icon(mIconList, i, mIconBase, mGrid, gameObject), aList[i]);
		for (int i = aList.Count; i < mIconList.Count; i++)
		{
			mIconList[i].name = "Icon";
			mIconList[i].gameObject.SetActive(false);
		}
		mGrid.Reposition();
		TMainUIManger.Self.mUI.mRight2Title.text = TUITextManager.Self.GetUIText(mSortMode == 0 && mListMode == eListMode.PowerMixToSoldierList_ChooseSub ? 200482 : cSortText[mSortMode]);
	}

	/// <summary>
	/// The soldier's value that the sort mode orders by; 0 for the modes that keep the newest
	/// first.
	/// </summary>
	int Value(TIconInfo iInfo)
	{
		TSaveItem aItem = GManData.mPlayer.ItemAy[iInfo.Serial - 1];
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(aItem.ID);
		switch (mSortMode)
		{
			case 1: return aData.ATK;
			case 2: return aItem.Lv;
			case 3: return aData.HP;
			case 4: return aItem.EquipAy == null ? 0 : System.Array.FindAll(aItem.EquipAy, e => e != 0).Length;
			case 5: return aData.STAR;
			case 6: return BitCount(aItem.EMK);
			case 7: return aData.GVR;
			case 8: return aData.ATK + aData.HP + aData.RHP;
			default: return 0;
		}
	}

	static int BitCount(byte iBits)
	{
		int aCount = 0;
		for (int i = 0; i < 8; i++)
			if (GMark.Is(iBits, i)) aCount++;
		return aCount;
	}

	/// <summary>
	/// The card at place iIdx of a list, made from iBase when the list has fewer; a click on it
	/// calls IconEvent on iTarget.
	/// </summary>
	public static MSoldierIcon Icon(List<MSoldierIcon> iList, int iIdx, GameObject iBase, UIGrid iGrid, GameObject iTarget)
	{
		if (iIdx < iList.Count)
			return iList[iIdx];
		MSoldierIcon aIcon = GBuild.BuildGameObject(iBase).AddComponent<MSoldierIcon>();
		aIcon.Initialize();
		aIcon.SetParent(iGrid.gameObject);
		aIcon.mBtnMsg.target = iTarget;
		aIcon.mBtnMsg.functionName = "IconEvent";
		iList.Add(aIcon);
		return aIcon;
	}

	void SetIcon(MSoldierIcon iIcon, TIconInfo iInfo)
	{
		TSaveItem aItem = GManData.mPlayer.ItemAy[iInfo.Serial - 1];
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(aItem.ID);
		iIcon.name = iInfo.Serial.ToString();
		iIcon.mSerial = iInfo.Serial;
		iIcon.gameObject.SetActive(true);
		iIcon.SwitchUsed(iInfo.IsUse);
		iIcon.SwitchDarken(mListMode == eListMode.Sell && iInfo.IsUse);
		int aChosen = TSoldierListManager.Self.mSellUI.mChosenList.IndexOf(iInfo.Serial);
		if (!iInfo.IsUse)
			iIcon.SwitchUseIcon(aChosen >= 0, (aChosen + 1).ToString(), false);
		if (mSortMode == 1)
			iIcon.ShowATK(aData.ATK);
		else if (mSortMode == 3)
			iIcon.ShowHP(aData.HP);
		else if (mSortMode == 7)
			iIcon.ShowDominance(aData.GVR);
		else if (mSortMode == 8)
			iIcon.ShowSenTouRyoku(Value(iInfo));
		else
			iIcon.ShowLV(aItem.Lv, aItem.EMK);
		MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(iIcon.mSoldier, aItem.ID, true, false, aItem.Lv));
	}

	void IconEvent(GameObject iObj)
	{
		TIconInfo aInfo = System.Array.Find(TSoldierListManager.Self.mSoldierInfo, a => a.Serial == iObj.GetComponent<MSoldierIcon>().mSerial);
		if (mListMode == eListMode.Sell || mListMode == eListMode.PowerMixToSoldierList_ChooseSub && aInfo.Serial != TSoldierPowerMixManager.Self.mMixProUI.mSerial)
		{
			TSoldierListManager.Self.mSellUI.Choose(aInfo);
			Refresh();
		}
		else if (mListMode == eListMode.Normal)
		{
			MGameSys.DoStartCoroutine(OpenInfo(aInfo));
		}
	}

	IEnumerator OpenInfo(TIconInfo iInfo)
	{
		yield return MGameSys.DoStartCoroutine(TSoldierInfoManager.Init());
		TSoldierInfoManager.Self.mSoldierInfo = iInfo;
		UnShow();
		TSoldierInfoManager.Self.mUI.ToSoldierInfo();
	}

	/// <summary>
	/// Whether the soldier at the serial (1-based place) is in a team of iData.
	/// </summary>
	public static bool InTeam(TPlayerData iData, int iSerial)
	{
		List<ushort[]> aTeamList = new List<ushort[]> { iData.PvPTeam, iData.PvPTeam2, iData.PvPTeam3, iData.DBattleTeam };
		if (iData.TeamDataAy != null)
			foreach (TTeamDataType2 aTeam in iData.TeamDataAy)
				aTeamList.Add(aTeam.DataAy);
		return aTeamList.Exists(t => t != null && System.Array.IndexOf(t, (ushort)iSerial) >= 0);
	}
}

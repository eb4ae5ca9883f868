/*
 * Init caches the labels and the picture holder, and SetContent fills them for one soldier and
 * keeps its data. ToSoldierInfoList reads that kept data to build the back button, so SetContent
 * must run before it. The back button calls InfoListToInfo, which closes this screen and reopens
 * the soldier's details.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A soldier kind's details, as the chat's soldier link and the soldier's details open them:
/// picture, name, role, level, attack, HP and recovery (with the points added by training) and
/// cost.
/// </summary>
public class MSoldierInfoList : MBaseUI
{
	UILabel mName;
	UILabel mKind;
	UILabel mLV;
	UILabel mATK;
	UILabel mHP;
	UILabel mRHP;
	UILabel mGVR;
	GameObject mPic;
	/// <summary>
	/// Set by SetContent; ToSoldierInfoList reads its ID and EMK, so it stays null until SetContent
	/// has run.
	/// </summary>
	TFMonsterData mData;

	public override void Init()
	{
		mName = this.GetComponent<UILabel>("Frame/Word_Name");
		mKind = this.GetComponent<UILabel>("Frame/Word_Kind");
		mLV = this.GetComponent<UILabel>("Frame/Word_LV");
		mATK = this.GetComponent<UILabel>("Frame/Word_ATK");
		mHP = this.GetComponent<UILabel>("Frame/Word_HP");
		mRHP = this.GetComponent<UILabel>("Frame/Word_RHP");
		mGVR = this.GetComponent<UILabel>("Frame/Word_GVR");
		mPic = this.FindChild("Frame/Pic").gameObject;
	}

	public IEnumerator SetContent(TFMonsterData iData)
	{
		mData = iData;
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(iData.ID);
		mName.text = TUITextManager.Self.GetUIText(aData.NameID);
		// The role texts start at index 10 of the list's sort texts, so KIND 1 reads
		// cSortText[10].
		mKind.text = TUITextManager.Self.GetUIText(MSoldierListUI.cSortText[9 + aData.KIND]);
		mLV.text = TUITextManager.Self.GetUIText(200162) + iData.LV;
		// Attack, HP and recovery are the table's base plus the trained points, for example ATK
		// 100 with AtkPlus 20 shows 120; cost has no trained part.
		SetStats(mATK, mHP, mRHP, mGVR, aData.ATK + iData.AtkPlus, aData.HP + iData.HPPlus, aData.RHP + iData.RevPlus, aData.GVR);
		yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPic, iData.ID, true, false, iData.LV));
	}

	/// <summary>
	/// Static so any screen can fill its own four labels, each as the stat's text, a space and the
	/// value.
	/// </summary>
	public static void SetStats(UILabel iATK, UILabel iHP, UILabel iRHP, UILabel iGVR, int iATKValue, int iHPValue, int iRHPValue, int iGVRValue)
	{
		iATK.text = TUITextManager.Self.GetUIText(200009) + " " + iATKValue;
		iHP.text = TUITextManager.Self.GetUIText(201009) + " " + iHPValue;
		iRHP.text = TUITextManager.Self.GetUIText(201010) + " " + iRHPValue;
		iGVR.text = TUITextManager.Self.GetUIText(201011) + " " + iGVRValue;
	}

	/// <summary>
	/// From the soldier's details: back leads to them again.
	/// </summary>
	public void ToSoldierInfoList()
	{
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(mData.ID);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("InfoListToInfo", gameObject, string.Empty, aData.STAR, mData.EMK, aData.MCN, string.Empty, null, string.Empty, 0);
	}

	void InfoListToInfo()
	{
		// This screen hides before the details open, so the two are not shown together.
		UnShow();
		TSoldierInfoManager.Self.mUI.ToSoldierInfo();
	}
}

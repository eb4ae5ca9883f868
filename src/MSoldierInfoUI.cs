/*
 * ToSoldierInfo looks the soldier up by the serial set on TSoldierInfoManager, fills the labels
 * from its kind's file data and its level, and points back at InfoToList. Each button starts a
 * coroutine that first initializes the target manager, and only then hides this screen and opens
 * the target.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One of the player's soldiers (TSoldierInfoManager.Self.mSoldierInfo): picture, name, level,
/// attack, HP, recovery and cost; the details button opens its kind's details (MSoldierInfoList),
/// the fusion button its power mix (MSoldierPowerMixProUI).
/// </summary>
public class MSoldierInfoUI : MBaseUI
{
	UILabel mName;
	UILabel mLV;
	UILabel mATK;
	UILabel mHP;
	UILabel mRHP;
	UILabel mGVR;
	GameObject mPic;
	TSaveItem mItem;

	public override void Init()
	{
		mName = this.GetComponent<UILabel>("Frame/Word_Name");
		mLV = this.GetComponent<UILabel>("Frame/Word_LV");
		mATK = this.GetComponent<UILabel>("Frame/Word_ATK");
		mHP = this.GetComponent<UILabel>("Frame/Word_HP");
		mRHP = this.GetComponent<UILabel>("Frame/Word_RHP");
		mGVR = this.GetComponent<UILabel>("Frame/Word_GVR");
		mPic = this.FindChild("Frame/Pic").gameObject;
		this.SetBtn("Frame/InfoListBtn", "InfoListBtnEvent", 201012);
		this.SetBtn("Frame/PowerMixBtn", "PowerMixBtnEvent", 200482);
	}

	public void ToSoldierInfo()
	{
		// Serials are 1-based, so serial 1 is ItemAy[0].
		mItem = GManData.mPlayer.ItemAy[TSoldierInfoManager.Self.mSoldierInfo.Serial - 1];
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(mItem.ID);
		mName.text = TUITextManager.Self.GetUIText(aData.NameID);
		mLV.text = TUITextManager.Self.GetUIText(200162) + mItem.Lv;
		MSoldierInfoList.SetStats(mATK, mHP, mRHP, mGVR, aData.ATK, aData.HP, aData.RHP, aData.GVR);
		// The picture loads in its own coroutine that is not waited for, so the screen can show
		// before the picture is set.
		MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mPic, mItem.ID, true, false, mItem.Lv));
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("InfoToList", gameObject, mName.text, aData.STAR, mItem.EMK, aData.MCN, string.Empty, null, string.Empty, 0);
	}

	void InfoToList()
	{
		UnShow();
		// Reopens the list in its last mode, which is normal, since only normal mode's cards open
		// this screen.
		TSoldierListManager.Self.mUI.ToSoldierList(TSoldierListManager.Self.mUI.mListMode);
	}

	void InfoListBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenInfoList());
	}

	IEnumerator OpenInfoList()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierInfoListManager.Init());
		yield return MGameSys.DoStartCoroutine(TSoldierInfoListManager.Self.mUI.SetContent(new TFMonsterData(mItem.ID, mItem.Lv, 0, mItem.FWP, mItem.EMK, mItem.Mark, 0, 0, 0)));
		// UnShow waits until the details are built, so this screen stays up while they load.
		UnShow();
		TSoldierInfoListManager.Self.mUI.ToSoldierInfoList();
	}

	void PowerMixBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPowerMix());
	}

	IEnumerator OpenPowerMix()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierPowerMixManager.Init());
		UnShow();
		// Passes the serial, since ToPowerMix looks the soldier up by serial itself.
		TSoldierPowerMixManager.Self.mMixProUI.ToPowerMix(TSoldierInfoManager.Self.mSoldierInfo.Serial);
	}
}

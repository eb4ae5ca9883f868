using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The power mix of the soldier at mSerial: its name and level, the sub soldiers chosen in the list
/// (TSoldierListManager.Self.mSellUI.mChosenList), the mix button and the material its kind needs; a
/// click on the material tells where it drops.
/// </summary>
public class MSoldierPowerMixProUI : MBaseUI
{
	public int mMaterialID;
	public uint mSerial;
	UILabel mName;
	UILabel mLV;
	UILabel mSubNum;

	public override void Init()
	{
		UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("Material");
		aBtn.target = gameObject;
		aBtn.functionName = "FindSourceEvent";
		mName = this.GetComponent<UILabel>("Word_Name");
		mLV = this.GetComponent<UILabel>("Word_LV");
		mSubNum = this.GetComponent<UILabel>("Word_Num");
		this.SetBtn("SubBtn", "SubBtnEvent", 201014);
		this.SetBtn("MixBtn", "MixBtnEvent", 200482);
	}

	public int GetMaterialID()
	{
		return mMaterialID;
	}

	public void ToPowerMix(uint iSerial)
	{
		mSerial = iSerial;
		TSaveItem aItem = GManData.mPlayer.ItemAy[iSerial - 1];
		mMaterialID = TMaterialSourceManager.Self.GetMixData(aItem.ID).MaterialID;
		mName.text = TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(aItem.ID).NameID);
		mLV.text = TUITextManager.Self.GetUIText(200162) + aItem.Lv;
		mSubNum.text = string.Format(TUITextManager.Self.GetUIText(201004), SubList().Count);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("MixToList", gameObject, TUITextManager.Self.GetUIText(200482));
	}

	static List<uint> SubList()
	{
		return TSoldierListManager.Self.mSellUI.mChosenList;
	}

	void MixToList()
	{
		UnShow();
		TSoldierListManager.Self.mUI.ToSoldierList(MSoldierListUI.eListMode.Normal);
	}

	void SubBtnEvent()
	{
		UnShow();
		TSoldierListManager.Self.mUI.ToSoldierList(MSoldierListUI.eListMode.PowerMixToSoldierList_ChooseSub);
	}

	void MixBtnEvent()
	{
		if (SubList().Count == 0)
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(201015), string.Empty);
		else
			GMsgSoldier.Send_PowerMix_Msg(mSerial, SubList().ToArray());
	}

	/// <summary>
	/// The server took the subs: the main soldier moved down past those before it.
	/// </summary>
	public void MixFinish()
	{
		uint aSerial = mSerial - (uint)SubList().FindAll(s => s < mSerial).Count;
		SubList().Clear();
		ToPowerMix(aSerial);
	}

	void FindSourceEvent()
	{
		MGameSys.DoStartCoroutine(ShowFindSource());
	}

	IEnumerator ShowFindSource()
	{
		yield return MGameSys.DoStartCoroutine(TMainUIManger.Self.mUI.InitPVEWar());
		yield return MGameSys.DoStartCoroutine(TFindSourceManager.Init());
		TFindSourceManager.Self.mUI.ShowUI();
	}
}

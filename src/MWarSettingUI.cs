/*
 * ToWarSetting loads the five current values from TWarSettingManager into the rows through SetRow.
 * On and Off taps change only mValueAy and how the buttons look. ComfirmChange writes mValueAy
 * back by the same indexes, saves, and returns to the collection menu. WarSettingToCollectionMenu,
 * which the back button names, leaves without writing anything.
 */
using UnityEngine;

/// <summary>
/// The battle settings screen: an On/Off pair for each of the war settings; the choices are kept
/// aside until Confirm hands them to TWarSettingManager, which saves them.
/// </summary>
public class MWarSettingUI : MBaseUI
{
	/// <summary>
	/// Each name is a child path under Frame. Its index ties it to text 200431 + i, to mValueAy and
	/// to the order of the getters in ToWarSetting and the setters in ComfirmChange. For example,
	/// index 2, NPCEffect, takes text 200433 and NPCSpecialEffect.
	/// </summary>
	static readonly string[] sRowAy = { "ThreeEliminate", "FightNPC", "NPCEffect", "WeaponEffect", "CutePic" };

	bool[] mValueAy = new bool[sRowAy.Length];
	UIButton[] mOnAy = new UIButton[sRowAy.Length];
	UIButton[] mOffAy = new UIButton[sRowAy.Length];

	public override void Init()
	{
		TextMesh aTitle = this.GetComponent<TextMesh>("Frame/Word_Title");
		TDynamicTextManager.Self.AddFont(aTitle);
		aTitle.text = TUITextManager.Self.GetUIText(200430);
		for (int i = 0; i < sRowAy.Length; i++)
		{
			TextMesh aWord = this.GetComponent<TextMesh>("Frame/" + sRowAy[i] + "/Word");
			TDynamicTextManager.Self.AddFont(aWord);
			aWord.text = TUITextManager.Self.GetUIText(200431 + i);
			mOnAy[i] = SetBtn("Frame/" + sRowAy[i] + "/OnBtn", "OnEvent", i, 200425);
			mOffAy[i] = SetBtn("Frame/" + sRowAy[i] + "/OffBtn", "OffEvent", i, 200426);
		}
		SetBtn("Frame/ComfirmBtn", "ComfirmChange", 0, 10247);
	}

	UIButton SetBtn(string iPath, string iFunName, int iIdx, int iTextID)
	{
		UIButtonMessage aBtn = this.SetBtn(iPath, iFunName, iTextID);
		// The row index is stored on the button so that OnEvent and OffEvent know which row was
		// tapped.
		aBtn.AddComponent<MItem>().mIdx = iIdx;
		UIButton aButton = aBtn.AddComponent<UIButton>();
		aButton.disabledColor = Color.white;
		aButton.defaultColor = Color.grey;
		return aButton;
	}

	/// <summary>
	/// The chosen side of a row is drawn disabled, as in the settings screen.
	/// </summary>
	void SetRow(int iIdx, bool iValue)
	{
		// When iValue is true, the On button is disabled and drawn white, and the Off button is
		// enabled and grey. When it is false, the two swap.
		mValueAy[iIdx] = iValue;
		mOnAy[iIdx].isEnabled = !iValue;
		mOnAy[iIdx].UpdateColor(!iValue, true);
		mOffAy[iIdx].isEnabled = iValue;
		mOffAy[iIdx].UpdateColor(iValue, true);
	}

	public void ToWarSetting()
	{
		TWarSettingManager aManager = TWarSettingManager.Self;
		SetRow(0, aManager.ThreeEliminatePlay());
		SetRow(1, aManager.Is3DFightNPC());
		SetRow(2, aManager.NPCSpecialEffect());
		SetRow(3, aManager.WeaponSpecialEffect());
		SetRow(4, aManager.CutePicEff());
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("WarSettingToCollectionMenu", gameObject, TUITextManager.Self.GetUIText(200430));
	}

	void OnEvent(GameObject iObj)
	{
		SetRow(iObj.GetComponent<MItem>().mIdx, true);
	}

	void OffEvent(GameObject iObj)
	{
		SetRow(iObj.GetComponent<MItem>().mIdx, false);
	}

	public void ComfirmChange()
	{
		TWarSettingManager aManager = TWarSettingManager.Self;
		aManager.SetThreeEliminatePlay(mValueAy[0]);
		aManager.SetIs3DFightNPC(mValueAy[1]);
		aManager.SetNPCSpecialEffect(mValueAy[2]);
		aManager.SetWeaponSpecialEffect(mValueAy[3]);
		aManager.SetCutePicEff(mValueAy[4]);
		// All five values are set before the one save.
		aManager.SaveSetting();
		WarSettingToCollectionMenu();
	}

	public void WarSettingToCollectionMenu()
	{
		TCollectionMenuMgr.Self.mUI.gameObject.SetActive(true);
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TCollectionMenuMgr.Self.mUI.gameObject, "ToCollectionMenu");
	}
}

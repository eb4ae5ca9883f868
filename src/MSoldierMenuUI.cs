using System.Collections;
using UnityEngine;

/// <summary>
/// The soldier menu: it leads to the team editors, the soldier list (where the power mix starts),
/// the equipment list and the sale menu.
/// </summary>
public class MSoldierMenuUI : MBaseUI
{
	public override void Init()
	{
		SetBtn(this, "Frame/Btn_1", "TeamBuildBtnEvent", 201013);
		SetBtn(this, "Frame/Btn_2", "PVPTeamBuildBtnEvent", 200216);
		SetBtn(this, "Frame/Btn_3", "PowerMixBtnEvent", 200548);
		SetBtn(this, "Frame/Btn_4", "ToolBtnEvent", 200549);
		SetBtn(this, "Frame/Btn_5", "SellBtnEvent", 201001);
	}

	/// <summary>
	/// Makes the child at iPath a button that calls iFun on iUI, with the text iText on its Word
	/// label.
	/// </summary>
	public static UIButtonMessage SetBtn(MonoBehaviour iUI, string iPath, string iFun, int iText)
	{
		UIButtonMessage aBtn = iUI.AddComponent<UIButtonMessage>(iPath);
		aBtn.target = iUI.gameObject;
		aBtn.functionName = iFun;
		aBtn.trigger = UIButtonMessage.Trigger.OnClick;
		aBtn.GetComponent<UILabel>("Word").text = TUITextManager.Self.GetUIText(iText);
		return aBtn;
	}

	/// <summary>
	/// Back from a soldier screen: the menu slides in, and back leads to the lobby.
	/// </summary>
	public void ToSoldierMenu()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, TUITextManager.Self.GetUIText(10002));
	}

	public void TeamBuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPanel(TTeamBuildManager.Init()));
	}

	public void PVPTeamBuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPanel(TPVPTeamBuildManager.Init()));
	}

	public void PowerMixBtnEvent()
	{
		MGameSys.DoStartCoroutine(MSoldierListUI.ToSoldierList(this, MSoldierListUI.eListMode.Normal));
	}

	public void ToolBtnEvent()
	{
		MGameSys.DoStartCoroutine(MToolListUI.ToToolList(this, MToolListUI.eListMode.Normal));
	}

	void SellBtnEvent()
	{
		UnShow();
		TSoldierMenuManager.Self.mSellMenuUI.ToSellMenu();
	}

	IEnumerator OpenPanel(IEnumerator iInit)
	{
		yield return MGameSys.DoStartCoroutine(iInit);
	}
}

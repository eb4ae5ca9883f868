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
		this.SetBtn("Frame/Btn_1", "TeamBuildBtnEvent", 201013);
		this.SetBtn("Frame/Btn_2", "PVPTeamBuildBtnEvent", 200216);
		this.SetBtn("Frame/Btn_3", "PowerMixBtnEvent", 200548);
		this.SetBtn("Frame/Btn_4", "ToolBtnEvent", 200549);
		this.SetBtn("Frame/Btn_5", "SellBtnEvent", 201001);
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

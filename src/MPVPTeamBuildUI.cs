using UnityEngine;

/// <summary>
/// The PVP team editor that the siege wars start from: its start and auto buttons fight the next
/// siege war, its quick raid button raids it.
/// </summary>
public class MPVPTeamBuildUI : MBaseUI
{
	public UIButtonMessage mStartAutoWarBtn;

	public override void Init()
	{
		mStartAutoWarBtn = this.AddComponent<UIButtonMessage>("StartAutoWarBtn");
		mStartAutoWarBtn.target = gameObject;
		mStartAutoWarBtn.functionName = "StartAutoWarEvent";
		mStartAutoWarBtn.gameObject.SetActive(false);
		this.SetBtn("Frame/StartBtn", "StartAutoWarEvent", 100001);
		this.SetBtn("Frame/QuickRaidBtn", "QuickRaidEvent", 200905);
	}

	/// <summary>
	/// Shows the editor after the helper choice, with the back button to the lobby.
	/// </summary>
	public void ToPVPTeamBuild()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		gameObject.SetActive(true);
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	/// <summary>
	/// True while the editor is open with no leader in the PVP team, which blocks leaving.
	/// </summary>
	public bool CheckSoldierID()
	{
		ushort[] aTeam = GManData.mPlayer.PvPTeam;
		return gameObject.activeSelf && (aTeam == null || aTeam.Length == 0 || aTeam[0] == 0);
	}

	/// <summary>
	/// Editing ends: the editor closes.
	/// </summary>
	public void ChangeTeamFinish()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Fights the siege war the player is at.
	/// </summary>
	public void StartAutoWarEvent()
	{
		GMsgWar.Send_IntoSiegeWar_Msg(GManData.mPlayer.NPID);
	}

	void QuickRaidEvent()
	{
		GMsgWar.Send_QuickRaid_Msg();
	}

	/// <summary>
	/// The siege war was granted: the editor closes and the battle starts.
	/// </summary>
	public void ToGameProcess()
	{
		gameObject.SetActive(false);
		MMapChanSys.Self.mMode = ePuzzleMode.SiegePvE;
		MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
	}
}

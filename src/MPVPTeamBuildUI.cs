using UnityEngine;

/// <summary>
/// The PVP team editor that the siege wars start from; its auto button fights the next siege war.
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

using UnityEngine;

/// <summary>
/// The PVP screen: the player's PVP standing and the fights on offer.
/// </summary>
public class MPVPUI : MBaseUI
{
	/// <summary>
	/// Shows the PVP screen with the back button to the lobby.
	/// </summary>
	public void ToPVP()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	public void UnShowPVPUI()
	{
		UnShow();
	}
}

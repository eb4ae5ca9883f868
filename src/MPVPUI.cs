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
		// Opened by its own button, not through the lobby's OpenUI, so it brings out the green
		// bar and puts the right-hand buttons away itself.
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RightTopThreeBtn(false);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	public void UnShowPVPUI()
	{
		UnShow();
	}
}

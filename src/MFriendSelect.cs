using UnityEngine;

/// <summary>
/// The helper choice before a siege war: the friends and their PVP teams, and which one is chosen (-1 for none).
/// </summary>
public class MFriendSelect : MBaseUI
{
	public static int sFriendSelectedIdx = -1;
	public static TFriendPVPTeamInfoData[] sPVPShowData = new TFriendPVPTeamInfoData[0];

	/// <summary>
	/// Shows the choice with the back button to the lobby; no helper is chosen yet.
	/// </summary>
	public void LobbyToFriendSelect()
	{
		sFriendSelectedIdx = -1;
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

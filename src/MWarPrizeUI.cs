using UnityEngine;

/// <summary>
/// The war prize screen.
/// </summary>
public class MWarPrizeUI : MBaseUI
{
	/// <summary>
	/// Shows the war prizes with the back button to the lobby.
	/// </summary>
	public void ToWarPrizeInfo()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

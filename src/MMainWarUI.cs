using UnityEngine;

/// <summary>
/// The war screen: the normal wars, or the special ones.
/// </summary>
public class MMainWarUI : MBaseUI
{
	public eWarState mNowState;

	/// <summary>
	/// Shows the war screen with the back button to the lobby.
	/// </summary>
	public void ToMainWar()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

using UnityEngine;

/// <summary>
/// The gacha menu; mKachaMode and mKind tell the gacha lobby where it was entered from and which draw.
/// </summary>
public class MKachaUI : MBaseUI
{
	public static eKachaMode mKachaMode = eKachaMode.None;
	public static int mKind;

	/// <summary>
	/// Shows the gacha menu with the back button to the lobby.
	/// </summary>
	public void ToKacha()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

using UnityEngine;

/// <summary>
/// The store: it leads to the diamond store, the secret store and the VIP page.
/// </summary>
public class MStoreUI : MBaseUI
{
	public override void Init()
	{
	}

	/// <summary>
	/// Shows the store with the back button to the lobby.
	/// </summary>
	public void ToStore()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	public void JewelBtnEvent()
	{
		ToStore();
	}

	public void SecretBtnEvent()
	{
		ToStore();
	}
}

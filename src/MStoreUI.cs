using UnityEngine;

/// <summary>
/// The store: it leads to the diamond store, the secret store, the VIP page and the MyCard points.
/// </summary>
public class MStoreUI : MBaseUI
{
	public override void Init()
	{
		this.SetBtn("Frame/JewelBtn", "JewelBtnEvent", 201020);
		this.SetBtn("Frame/SecretBtn", "SecretBtnEvent", 201021);
		this.SetBtn("Frame/VipBtn", "VipBtnEvent", 201022);
		this.SetBtn("Frame/BuyPointBtn", "BuyPointBtnEvent", 201023);
	}


	/// <summary>
	/// Shows the store with the back button to the lobby.
	/// </summary>
	public void ToStore()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, TUITextManager.Self.GetUIText(201025));
	}

	public void JewelBtnEvent()
	{
		UnShow();
		TJewelStoreManager.Self.mUI.StoreToSub(201020);
	}

	public void SecretBtnEvent()
	{
		UnShow();
		TSecretStoreManager.Self.mUI.StoreToSecretStore();
	}

	public void VipBtnEvent()
	{
		UnShow();
		TVIPInfoManager.Self.mUI.StoreToVipInfo();
	}

	public void BuyPointBtnEvent()
	{
		UnShow();
		TBuyPointManager.Self.mUI.StoreToSub(201023);
	}
}

using UnityEngine;

/// <summary>
/// The store: it leads to the diamond store, the secret store, the VIP page and the MyCard points.
/// </summary>
public class MStoreUI : MBaseUI
{
	public override void Init()
	{
		SetBtn("Frame/JewelBtn", "JewelBtnEvent", 201020);
		SetBtn("Frame/SecretBtn", "SecretBtnEvent", 201021);
		SetBtn("Frame/VipBtn", "VipBtnEvent", 201022);
		SetBtn("Frame/BuyPointBtn", "BuyPointBtnEvent", 201023);
	}

	void SetBtn(string iPath, string iFunName, int iTextID)
	{
		UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>(iPath);
		aBtn.target = gameObject;
		aBtn.functionName = iFunName;
		TextMesh aWord = aBtn.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aWord);
		aWord.text = TUITextManager.Self.GetUIText(iTextID);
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

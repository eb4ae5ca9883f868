/*
 * Walks the shop and player screens from the lobby: card packs into the gacha, the secret store
 * reached from the stamina panel, a stamina item, the store's sub-pages and the profile, diamond
 * and card purchases for two define kinds, and the reset box. Most waits compare NowUI, the main
 * UI's current screen, by name. Refusals are set up by changing the account record held by
 * mServer.
 */
using UnityEngine;
using Xunit;

/// <summary>Shops and player panels: card packs, secret store, stamina, store pages, reset, profile.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// Can be null between screens, so every wait checks for null before reading the name.
	/// </summary>
	static MBaseUI NowUI
	{
		get { return TMainUIManger.Self.mUI.mNowUI; }
	}

	void OpenSecretStoreFromStamina()
	{
		Host.Click("MainUi_Up/UpFrame/STA/STABtn");
		RunUntil(() => Host.Find("STAInfo/StoreBtn") != null);
		Host.Click("STAInfo/StoreBtn");
		RunUntil(() => Host.Find("SecretStore/Frame/Frame") != null);
	}

	[Fact]
	public void CardPacksListThePacksOnSaleAndAPackEntersTheGacha()
	{
		StartToLobby();
		Host.Click("MainUi_Down/KachaBtn");
		RunUntil(() => Host.Find("Kacha/CardPackageBtn") != null);
		Host.Click("Kacha/CardPackageBtn");
		RunUntil(() => Host.Find("CardPackage/Frame/Pack_2/Btn") != null);
		// Pack 2 is the last pack on sale, so no Pack_3 entry is built.
		Assert.Null(Host.Find("CardPackage/Frame/Pack_3"));
		Host.Click("CardPackage/Frame/Pack_2/Btn");
		// The tap sets the gacha's mode and kind at once; only the map change needs the wait
		// below.
		Assert.Equal(eKachaMode.CardPackage, MKachaUI.mKachaMode);
		Assert.Equal(12, MKachaUI.mKind);
		RunUntil(() => MLobbyMap.sNowMapState == eMap.Kacha);
	}

	[Fact]
	public void TheSecretStoreSellsARefillAndRefusesWhenDiamondsAreShort()
	{
		StartToLobby();
		OpenSecretStoreFromStamina();
		// The counter starts at 0 of 5 and reads 1/5 after one purchase.
		Assert.Equal("0/5", Text("SecretStore/Frame/Frame/Word_CoinsNum"));
		Host.Click("SecretStore/Frame/Frame");
		// The refill costs 5 diamonds, 100 down to 95, and fills energy to its maximum.
		RunUntil(() => GManData.mPlayer.KeepData.Diamond == 95);
		Assert.Equal(GManData.mPlayer.MaxEnergy, GManData.mPlayer.Energy);
		Assert.Equal("1/5", Text("SecretStore/Frame/Frame/Word_CoinsNum"));
		// Only the server's diamonds are lowered to 2, under the refill's cost of 5, so the
		// refusal comes from the server and the client ends up with its value of 2.
		mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.KeepData.Diamond = 2;
		Host.Click("SecretStore/Frame/Frame#1");
		RunUntil(() => MInfoBox.Self.gameObject.activeSelf);
		Assert.Equal(TUITextManager.Self.GetUIText(201027), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.Equal(2u, GManData.mPlayer.KeepData.Diamond);
		Assert.Equal(0, GManData.mPlayer.KeepData.BuyBoxNum);
		Host.Click("SecretStore/Frame/Frame#3");
		// This entry opens the gacha in secret store mode instead of buying.
		Assert.Equal(eKachaMode.SecretStore, MKachaUI.mKachaMode);
		RunUntil(() => MLobbyMap.sNowMapState == eMap.Kacha);
	}

	[Fact]
	public void AStaminaItemAddsItsEnergy()
	{
		StartToLobby();
		Host.Click("MainUi_Up/UpFrame/STA/STABtn");
		RunUntil(() => Host.Find("STAInfo/Frame/UseBtn") != null);
		// Using one item takes the count from 2 to 1 and energy from 40 to 50.
		Assert.Equal("2", Text("STAInfo/Frame/Word_Total_Num"));
		Host.Click("STAInfo/Frame/UseBtn");
		RunUntil(() => GManData.mPlayer.Energy == 50);
		Assert.Equal("50/50", Text("MainUi_Up/UpFrame/STA/Word_STA_Num"));
		Assert.Equal("1", Text("STAInfo/Frame/Word_Total_Num"));
	}

	[Fact]
	public void TheStorePagesOpenAndReturnAndTheProfileShowsThePlayer()
	{
		StartToLobby();
		Host.Click("MainUi_Down/StoreBtn");
		RunUntil(() => NowUI != null && NowUI.name == "Store");
		// Each entry is "button:screen"; every page must open as that screen and return to Store
		// with the page gone.
		foreach (string aPage in new[] { "JewelBtn:JewelStore", "VipBtn:VipInfo", "BuyPointBtn:MyCardList", "SecretBtn:SecretStore" })
		{
			string[] aPart = aPage.Split(':');
			Host.Click("Store/Frame/" + aPart[0]);
			RunUntil(() => NowUI != null && NowUI.name == aPart[1]);
			// Ten frames let the page fill its texts before they are checked.
			Engine.RunFrames(10);
			if (aPart[1] == "VipInfo")
			{
				Assert.Equal(TUITextManager.Self.GetUIText(200036), Text("VipInfo/Word_Title"));
				Assert.Equal(TUITextManager.Self.GetUIText(10281), Text("VipInfo/Frame/Frame/VIP_10/Word_Info"));
				Assert.Equal("VIP0", Text("VipInfo/Frame/Frame/VIP_0/Word_Vip"));
			}
			Host.Click("MainUi_Title/BackBtn");
			RunUntil(() => NowUI != null && NowUI.name == "Store" && Host.Find(aPart[1]) == null);
		}

		Host.Click("MainUi_Up/UpFrame/PlayerName");
		RunUntil(() => TPlayerIDInfoManager.Self != null && TPlayerIDInfoManager.Self.mUI != null && TPlayerIDInfoManager.Self.mUI.gameObject.activeSelf);
		// The ID text is UI text 200551 followed by the ManID, and the number is that ManID passed
		// through IDtoEntertainCode.
		Assert.Equal(TUITextManager.Self.GetUIText(200551) + GManData.mPlayer.ManID, Text("PlayerIDInfo/Word_ID"));
		Assert.Equal(GManData.IDtoEntertainCode(GManData.mPlayer.ManID), Text("PlayerIDInfo/Word_Num"));
		Assert.Equal("6/50", Text("PlayerIDInfo/Word_Num_5"));
	}

	[Theory]
	[InlineData(eDefineKind.Puzzle_Android_TWGooglePlay)]
	[InlineData(eDefineKind.Puzzle_Android_TWPlay168)]
	public void TheDiamondAndMyCardPagesListTheirPacksAndATapEndsInPaymentFailed(eDefineKind iKind)
	{
		// The define kind, set before startup, chooses which payment path the pack taps go
		// through.
		DefineCenter.sDefineKind = iKind;
		StartToLobby();
		// Recorded so the final check shows that neither failed payment changed the diamonds.
		uint aDia = GManData.mPlayer.KeepData.Diamond;
		Host.Click("MainUi_Up/UpFrame/Jewel");
		RunUntil(() => NowUI != null && NowUI.name == "JewelStore");
		Assert.Equal("330 diamonds  Price: 150 TWD", Text("JewelStore/Frame/Pack_2/Word"));
		Host.Click("JewelStore/Frame/Pack_2");
		// The payment fails at once, so the failure text is already in the box after the tap.
		Assert.Equal(TUITextManager.Self.GetUIText(200605), Text("InfoBox/SystemFrame/Main_Word"));
		Host.Click("InfoBox/SystemFrame/Button_2");
		Host.Click("MainUi_Title/BackBtn");
		RunUntil(() => NowUI != null && NowUI.name == "Store");
		Host.Click("Store/Frame/BuyPointBtn");
		RunUntil(() => NowUI != null && NowUI.name == "MyCardList");
		Host.Click("MyCardList/Frame/Pack_1");
		Assert.Equal(TUITextManager.Self.GetUIText(200605), Text("InfoBox/SystemFrame/Main_Word"));
		bool aPlay168 = iKind == eDefineKind.Puzzle_Android_TWPlay168;
		// The Play168 kind records a Pay call starting with the pack's fields; the other kind
		// records a purchase of the product mycard50. Either way the last record is checked.
		Assert.StartsWith(aPlay168 ? "Pay: 100 diamonds,MyCardList,mycard50,50,TWD," : "mycard50", aPlay168 ? Play168Activity.Calls[^1] : GoogleIAB.Purchases[^1]);
		Engine.RunFrames(30);
		Assert.Equal(aDia, GManData.mPlayer.KeepData.Diamond);
	}

	[Fact]
	public void TheResetBoxStartsThePlayerAgain()
	{
		StartToLobby();
		Host.Click("MainUi_Up/UpFrame/Other/OtherBtn");
		RunUntil(() => Host.Find("CollectionMenu/Frame/ResetBtn") != null);
		Host.Click("CollectionMenu/Frame/ResetBtn");
		RunUntil(() => Host.Find("Reset/OkBtn") != null);
		int aLV = GManData.mPlayer.LV;
		// The player must not already be at level 1, or the reset would not be visible.
		Assert.NotEqual(1, aLV);
		Host.Click("Reset/OkBtn");
		RunUntil(() => Host.Find("Reset/OkBtn") == null && GManData.mPlayer.LV != aLV);
		Assert.Equal(1, GManData.mPlayer.LV);
	}
}

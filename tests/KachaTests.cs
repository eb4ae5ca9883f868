/*
 * Enters the gacha lobby from the menu, draws through the go button and its confirming box, and
 * checks the reveal and the costs against the server's charge. Cost checks refused on the client
 * must send nothing to the server. Player reads the server's record, while GManData.mPlayer is the
 * client's copy. After each draw or box, GoReady is awaited before the next click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The gacha: entering its lobby, the cost checks of the draw kinds, the draw and its reveal.</summary>
public class KachaTests : GameTest
{
	TServerPlayer Player { get { return mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier]; } }

	static bool GoReady()
	{
		// The lobby counts as ready only once its go button's message is enabled and the draw
		// button exists. Clicking earlier may be lost.
		return TKachaLobbyManager.Self != null && TKachaLobbyManager.Self.mUI != null && TKachaLobbyManager.Self.mUI.mGoBtnMsg != null
			&& TKachaLobbyManager.Self.mUI.mGoBtnMsg.enabled && Host.Find("KachaLobby/KachaBtn") != null;
	}

	static string UIText(int iID)
	{
		return TUITextManager.Self.GetUIText(iID);
	}

	/// <summary>Waits for the box showing the text and clicks its OK.</summary>
	static void ClickBoxOk(string iText)
	{
		// When no box shows, the text is null, so it is compared as empty. Newlines are removed so
		// the raw UI text matches.
		RunUntil(() => (Text("InfoBox/SystemFrame/Main_Word") ?? string.Empty).Replace("\n", string.Empty) == iText);
		Host.Click("InfoBox/SystemFrame/Button_2");
	}

	void EnterFromMenu(string iMachine)
	{
		Host.Click("MainUi_Down/KachaBtn");
		RunUntil(() => Host.Find("Kacha/" + iMachine) != null);
		Host.Click("Kacha/" + iMachine);
		RunUntil(GoReady);
	}

	/// <summary>Draws through the go button and its box; the name plate shows the last drawn one.</summary>
	void Draw(int iBoxTextID, int iCount)
	{
		int aHad = GManData.mPlayer.ItemAy.Length;
		Host.Click("KachaLobby/KachaBtn");
		ClickBoxOk(UIText(iBoxTextID));
		// The draw is known to be done when the client's item list has grown by exactly iCount.
		RunUntil(() => GManData.mPlayer.ItemAy.Length == aHad + iCount);
		TSaveItem[] aDrawn = GManData.mPlayer.ItemAy.Skip(aHad).ToArray();
		string aName = UIText(TFileMonster.Self.mMonster.FindData(aDrawn.Last().ID).NameID) + " LV:1";
		RunUntil(() => Text("KachaOpen/Word_Name") == aName);
		// All drawn soldiers except the last sit in icons Icon_0 onward. For example, 11 draws
		// check Icon_0 to Icon_9, and the eleventh shows on the name plate.
		for (int i = 0; i < iCount - 1; i++)
			Assert.Equal("Monster_" + aDrawn[i].ID, Host.Find("KachaLobby/Icon_" + i + "/Pic").GetComponents<UISprite>()[0].spriteName);
		Host.Click("KachaTouchScreen");
		RunUntil(GoReady);
	}

	[Fact]
	public void TenAndOneFriendDrawsRevealTheDrawnSoldiersAndTakeWhatTheServerCharged()
	{
		StartToLobby();
		Player.mData.FShip = 1100;
		// The value is changed only on the server, so the player data is fetched again before the
		// client shows 1100.
		GMsgCommon.Send_GetPlayerData_Msg(0);
		RunUntil(() => GManData.mPlayer.FShip == 1100);
		EnterFromMenu("FriendBtn");
		Draw(200125, 11);
		// With 1100 to start, the ten-and-one draw leaves 100 and the single draw leaves 0.
		Assert.Equal(100u, GManData.mPlayer.FShip);
		Draw(200109, 1);
		Assert.Equal(0u, GManData.mPlayer.FShip);
		// The client's item count equals the server's, so no drawn item is missing or doubled.
		Assert.Equal(Player.mData.ItemAy.Length, GManData.mPlayer.ItemAy.Length);

		Host.Click("KachaLobby/BackBtn");
		RunUntil(() => TKachaLobbyManager.Self == null && MLobbyMap.sNowMapState == eMap.Lobby && Host.Find("MainUi_Down/KachaBtn") != null);
	}

	[Fact]
	public void AKindShortOfItsCostShowsItsBoxAndSendsNothing()
	{
		StartToLobby();
		Host.Click("MainUi_Down/KachaBtn");
		RunUntil(() => Host.Find("Kacha/CardPackageBtn") != null);
		Host.Click("Kacha/CardPackageBtn");
		RunUntil(() => Host.Find("Pack_1/Btn") != null);
		Host.Click("Pack_1/Btn");
		RunUntil(GoReady);
		// A pack's circle layout leaves its first icon upright.
		Assert.Equal(Quaternion.identity, TKachaLobbyManager.Self.mUI.transform.Find("Icon_0").localRotation);
		// A card pack has no check here: the server refuses it when the diamonds are short.
		Player.mData.KeepData.Diamond = 0;
		Host.Click("KachaLobby/KachaBtn");
		// The refusal box comes first, and its OK leads to a second box.
		ClickBoxOk(string.Format(UIText(200593), UIText(240401)));
		ClickBoxOk(UIText(200053));
		RunUntil(GoReady);

		// Diamonds go back up on the server, so any draw that got through would add items. The
		// count check at the end proves none did.
		Player.mData.KeepData.Diamond = 1000;
		int aItems = Player.mData.ItemAy.Length + Player.mData.EItemAy.Length;
		// Only the client's copy is lowered, so each kind below is refused by the client's own
		// check before anything is sent.
		GManData.mPlayer.Edicts = 0;
		GManData.mPlayer.FShip = 99;
		GManData.mPlayer.SMoney = 999;
		GManData.mPlayer.KeepData.Diamond = 149;
		GManData.mPlayer.GDNum2 = GManData.GetMoneyGodCount();
		// Each pair gives a draw kind and the id of the box text its shortfall shows.
		foreach (int[] aCheck in new[] { new[] { 1, 200766 }, new[] { 2, 200054 }, new[] { 3, 200055 }, new[] { 10, 200053 }, new[] { 25, 200184 } })
		{
			TKachaLobbyManager.Self.mUI.SetKachaKind(aCheck[0]);
			Host.Click("KachaLobby/KachaBtn");
			ClickBoxOk(UIText(aCheck[1]));
			RunUntil(GoReady);
		}
		// Frames are run so a stray message would have time to reach the server before the item
		// count is compared.
		Engine.RunFrames(30);
		Assert.Equal(aItems, Player.mData.ItemAy.Length + Player.mData.EItemAy.Length);
	}
}

/*
 * Checks award flows end to end: the helper card after a cleared battle, the daily login award,
 * the gift screen's diamond tiers, the material source panel and the tutorial panel. Tests click
 * UI paths by name and poll with RunUntil until a manager's static Self and its UI reach a state.
 * They also set or read mServer's account data and friend requests directly, to arrange a case or
 * to confirm what arrived.
 */
using UnityEngine;
using Xunit;

/// <summary>The helper card after a battle, the daily login award, the gift screen's awards, the material source panel and the tutorial.</summary>
public class AwardTests : GameTest
{
	/// <summary>Built (under the 2D anchor) and shown.</summary>
	static bool Shown(MBaseUI iUI)
	{
		// True only when the UI exists, has been given a parent and has its own active flag on;
		// activeSelf ignores parents, so a UI under a hidden parent still counts.
		return iUI != null && iUI.transform.parent != null && iUI.gameObject.activeSelf;
	}

	[Fact]
	public void AfterABattleWithAHelperWhoIsNoFriendTheCardShowsAndOkSendsTheRequest()
	{
		StartToLobby();
		TServerPlayer aZhao = mServer.mWorld.FindByName("Zhao");
		// The helper is built from the server's own player, so the ManID the request is later
		// stored under is that player's.
		GManData.mHelpFriendSoldier = new TFMonsterInfoData { Friend = TServerWorld.ToFriend(aZhao), FMonster = new TFMonsterData(1, 10, 0, 0, 0, 0, 0, 0, 0) };
		MGameSys.DoStartCoroutine(TMainUIManger.Self.mUI.OpenClearRewardUI());
		RunUntil(() => TAddFriendManager.Self != null && Shown(TAddFriendManager.Self.mUI));
		Assert.Equal("Zhao", Text("AddHelpFriend/Word_PlayerName"));
		Host.Click("AddHelpFriend/OkBtn");
		// Requests are keyed by the asked player's ManID and hold the askers' ManIDs, which is why
		// the next check looks up the helper's key for the local player.
		RunUntil(() => TClearRewardManager.Self == null && TAddFriendManager.Self == null && mServer.mFriendAskDic.ContainsKey(aZhao.mData.ManID));
		Assert.Contains(GManData.mPlayer.ManID, mServer.mFriendAskDic[aZhao.mData.ManID]);
	}

	[Fact]
	public void TheFirstLoginOfTheDayShowsTheLoginAwardUntilATapClosesIt()
	{
		StartServer();
		Host.Start();
		RunUntil(LoginAwardShown);
		MLoginAwardUI aUI = TLoginAwardManager.Self.mUI;
		Assert.True(aUI.FindChild("Day_1/Get").gameObject.activeSelf);
		Assert.False(aUI.FindChild("Day_2/Get").gameObject.activeSelf);
		// A click on the lobby's friend button while the award shows must leave the welcome state
		// and open no friend menu, as the last check confirms.
		Host.Click("MainUi_Down/FriendBtn");
		Assert.Equal(eLobby.Welcome, TMainUIManger.sLobbyState);
		Host.Click("DayAward");
		RunUntil(() => TLoginAwardManager.Self == null && TMainUIManger.sLobbyState == eLobby.None && !TMainUIManger.Self.mUI.mGreenBar.gameObject.activeSelf);
		Assert.Null(TFriendMenuManager.Self);
	}

	[Fact]
	public void EachDaysFirstLoginGivesThatDaysAward()
	{
		StartServer();
		StartGame();
		Assert.Equal("15000", Text("UpFrame/Coin/Word_Coin_Num"));
		// Moving the server account's award day back to yesterday makes the next login the first
		// of a new day, so the restart is given the next day's award.
		mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mAwardDay = System.DateTime.Today.AddDays(-1);
		Restart();
		Host.Click("UpFrame/PlayerName");
		RunUntil(() => Text("PlayerIDInfo/Word_Num_3") == "6000");
	}

	[Fact]
	public void NoLoginAwardIsDueAgainThatDayAfterARestart()
	{
		StartServer();
		StartGame();
		Restart();
		Assert.Equal(0, GManData.mLogitAward);
		Assert.NotNull(TWelcomeManager.Self);
		Assert.Null(TLoginAwardManager.Self);
	}

	[Fact]
	public void TheGiftScreenClaimsAReachedTierFromTheServerRefusesAnUnreachedOneAndTheButtonGoesWhenNoneIsLeft()
	{
		StartToLobby();
		Host.Click("MainUi_Up/UpBtn/GiftBtn");
		RunUntil(() => TAwardManager.Self != null && Shown(TAwardManager.Self.mUI));
		Assert.Equal("Login days 1: +10 diamonds", Text("Award_1/Word"));
		uint aDia = GManData.mPlayer.KeepData.Diamond;
		Host.Click("Award_1");
		// Diamonds run aDia+10 after the first tier, aDia+30 after the second claim and aDia+80 on
		// the server after the third, so the claims give 10, 20 and 50.
		RunUntil(() => GManData.mPlayer.KeepData.Diamond == aDia + 10);
		Assert.Equal("Login days 7: +30 diamonds", Text("Award_1/Word"));
		// The claimed tier leaves slot 1 to the day-7 one, which is not reached yet; its state
		// text is the same one the refusal box shows after the next click.
		Assert.Equal(TUITextManager.Self.GetUIText(304102), Text("Award_1/Word_State"));
		Host.Click("Award_1");
		RunUntil(() => Text("InfoBox/SystemFrame/Main_Word") == TUITextManager.Self.GetUIText(304102));
		Host.Click("InfoBox/SystemFrame/Button_2");
		Host.Click("Award_2");
		RunUntil(() => GManData.mPlayer.KeepData.Diamond == aDia + 30);
		Host.Click("Award_2");
		RunUntil(() => Text("Award_2/Word_State") == TUITextManager.Self.GetUIText(304103));
		Assert.Equal(aDia + 80, mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.KeepData.Diamond);
		Host.Click("MainUi_Title/BackBtn");
		RunUntil(() => TMainUIManger.sLobbyState == eLobby.None);
		Assert.Null(Host.Find("MainUi_Up/UpBtn/GiftBtn"));
	}

	/// <summary>The soldier list's fourth soldier's mix, whose kind needs material 1, and its material's source.</summary>
	void OpenSourceFromTheMix()
	{
		StartToLobby();
		foreach (string aPath in new[] { "MainUi_Down/SoldierBtn", "Soldier/Frame/Btn_3", "Grid/4", "SoldierInfo_2/Frame/PowerMixBtn", "PowerMix/Material" })
		{
			Host.Click(aPath);
			Engine.RunFrames(30);
		}
		RunUntil(() => TFindSourceManager.Self != null && Shown(TFindSourceManager.Self.mUI));
	}

	[Fact]
	public void TheSourcePanelListsAMaterialsWarsAndGoEntersTheFirst()
	{
		OpenSourceFromTheMix();
		Assert.Equal("1.YY War-Yellow Turban-YY War 1\n\n2.Special War-Special War".ToNewline(40), Text("FindSource/Word"));
		Host.Click("FindSource/Btn");
		RunUntil(() => Shown(TSecondWarManager.Self.mUI) && TMainUIManger.Self.mUI.mNowUI == TSecondWarManager.Self.mUI);
		// The war screen is opened on the material's two wars, the same two the panel lists.
		Assert.Equal(new[] { 30001, 30002 }, TSecondWarManager.Self.mUI.mWarIDAy);
		Assert.Equal(eLobby.War, TMainUIManger.sLobbyState);
	}

	[Fact]
	public void GoBelowTheFirstWarsReputationShowsTheBoxAndStays()
	{
		OpenSourceFromTheMix();
		// Requiring one more reputation than the player has makes the first war unreachable, so Go
		// answers with the box instead of entering.
		TFileYYWar.Self.FindWar(30001).RLM = GManData.mPlayer.Reputation + 1;
		Host.Click("FindSource/Btn");
		Assert.Equal(TUITextManager.Self.GetUIText(200187).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.False(TFindSourceManager.Self.mUI.gameObject.activeSelf);
		Engine.RunFrames(15);
		Assert.False(Shown(TSecondWarManager.Self.mUI));
	}

	/// <summary>A new account's game, up to its tutorial panel in the lobby.</summary>
	void StartToTutorialPanel()
	{
		StartServer();
		StartGame();
		RunUntil(() => TNewbieTeachMgr.Self != null && Shown(TNewbieTeachMgr.Self.mUI));
	}

	[Fact]
	public void ANewAccountsTutorialPanelShowsInTheLobbyAndHidesForTheSoldiersAndABattlesEndHidesGoFight()
	{
		StartToTutorialPanel();
		Assert.NotNull(Host.Find("UpBtn/GoFightBtn"));
		// FinishWar2 is called directly to play a battle's end without fighting one.
		TMainUIManger.Self.mUI.FinishWar2();
		Assert.Null(Host.Find("UpBtn/GoFightBtn"));
		Host.Click("MainUi_Down/SoldierBtn");
		Assert.False(TNewbieTeachMgr.Self.mUI.gameObject.activeSelf);
	}

	[Fact]
	public void TheGachaHidesTheTutorialPanelAndAfterACardPackEndsTheTutorialABattlesEndKeepsGoFight()
	{
		StartToTutorialPanel();
		Host.Click("MainUi_Down/KachaBtn");
		RunUntil(() => Host.Find("Kacha/CardPackageBtn") != null);
		Assert.False(TNewbieTeachMgr.Self.mUI.gameObject.activeSelf);
		Host.Click("Kacha/CardPackageBtn");
		RunUntil(() => Host.Find("CardPackage/Frame/Pack_2/Btn") != null);
		Host.Click("CardPackage/Frame/Pack_2/Btn");
		// Waits until the server's copy of the account has game mark 1 set, then restarts so the
		// client loads the account with it.
		RunUntil(() => GMark.Is(mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.GameMark, 1));
		Restart();
		Assert.Null(TNewbieTeachMgr.Self);
		TMainUIManger.Self.mUI.FinishWar2();
		Assert.NotNull(Host.Find("UpBtn/GoFightBtn"));
	}
}

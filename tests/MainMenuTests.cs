/*
 * Walks the lobby's main menu: each button opens its screen and back returns to an idle lobby. It
 * also checks the cases OpenUI ignores, the level box below the PVP level, the banner's two ways
 * of opening a page, the debug panel, the saved download setting, the cross-server PVP checks and
 * the marquee and badge. ActivityClick fetches the player data and waits until the client matches
 * the server before each click, so every check sees the server's latest values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu: each lobby button opens its screen, back returns, and OpenUI's rules.</summary>
public class MainMenuTests : GameTest
{
	static MMainUI UI
	{
		get { return TMainUIManger.Self.mUI; }
	}

	void OpenAndBack(string iButton, string iScreen)
	{
		// Click returns whether the path was found, and the button's path is given as the message
		// if it was not.
		Assert.True(Host.Click(iButton), iButton);
		RunUntil(() => Host.Find(iScreen) != null && UI.mNowUI != null && UI.mNowUI.name == iScreen);
		Engine.RunFrames(15);
		Assert.True(Host.Click("MainUi_Title/BackBtn"));
		// The lobby counts as back only when no screen is current, the state is None, the screen
		// is gone and both the green bar and the overlay are hidden.
		RunUntil(() => UI.mNowUI == null && TMainUIManger.sLobbyState == eLobby.None && Host.Find(iScreen) == null
			&& !UI.mGreenBar.gameObject.activeSelf && !TConnectManager.Self.mUI.gameObject.activeSelf);
	}

	[Fact]
	public void EachLobbyButtonOpensItsScreenAndBackReturnsToTheLobby()
	{
		StartToLobby();
		OpenAndBack("MainUi_Down/FightBtn", "MainWar");
		OpenAndBack("MainUi_Up/UpFrame/Other/OtherBtn", "CollectionMenu");
		OpenAndBack("MainUi_Down/KachaBtn", "Kacha");
		OpenAndBack("MainUi_Down/StoreBtn", "Store");
		OpenAndBack("MainUi_Up/UpBtn/PVPBtn", "PVP");
		OpenAndBack("MainUi_Up/UpBtn/GiftBtn", "Award");
		OpenAndBack("MainUi_Up/UpFrame/Coin", "WarPrize");
		Host.Click("MainUi_Up/UpFrame/Jewel");
		RunUntil(() => UI.mNowUI != null && UI.mNowUI.name == "JewelStore");
	}

	[Fact]
	public void OpenUIIgnoresTheOpenSectionOtherScenesTheGachaAndABlockingTeamEditor()
	{
		StartToLobby();
		Host.Click("MainUi_Down/FightBtn");
		RunUntil(() => UI.mNowUI != null);
		MBaseUI aWar = UI.mNowUI;
		// Clicking the same button again while its screen is open is ignored, so the same screen
		// stays current.
		Host.Click("MainUi_Down/FightBtn");
		Engine.RunFrames(30);
		Assert.Same(aWar, UI.mNowUI);

		eLobby aState = TMainUIManger.sLobbyState;
		// Each blocking flag is set only around a single OpenUI call and put back at once, so the
		// lobby state must be unchanged after both calls.
		MMapChanSys.Self.mScene = EScene.Game;
		UI.OpenUI(Host.Find("MainUi_Down/KachaBtn"));
		MMapChanSys.Self.mScene = EScene.Lobby;
		MLobbyMap.sNowMapState = eMap.Kacha;
		UI.OpenUI(Host.Find("MainUi_Down/KachaBtn"));
		MLobbyMap.sNowMapState = eMap.Lobby;
		Assert.Equal(aState, TMainUIManger.sLobbyState);

		MGameSys.DoStartCoroutine(TPVPTeamBuildManager.Init());
		RunUntil(() => TPVPTeamBuildManager.Self != null && TPVPTeamBuildManager.Self.mUI != null);
		TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
		// With the team editor showing and the team's first slot emptied, OpenUI is refused and
		// shows the box instead.
		GManData.mPlayer.PvPTeam[0] = 0;
		UI.OpenUI(Host.Find("MainUi_Down/KachaBtn"));
		Assert.Equal(aState, TMainUIManger.sLobbyState);
		Assert.Equal(TUITextManager.Self.GetUIText(200128).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
	}

	[Fact]
	public void BelowThePVPLevelThePVPButtonShowsTheLevelBox()
	{
		StartServer();
		mServer.mWorld.AddPlayer(CSystem.cDeviceUniqueIdentifier, "Low", CSystem.sLimitPVPLV - 1).mPassword = CSystem.cDeviceUniqueIdentifier.Reverse();
		StartGame();
		Assert.True(Host.Click("MainUi_Up/UpBtn/PVPBtn"));
		RunUntil(() => MLvEventBox.Self != null && MLvEventBox.Self.gameObject.activeSelf);
		Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200129), CSystem.sLimitPVPLV), Text("LvEventBox"));
		// Below the level the PVP manager is never created. Only the level box shows.
		Assert.Null(TPVPManager.Self);
	}

	[Fact]
	public void BannerListOpensInlinePagesInTheWebViewAndOthersOutside()
	{
		StartToLobby();
		Host.Click("MainUi_Up/UpBtn/Banner");
		// The first entry opens inside the app's web view, and the back button closes it.
		Host.Click("MainUi_Up/UpBtn/Banner#1");
		Assert.True(WebViewMgr.mIsWebViewOpen);
		Assert.Equal(CSystem.WebRoot + "Web/Event", WebViewMgr.instance.mUrl);
		Host.Click("MainMenu/BackBtn");
		Assert.False(WebViewMgr.mIsWebViewOpen);
		Host.Click("MainUi_Up/UpBtn/Banner");
		Host.Click("MainUi_Up/UpBtn/Banner#2");
		// The second entry opens outside the app, and its page is the last one handed to
		// EtceteraAndroid. The banner list is closed afterwards.
		Assert.Equal(CSystem.WebRoot + "Web/News", EtceteraAndroid.OpenedWebViews.Last());
		Assert.Null(Host.Find("MainUi_Up/UpBtn/Banner#1"));
	}

	[Fact]
	public void InDebugModeTheJewelOpensTheDebugPanelWhoseFieldsSetTheTestIDs()
	{
		// Statics are restored in the GameTest constructor, which runs before this line, so the
		// flag stays set for this test only.
		DefineCenter.sDebugMode = true;
		StartToLobby();
		Host.Click("MainUi_Up/UpFrame/Jewel/Jewel");
		// The typed value is stored as mSkillEffID only when the labelled button is pressed, and a
		// frame must run between the steps for the GUI to handle each input.
		GUI.Type(0, "123");
		Engine.Frame();
		GUI.Press("隊長技編號");
		Engine.Frame();
		Assert.Contains("[魔王技能回合]", GUI.LastDrawn);
		Assert.Equal(123, UI.mSkillEffID);
	}

	[Fact]
	public void DownloadSettingsOpenOnTheOtherScreenAndAreSaved()
	{
		StartToLobby();
		UI.OpenDownloadSettingUI();
		RunUntil(() => Host.Find("CollectionMenu/DataDownload") != null);
		// Opening the settings writes NeedOpen to DownloadSettingUI.xml under the test's save
		// folder.
		Assert.True(XmlSaveLoad<DownloadSettingUI>.LoadXml("DownloadSettingUI.xml").NeedOpen);
	}

	TServerPlayer Player
	{
		get { return mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier]; }
	}

	/// <summary>
	/// Clicks the activity button once the server's changed player data has come back; the box's
	/// text, or null when no box shows.
	/// </summary>
	string ActivityClick()
	{
		GMsgCommon.Send_GetPlayerData_Msg(0);
		// The three values compared are the ones the tests below change on the server, so the
		// click waits for the data that was just fetched.
		RunUntil(() => GManData.mPlayer.LV == Player.mData.LV && GManData.mPlayer.PvPTeamIDX == Player.mData.PvPTeamIDX && GManData.mPlayer.DSPVP.PVPOrder == Player.mData.DSPVP.PVPOrder);
		// Any box still open from the previous check is closed first, so the returned text is the
		// new one.
		MInfoBox.Self.CloseEvent();
		Engine.Frame();
		Host.Click("MainUi_Up/UpBtn/ActivityBtn");
		Engine.Frame();
		return MInfoBox.Self.gameObject.activeSelf ? Text("InfoBox/SystemFrame/Main_Word").Replace("\n", string.Empty) : null;
	}

	[Fact]
	public void CrossServerPVPChecksTheLevelTheTeamAndTheTimeWindow()
	{
		StartToLobby();
		GMark.Is(ref Player.mData.KeepData.EverMark, 3, true);
		Player.mData.LV = CSystem.sLimitCrossServerPVPLV - 1;
		Player.mData.PvPTeamIDX = 0;
		GManData.mSeverTime = new TDateTime(new System.DateTime(2026, 12, 13, 21, 10, 0));
		TActivityGiftTime.mActTime = 21.17f;
		GMsgPVP.mDSPVPIsOpen = true;
		// Below the level limit, the level box shows, with the limit filled in.
		Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200728), CSystem.sLimitCrossServerPVPLV), ActivityClick());
		Assert.Equal("PVPCircleBtn", UI.mActGiftBtnBG.spriteName);
		Player.mData.LV = CSystem.sLimitCrossServerPVPLV;
		// At the level limit but with team index 0, the team box shows.
		Assert.Equal(TUITextManager.Self.GetUIText(200729), ActivityClick());
		Player.mData.PvPTeamIDX = 1;
		MCrossServerPVPUI.mRule = 1;
		// Only the first four characters are compared.
		Assert.StartsWith(TUITextManager.Self.GetUIText(200730).Substring(0, 4), ActivityClick());
		GManData.mSeverTime = new TDateTime(new System.DateTime(2026, 12, 13, 21, 25, 0));
		Assert.Equal(TUITextManager.Self.GetUIText(200732), ActivityClick());
		Player.mData.DSPVP.PVPOrder = 3;
		// Once the server gives an order, no box shows and the DSPVP screen opens.
		Assert.Null(ActivityClick());
		RunUntil(() => UI.mNowUI != null && UI.mNowUI.name == "DSPVP");
	}

	[Fact]
	public void TheMarqueeScrollsItsLineAndTheBadgesFollowTheirCounts()
	{
		StartToLobby();
		Transform aLine = Host.Find("MainUi_System/Word").transform;
		float aStart = aLine.localPosition.x;
		RunFor(3f);
		// Three seconds move the line more than 50 units to the left.
		Assert.True(aLine.localPosition.x < aStart - 50f);
		UI.SetFriendNum(3);
		Assert.Equal("3", Text("MainUi_Down/FriendBtn/Word_1"));
		UI.SetFriendNum(0);
		// A count of zero removes the badge label instead of showing 0.
		Assert.Null(Host.Find("MainUi_Down/FriendBtn/Word_1"));
	}
}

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
		Assert.True(Host.Click(iButton), iButton);
		RunUntil(() => Host.Find(iScreen) != null && UI.mNowUI != null && UI.mNowUI.name == iScreen);
		Engine.RunFrames(15);
		Assert.True(Host.Click("MainUi_Title/BackBtn"));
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
	}

	[Fact]
	public void OpenUIIgnoresTheOpenSectionOtherScenesTheGachaAndABlockingTeamEditor()
	{
		StartToLobby();
		Host.Click("MainUi_Down/FightBtn");
		RunUntil(() => UI.mNowUI != null);
		MBaseUI aWar = UI.mNowUI;
		Host.Click("MainUi_Down/FightBtn");
		Engine.RunFrames(30);
		Assert.Same(aWar, UI.mNowUI);

		eLobby aState = TMainUIManger.sLobbyState;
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
		Assert.Null(TPVPManager.Self);
	}

	[Fact]
	public void BannerListOpensInlinePagesInTheWebViewAndOthersOutside()
	{
		StartToLobby();
		Host.Click("MainUi_Up/UpBtn/Banner");
		Host.Click("MainUi_Up/UpBtn/Banner#1");
		Assert.True(WebViewMgr.mIsWebViewOpen);
		Assert.Equal(CSystem.WebRoot + "Web/Event", WebViewMgr.instance.mUrl);
		Host.Click("MainMenu/BackBtn");
		Assert.False(WebViewMgr.mIsWebViewOpen);
		Host.Click("MainUi_Up/UpBtn/Banner");
		Host.Click("MainUi_Up/UpBtn/Banner#2");
		Assert.Equal(CSystem.WebRoot + "Web/News", EtceteraAndroid.OpenedWebViews.Last());
		Assert.Null(Host.Find("MainUi_Up/UpBtn/Banner#1"));
	}

	[Fact]
	public void InDebugModeTheJewelOpensTheDebugPanelWhoseFieldsSetTheTestIDs()
	{
		DefineCenter.sDebugMode = true;
		StartToLobby();
		Host.Click("MainUi_Up/UpFrame/Jewel/Jewel");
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
		Assert.True(XmlSaveLoad<DownloadSettingUI>.LoadXml("DownloadSettingUI.xml").NeedOpen);
	}
}

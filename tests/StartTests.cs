using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: the game boots, logs in to the server stand-in and shows the lobby.</summary>
public class StartTests : GameTest
{
	[Fact]
	public void StartLogsInAndShowsThePlayersDataInTheMainMenu()
	{
		StartToLobby();
		TServerPlayer aPlayer = mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier];
		Assert.Equal(aPlayer.mData.Name, Text("MainUi_Up/UpFrame/PlayerName/Word_PlayerName"));
		Assert.Equal("40/50", Text("MainUi_Up/UpFrame/STA/Word_STA_Num"));
		Assert.Equal("10000", Text("MainUi_Up/UpFrame/Coin/Word_Coin_Num"));
		Assert.True(Host.Find("MainUi_Down/FightBtn").activeInHierarchy);
		Assert.Contains("Player", Host.Show());
	}

	[Fact]
	public void WithoutTheServerTheOverlayRetriesAndThenShowsTheErrorBox()
	{
		Host.Start();
		RunUntil(() => TUITextManager.Self != null && Text("InfoBox/SystemFrame/Main_Word") == TUITextManager.Self.GetUIText(200063).ToNewline(28), 6000);
		Assert.True(Time.time > 20f);
		Assert.False(TConnectManager.Self.mUI.gameObject.activeSelf);
		Assert.Null(TMainUIManger.Self);
	}

	[Fact]
	public void PauseSchedulesTheNotificationsAndResumeCancelsThem()
	{
		StartToLobby();
		EtceteraAndroid.Scheduled.Clear();
		Engine.Pause(true);
		Assert.Equal(11, EtceteraAndroid.Scheduled.Count);
		Assert.True(File.Exists(Path.Combine(mSaveDir, "ScheduleNotification.xml")));
		Engine.Pause(false);
		Assert.Empty(EtceteraAndroid.Scheduled);
	}

	[Fact]
	public void QuittingSavesTheGameMarksAndTheSystemData()
	{
		StartToLobby();
		uint aManID = GManData.mPlayer.ManID;
		Engine.Quit();
		Assert.True(File.Exists(Path.Combine(mSaveDir, aManID + "GameMark.xml")));
		Assert.True(File.Exists(Path.Combine(mSaveDir, "GameSys.xml")));
	}
}

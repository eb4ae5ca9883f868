/*
 * Checks the start: reaching the lobby with the player's data, the notifications scheduled on
 * pause and on quit, the back key's quit question, and the save files written on quit. Host.Run
 * plays a script of commands and prints a UI dump for each show; splitting the output on
 * "UIRoot\n" gives the text before the first dump, then one piece per dump.
 */
using System;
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
	public void PauseSchedulesTheNotificationsAndResumeCancelsThem()
	{
		StartToLobby();
		StringWriter aOut = new StringWriter();
		// Paused after 20:00 (in a time zone where it is 21:00 now), every reminder is still to come.
		string aZone = Environment.GetEnvironmentVariable("TZ");
		// Hours to add to UTC to reach 21:00. Example: at 03 UTC, (18 % 24 + 24) % 24 = 18.
		int aOffset = ((21 - DateTime.UtcNow.Hour) % 24 + 24) % 24;
		// Etc/GMT names use the inverted sign, so "-6" is six hours ahead of UTC; offsets over 14
		// are written as the hours behind instead, so 18 becomes "+6", three minus six giving
		// 21:00.
		Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (aOffset > 14 ? "+" + (24 - aOffset) : "-" + aOffset));
		// Clears the cached local zone so DateTime.Now follows the new TZ.
		TimeZoneInfo.ClearCachedData();
		try
		{
			Assert.True(DateTime.Now.Hour >= 20);
			Host.Run(new StringReader("pause\nshow\nresume\nshow\n"), aOut);
		}
		finally
		{
			// Restored in finally so later tests get the old zone even when the assertion fails.
			Environment.SetEnvironmentVariable("TZ", aZone);
			TimeZoneInfo.ClearCachedData();
		}
		string[] aShown = aOut.ToString().Split("UIRoot\n");
		// The dump after pause lists 11 notifications and the one after resume lists none.
		Assert.Equal(11, aShown[1].Split('\n').Count(l => l.StartsWith("Notification ")));
		Assert.Contains(": " + TUITextManager.Self.GetUIText(200585) + " - ", aShown[1]);
		Assert.DoesNotContain(": in -", aShown[1]);
		Assert.DoesNotContain("Notification ", aShown[2]);
	}

	[Fact]
	public void TheBackKeyAsksBeforeQuittingCancelGoesOnAndOkSchedulesTheNotificationsAndQuits()
	{
		StartToLobby();
		StringWriter aOut = new StringWriter();
		Host.Run(new StringReader("back\nframes 10\nshow\nclick InfoBox/SystemFrame/Button_1\nframes 10\nshow\n"
			+ "back\nframes 10\nclick InfoBox/SystemFrame/Button_2\nshow\n"), aOut);
		string[] aShown = aOut.ToString().Split("UIRoot\n");
		// Three pieces: the text before the first dump and two dumps; the show after OK prints
		// nothing, as the game has quit.
		Assert.Equal(3, aShown.Length);
		Assert.Contains("\"" + TUITextManager.Self.GetUIText(200410) + "\"", aShown[1]);
		Assert.DoesNotContain(TUITextManager.Self.GetUIText(200410), aShown[2]);
		// OK schedules the same 11 notifications as a pause.
		Assert.Equal(11, EtceteraAndroid.Scheduled.Count);
	}

	[Fact]
	public void QuittingSavesTheGameMarksAndTheSystemData()
	{
		StartToLobby();
		uint aManID = GManData.mPlayer.ManID;
		byte aMark = GManData.mPlayer.GameMark;
		Engine.Quit();
		// Quitting writes the game mark file named by ManID and the system file holding the
		// account and ManID.
		GGameMark.TGameMarkSave aMarkSave = XmlSaveLoad<GGameMark.TGameMarkSave>.LoadXml(aManID + "GameMark.xml");
		Assert.Equal(aManID, aMarkSave.ManID);
		Assert.Equal(aMark, aMarkSave.GameMark);
		GGameSysData.TGameSysSave aSysSave = XmlSaveLoad<GGameSysData.TGameSysSave>.LoadXml("GameSys.xml");
		Assert.Equal(CSystem.cDeviceUniqueIdentifier, aSysSave.Account);
		Assert.Equal(aManID, aSysSave.ManID);
	}
}

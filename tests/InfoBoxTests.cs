/*
 * Builds message boxes straight through MInfoBox and clicks their buttons, to check which callback
 * each button runs, which buttons each box type shows and which type closes on a tap. A request
 * sent against a server whose game port is shut goes through the connection overlay, three failed
 * links and then the error box, whose OK tries again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Message boxes (MInfoBox) and the connection overlay (MConnect).</summary>
public class InfoBoxTests : GameTest
{
	static TInfoBoxData Box(eBoxType iType, TOnEvent iOk, TOnEvent iCancel, TOnEvent iMiddle)
	{
		// Every box gets the same texts and flags, so the tests differ only by box type and
		// callbacks.
		return new TInfoBoxData(iType, "Yes", "No", "Title", "Content", iOk, iCancel, true, true, true, "Maybe", iMiddle);
	}

	static bool Shown(string iPath)
	{
		return Host.Find("InfoBox/SystemFrame/" + iPath) != null;
	}

	[Fact]
	public void ATwoButtonBoxCallsTheCallbackOfTheButtonPressedAndCloses()
	{
		StartToLobby();
		string aCalled = null;
		MInfoBox.Self.ShowBox(Box(eBoxType.TwoBtn, () => aCalled = "ok", () => aCalled = "cancel", null));
		Engine.RunFrames(10);
		Assert.Equal("Title", Text("InfoBox/SystemFrame/Title_Word"));
		// Button_1 runs the cancel callback and Button_2 the ok one. The callback has run by the
		// time Click returns, before any frame.
		Host.Click("InfoBox/SystemFrame/Button_1");
		Assert.Equal("cancel", aCalled);
		Engine.RunFrames(10);
		Assert.False(MInfoBox.Self.gameObject.activeSelf);
		MInfoBox.Self.ShowBox(Box(eBoxType.TwoBtn, () => aCalled = "ok", () => aCalled = "cancel", null));
		Host.Click("InfoBox/SystemFrame/Button_2");
		Assert.Equal("ok", aCalled);
	}

	[Fact]
	public void EachBoxKindShowsItsButtonsAndOnlyTheButtonlessOneClosesOnATap()
	{
		StartToLobby();
		string aCalled = null;
		MInfoBox.Self.ShowBox(Box(eBoxType.ThreeBtn, null, null, () => aCalled = "middle"));
		Assert.True(Shown("Button_1") && Shown("Button_2") && Shown("Button_3"));
		Host.Click("InfoBox/SystemFrame/Button_3");
		Assert.Equal("middle", aCalled);
		Engine.RunFrames(10);
		MInfoBox.Self.ShowBox(Box(eBoxType.OnlyBtn, null, null, null));
		Assert.True(Shown("Button_2") && !Shown("Button_1") && !Shown("Button_3"));
		// A tap on the backdrop leaves the one-button box open. Only the buttonless box below
		// closes this way.
		Host.Click("InfoBox/SystemFrame/BlackFrame");
		Engine.RunFrames(10);
		Assert.True(MInfoBox.Self.gameObject.activeSelf);
		MInfoBox.Self.ShowBox(Box(eBoxType.NoBtn, null, null, null));
		Assert.False(Shown("Button_1") || Shown("Button_2") || Shown("Button_3"));
		Host.Click("InfoBox/SystemFrame/BlackFrame");
		Engine.RunFrames(10);
		Assert.False(MInfoBox.Self.gameObject.activeSelf);
	}

	[Fact]
	public void WithTheServerStoppedARequestRetriesThreeTimesAndThenShowsTheErrorBox()
	{
		StartToLobby();
		mServer.Stop();
		// The server's web side answers again, with the server full, while its game port stays shut.
		int aPort = CSystem.sServerPort;
		CSystem.sServerPort = FreePort();
		mServer = new GameServer { mStatus = "0" };
		mServer.Start();
		CSystem.sServerPort = aPort;
		RunUntil(() => !GSocketMsg.sIsConnect);
		Debug.Lines.Clear();
		// Any request starts the connection, so a store message is enough to begin the retries.
		GMsgStore.Send_AddSTA_Msg(0);
		Engine.RunFrames(5);
		// The overlay shows within five frames and stays up while the links are being retried.
		Assert.True(TConnectManager.Self.mUI.gameObject.activeSelf);
		RunUntil(() => MInfoBox.Self.gameObject.activeSelf, 6000);
		Assert.Equal(TUITextManager.Self.GetUIText(200063).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		// Exactly three failed links come before the box, and the overlay is gone once the box
		// shows.
		Assert.Equal(3, Debug.Lines.Count(l => l == "GSocket: link failed"));
		Assert.False(TConnectManager.Self.mUI.gameObject.activeSelf);
		// OK tries again, and the next box tells the status that the first one fetched.
		Host.Click("InfoBox/SystemFrame/Button_2");
		RunUntil(() => Text("InfoBox/SystemFrame/Main_Word") == TUITextManager.Self.GetUIText(200530).ToNewline(28), 6000);
	}
}

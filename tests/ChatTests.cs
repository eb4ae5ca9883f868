/*
 * Checks the chat end to end: the game sends and receives through mServer, while a second player
 * is a raw TCP socket that logs in and chats by writing packets built with TPacket. Tests also
 * push TChatData straight into GMsgChat to fill the lists, then read MChatUI's static lists and
 * the labels on screen. OtherHears blocks on that socket until a given line reaches it, which lets
 * a test wait for the server to have handled a line before its next step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The chat: opened from the lobby, its lines go through the server stand-in to every
/// game; another player is a plain socket here.</summary>
public class ChatTests : GameTest
{
	Socket mOther;
	/// <summary>
	/// Bytes read from the other socket but not yet unpacked, kept between calls to OtherHears.
	/// </summary>
	readonly List<byte> mOtherIn = new List<byte>();

	public override void Dispose()
	{
		if (mOther != null) mOther.Close();
		base.Dispose();
	}

	void OpenChat()
	{
		Host.Click("MainUi_System");
		RunUntil(() => Host.Find("Chat/Up/EnterBtn") != null);
	}

	void Say(string iText)
	{
		Host.Type("Chat/Up/InputWord", iText);
		Host.Click("Chat/Up/EnterBtn");
	}

	/// <summary>Another player logs in; gives the name.</summary>
	string Other()
	{
		// With the ten second receive timeout, a line that never comes makes Receive throw instead
		// of blocking forever.
		mOther = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 10000 };
		mOther.Connect(CSystem.sServerIP, CSystem.sServerPort);
		TPacket.PushString("other");
		TPacket.PushString(string.Empty);
		// The pushed strings, the account name and then an empty one, are taken up by the next
		// Pack along with the action and message code.
		mOther.Send(TPacket.Pack((byte)EClient2Act.Login, GMsgLogin.cLogin));
		RunUntil(() => mServer.Clients.Any(c => c.mPlayer != null && c.mPlayer.mAccount == "other"));
		return mServer.mWorld.mAccountDic["other"].mData.Name;
	}

	void OtherSays(string iText, eChatChannel iChannel = eChatChannel.World, string iTarget = "")
	{
		// Fields go channel byte, text, target name; the target stays empty for world and system
		// lines.
		TPacket.PushByte((byte)iChannel);
		TPacket.PushString(iText);
		TPacket.PushString(iTarget);
		mOther.Send(TPacket.Pack((byte)EClient2Act.Chat, GMsgChat.cChat));
	}

	/// <summary>Reads the other player's socket until the line iText reaches him.</summary>
	void OtherHears(string iText)
	{
		byte[] aBuffer = new byte[8192];
		TNetMsg aMsg;
		while (true)
		{
			while (TPacket.Unpack(mOtherIn, out aMsg))
			{
				// The leading byte and string of each message are read and dropped so that the
				// next string read is the line's text.
				aMsg.GetMsgToByte();
				aMsg.GetMsgToString();
				if (aMsg.Act == (byte)EClient2Act.Chat && aMsg.GetMsgToString() == iText)
					return;
			}
			mOtherIn.AddRange(aBuffer.Take(mOther.Receive(aBuffer)));
		}
	}

	static string[] Lines(List<TChatData> iList)
	{
		return iList.Select(d => d.ChatStr).ToArray();
	}

	[Fact]
	public void ALineSentComesBackAndShowsInTheWorldListWithTheName()
	{
		StartToLobby();
		OpenChat();
		Assert.Equal(TUITextManager.Self.GetUIText(10185), Text("Chat/Up/Word_Title"));
		Say("hello all");
		RunUntil(() => Text("Chat/Frame/0/Word_Talk") == "hello all");
		Assert.Equal(GManData.mPlayer.Name, Text("Chat/Frame/0/Word_Name"));
		Host.Click("Chat/Up/BackBtn");
		Assert.False(MGameSys.Self.mChatRoot.activeSelf);
		Assert.True(Host.Find("MainUi_Down/FightBtn").activeInHierarchy);
	}

	[Fact]
	public void BlankLinesAndPrivateLinesWithoutANameAreNotSentAndLongLinesAreCut()
	{
		StartToLobby();
		OpenChat();
		// A blank line and a private line with no chosen recipient both go unsent, so the long
		// line is the only one in the lists.
		Say("    ");
		Host.Click("Chat/Down/SecretBtn");
		Say("to nobody");
		Host.Click("Chat/Down/WorldBtn");
		Host.Type("Chat/Up/InputWord", new string('a', 100));
		Engine.Frame();
		// 100 typed characters leave 87 in the field after one frame, and the cut text is what is
		// sent.
		Assert.Equal(87, TChatMgr.Self.mChatUI.mInput.text.Length);
		Host.Click("Chat/Up/EnterBtn");
		RunUntil(() => MChatUI.mWorldDataList.Count > 0);
		Assert.Equal(new[] { new string('a', 87) }, Lines(MChatUI.mWorldDataList));
		Assert.Empty(MChatUI.mPrivateDataList);
	}

	[Fact]
	public void TheListsKeepTheirCountsAndTheChannelButtonsSwitchThem()
	{
		StartToLobby();
		OpenChat();
		for (int i = 0; i < 120; i++)
		{
			GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "w" + i, string.Empty, 7, 0, 0, 0));
			GMsgChat.Add_TChatData(new TChatData(eChatChannel.System, string.Empty, "s" + i, string.Empty, 0, 0, 0, 0));
			GMsgChat.Add_TChatData(new TChatData(eChatChannel.Private, "Zhang", "p" + i, GManData.mPlayer.Name, 8, 0, 0, 0));
			GMsgChat.Add_TChatData(new TChatData(eChatChannel.Group, string.Empty, string.Empty, "g" + i, (uint)(10 + i), 1, 0, 0));
		}
		// 120 lines of each channel meet caps of 100, 50, 50 and 30: the world list keeps its
		// newest 100, so its first entry is w20.
		Assert.Equal(new[] { 100, 50, 50, 30 }, new[] { MChatUI.mWorldDataList, MChatUI.mSystemDataList, MChatUI.mPrivateDataList, MChatUI.mGroupDataList }.Select(l => l.Count));
		Assert.Equal("w20", MChatUI.mWorldDataList[0].ChatStr);
		Engine.Frame();
		// Row 19 holds the newest world line and row 49 the newest system line, each channel in
		// its own frame.
		Assert.Equal("w119", Text("Chat/Frame/19/Word_Talk"));
		Host.Click("Chat/Down/SystemBtn");
		Engine.Frame();
		Assert.Equal("s119", Text("Chat/SystemFrame/49/Word_Talk"));
		Assert.Null(Host.Find("Chat/Frame/19"));
		Host.Click("Chat/Down/SecretBtn");
		Engine.Frame();
		Assert.Equal("p119", Text("Chat/PrivateFrame/49/Word_Talk"));
		Assert.Equal("Zhang", Text("Chat/SecretChat/FriendBtn/Word"));
		Assert.Equal(TUITextManager.Self.GetUIText(10186), Text("Chat/Up/Word_Title"));
	}

	[Fact]
	public void LinesArrivingWhileAPictureLoadsEachTakeTheirOwnBubble()
	{
		StartToLobby();
		OpenChat();
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "a", string.Empty, 7, 1, 0, 0));
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Zhang", "b", string.Empty, 8, 2, 0, 0));
		Engine.RunFrames(5);
		Assert.Equal(new[] { "a", "b" }, new[] { Text("Chat/Frame/0/Word_Talk"), Text("Chat/Frame/1/Word_Talk") });
		Assert.NotNull(Host.Find("Chat/Frame/0/PlusBtn"));

		// With the list full, the next line drops the oldest while the line before it loads its
		// picture: that line keeps its own picture, not the GM's of the line after it.
		for (int i = 0; i < 98; i++)
			GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "w" + i, string.Empty, 7, 0, 0, 0));
		// a, b and 98 more fill the world list's 100; c then pushes out a and d pushes out b.
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "c", string.Empty, 7, 1, 0, 0));
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "GM", "d", string.Empty, 9, 10023, 0, 0));
		Engine.RunFrames(5);
		Assert.Equal("c", Text("Chat/Frame/0/Word_Talk"));
		Assert.NotNull(Host.Find("Chat/Frame/0/PlusBtn/Pic"));
	}

	[Fact]
	public void WorldLinesWithPicturesReceivedOnAnotherChannelAreAllPlacedOnTheWorldChannel()
	{
		StartToLobby();
		OpenChat();
		Host.Click("Chat/Down/SystemBtn");
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "a", string.Empty, 7, 1, 0, 0));
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Zhang", "b", string.Empty, 8, 2, 0, 0));
		Host.Click("Chat/Down/WorldBtn");
		Engine.RunFrames(5);
		// Lines added while the system tab showed are laid out on the return to world, the two
		// picture bubbles at y -390 and -530, 140 apart.
		Assert.Equal(new[] { -390f, -530f }, new[] { Host.Find("Chat/Frame/0").transform.localPosition.y, Host.Find("Chat/Frame/1").transform.localPosition.y });
		Assert.Equal("b", Text("Chat/Frame/1/Word_Talk"));
	}

	[Fact]
	public void ABlockedNamesLinesStopShowingUntilItIsUnblocked()
	{
		StartToLobby();
		OpenChat();
		string aName = Other();
		OtherSays("one");
		RunUntil(() => Host.Find("Chat/Frame/0/PlusBtn") != null);
		Host.Click("Chat/Up/LockBtn");
		// In lock mode a tap on a line's PlusBtn blocks its sender, and the info box confirms it.
		Host.Click("Chat/Frame/0/PlusBtn");
		Assert.Equal(TUITextManager.Self.GetUIText(200278), Text("InfoBox/SystemFrame/Main_Word"));
		OtherSays("two");
		OtherHears("two");
		// OtherHears returns once the server has sent two back to its sender; ten frames then let
		// this game take it in before the unblock.
		Engine.RunFrames(10);
		Host.Click("Chat/Up/UnlockBtn");
		Assert.Equal(aName, Text("ChatUnlock/Frame/Name_0/Word"));
		Host.Click("ChatUnlock/Frame/Name_0");
		Assert.Empty(MChatUI.mLockFriendList);
		OtherSays("three");
		RunUntil(() => MChatUI.mWorldDataList.Count == 2);
		// two, sent while blocked, is missing, while one from before the block stays.
		Assert.Equal(new[] { "one", "three" }, Lines(MChatUI.mWorldDataList));
	}

	[Fact]
	public void PrivateHistoryAndBlockListAreSavedAndBackAfterARestart()
	{
		StartToLobby();
		OpenChat();
		string aName = Other();
		OtherSays("hi");
		RunUntil(() => Host.Find("Chat/Frame/0/PlusBtn") != null);
		// Tapping the other player's line picks that player as the private recipient, so psst goes
		// out as a private line.
		Host.Click("Chat/Frame/0");
		Say("psst");
		OtherHears("psst");
		RunUntil(() => Text("Chat/PrivateFrame/0/Word_Talk") == "psst");
		Host.Click("Chat/Down/WorldBtn");
		Host.Click("Chat/Up/LockBtn");
		Host.Click("Chat/Frame/0/PlusBtn");
		Restart();
		Assert.Equal(aName, MChatUI.mLockFriendList.Single().Name);
		OpenChat();
		Host.Click("Chat/Up/UnlockBtn");
		Host.Click("ChatUnlock/Frame/Name_0");
		OtherSays("back", eChatChannel.Private, GManData.mPlayer.Name);
		RunUntil(() => MChatUI.HaveNewMsg());
		Host.Click("Chat/Down/SecretBtn");
		// The private tab shows the psst saved before the restart ahead of the new reply.
		Assert.Equal("psst", Text("Chat/PrivateFrame/0/Word_Talk"));
		Assert.Equal("back", Text("Chat/PrivateFrame/1/Word_Talk"));
		Assert.Equal(aName, Text("Chat/SecretChat/Word_Name"));
	}

	[Fact]
	public void ThePrivateTabOpenedOnUnreadMailAsksTheSenderForFriendship()
	{
		StartToLobby();
		OpenChat();
		string aName = Other();
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.World, "Guan", "hi", string.Empty, 7, 0, 0, 0));
		Host.Click("Chat/Frame/0");
		// The world tab is shown again so the private line arrives as unread mail.
		Host.Click("Chat/Down/WorldBtn");
		OtherSays("psst", eChatChannel.Private, GManData.mPlayer.Name);
		RunUntil(() => MChatUI.HaveNewMsg());
		Host.Click("Chat/Down/SecretBtn");
		Assert.Equal(aName, Text("Chat/SecretChat/Word_Name"));
		// The up bar's PlusBtn on the private tab asks the shown sender for friendship; the server
		// files the request under that player's ManID.
		Host.Click("Chat/Up/PlusBtn");
		uint aOther = mServer.mWorld.mAccountDic["other"].mData.ManID;
		RunUntil(() => mServer.mFriendAskDic.ContainsKey(aOther) && mServer.mFriendAskDic[aOther].Contains(GManData.mPlayer.ManID));
	}

	[Fact]
	public void AnotherPlayersLinesShowInTheLobbyStripAndLightTheChatIcon()
	{
		StartToLobby();
		string aName = Other();
		OtherSays("one");
		OtherSays("two");
		RunUntil(() => Text("MainUi_System/Word") == aName + ": two");
		// The strip's label shows the newest line with the sender's name in front, and mWordAy[1]
		// shows the one before it.
		Assert.Equal(aName + ": one", MMainUI.mWordAy[1].text);
		Assert.True(MMainUI.mWordAy[1].gameObject.activeSelf);
		Assert.True(Host.Find("MainUi_System/Light").activeSelf);
	}

	[Fact]
	public void ASystemLineScrollsAcrossTheLobbyAsTheImportantMessage()
	{
		StartToLobby();
		Other();
		OtherSays("news", eChatChannel.System);
		TextMesh aLine = null;
		RunUntil(() => (aLine = Host.Find("MainUi_System").GetComponentsInChildren<TextMesh>().FirstOrDefault(t => t.text == "news")) != null);
		float aStart = aLine.transform.localPosition.x;
		Engine.RunFrames(30);
		Assert.True(aLine.transform.localPosition.x < aStart - 50f);
	}
}

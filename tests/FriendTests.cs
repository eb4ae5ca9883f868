/*
 * Opens the friend search from the lobby and checks what each input leads to. A found player shows
 * a result whose OK sends a request. The id mode keeps digits only. An empty field, the player's
 * own name and an unknown name each end without a result screen. A search sent while the
 * connection is down goes out after a reconnect. The tests also cover the back path and the
 * request count at login. OpenSearch waits for each screen before clicking on. Search only types
 * and clicks, so callers wait for the outcome themselves.
 */
using UnityEngine;
using Xunit;

/// <summary>Friends: the menu, the search by name or id, the result and the friend request.</summary>
public class FriendTests : GameTest
{
	void OpenSearch()
	{
		StartToLobby();
		Host.Click("MainUi_Down/FriendBtn");
		RunUntil(() => Host.Find("Friend/Frame/SearchBtn") != null);
		Host.Click("Friend/Frame/SearchBtn");
		RunUntil(() => Host.Find("FriendSearch/Frame/Input") != null);
	}

	void Search(string iText)
	{
		Host.Type("FriendSearch/Frame/Input", iText);
		Host.Click("FriendSearch/Frame/SearchBtn");
	}

	[Fact]
	public void SearchingANameShowsThePlayerAndOkSendsTheRequest()
	{
		OpenSearch();
		Assert.Contains("Friends: 2", Text("Friend/Frame/Scroll View/Label"));
		// The search starts in id mode, which keeps digits only, as the id test shows. The title's
		// right button is clicked so that a name can be typed.
		Host.Click("MainUi_Title/RightBtn");
		Search("Zhao");
		RunUntil(() => Host.Find("FriendSearchEnd/OkBtn") != null);
		Assert.Equal("Zhao", Text("FriendSearchEnd/Frame/Word_PlayerName"));
		Assert.Equal("30", Text("FriendSearchEnd/Frame/Word_Rank_Num"));
		Assert.Equal("Monster_1", Host.Find("FriendSearchEnd/Frame/Rival/Pic").GetComponents<UISprite>()[0].spriteName);
		Host.Click("FriendSearchEnd/OkBtn");
		RunUntil(() => MInfoBox.Self.gameObject.activeSelf);
		// The box text is compared in its ToNewline(28) form, the way the box lays it out.
		Assert.Equal(TUITextManager.Self.GetUIText(200081).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		uint aZhao = mServer.mWorld.FindByName("Zhao").mData.ManID;
		// The server's request list is keyed by the receiver's id and holds the ids of those who
		// asked, so the player's id under Zhao's key is the sent request.
		Assert.Contains(GManData.mPlayer.ManID, mServer.mFriendAskDic[aZhao]);
	}

	[Fact]
	public void TheIDModeTakesDigitsOnlyAndFindsThePlayerOfThatID()
	{
		OpenSearch();
		uint aGuan = mServer.mWorld.FindByName("Guan").mData.ManID;
		// Letters around the id are dropped from the field. For example, "x1005y" leaves "1005",
		// and that id finds Guan.
		Search("x" + aGuan + "y");
		Assert.Equal(aGuan.ToString(), TFriendSearchManager.Self.mUI.mInput.text);
		RunUntil(() => Host.Find("FriendSearchEnd/OkBtn") != null);
		Assert.Equal("Guan", Text("FriendSearchEnd/Frame/Word_PlayerName"));
	}

	[Fact]
	public void AnEmptyFieldTheOwnNameAndAnUnknownNameSendNoRequestOrShowTheirBox()
	{
		OpenSearch();
		Host.Click("MainUi_Title/RightBtn");
		Search(string.Empty);
		// After 30 frames there is still no result flag, so an empty field sends nothing.
		Engine.RunFrames(30);
		Assert.False(GMsgFriend.Self.mbFriendSearchResultArrive);
		Search(GManData.mPlayer.Name);
		// Searching for the player's own name shows its box at once, with no wait, and again no
		// result arrives.
		Assert.Equal(TUITextManager.Self.GetUIText(200075).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.False(GMsgFriend.Self.mbFriendSearchResultArrive);
		MInfoBox.Self.CloseInfoBox();
		// The box is closed and frames are run so the next check sees a new box, not this one.
		Engine.RunFrames(10);
		Search("Nobody");
		// For an unknown name a result does arrive, but a box shows in place of the result screen.
		RunUntil(() => GMsgFriend.Self.mbFriendSearchResultArrive && MInfoBox.Self.gameObject.activeSelf);
		Assert.Equal(TUITextManager.Self.GetUIText(200077).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.Null(Host.Find("FriendSearchEnd/OkBtn"));
	}

	[Fact]
	public void ASearchMadeWhileTheServerIsDownIsSentOnceARetryReconnectsAndNoBoxFollows()
	{
		OpenSearch();
		Host.Click("MainUi_Title/RightBtn");
		mServer.Stop();
		// The client must notice the drop first, so that the search starts from a closed
		// connection.
		RunUntil(() => !GSocketMsg.sIsConnect);
		Debug.Lines.Clear();
		Search("Zhao");
		// At least one link attempt must fail before the server comes back, so the search is known
		// to have waited for a retry.
		RunUntil(() => Debug.Lines.Contains("GSocket: link failed"), 6000);
		// The new server listens on the same port, because CSystem.sServerPort is unchanged, so
		// the retry reaches it and sends the held search.
		StartServer();
		RunUntil(() => Host.Find("FriendSearchEnd/OkBtn") != null, 6000);
		Assert.Equal("Zhao", Text("FriendSearchEnd/Frame/Word_PlayerName"));
		RunFor(30);
		// After 30 more frames there is no overlay and no box left, and the connection stays up.
		Assert.False(TConnectManager.Self.mUI.gameObject.activeSelf);
		Assert.False(MInfoBox.Self.gameObject.activeSelf);
		Assert.True(GSocketMsg.sIsConnect);
	}

	[Fact]
	public void BackGoesToTheMenuThenToTheLobbyAndTheMenuOpensAgain()
	{
		OpenSearch();
		Host.Click("MainUi_Title/BackBtn");
		RunUntil(() => Host.Find("FriendSearch") == null);
		// The first back closes only the search screen, leaving the friend menu as the current
		// screen.
		Assert.Same(TFriendMenuManager.Self.mUI, TMainUIManger.Self.mUI.mNowUI);
		Host.Click("MainUi_Title/BackBtn");
		RunUntil(() => TMainUIManger.sLobbyState == eLobby.None);
		// The second back returns to the lobby and drops the menu manager, so the later click must
		// build it again.
		Assert.Null(TFriendMenuManager.Self);
		Assert.Null(TMainUIManger.Self.mUI.mNowUI);
		Host.Click("MainUi_Down/FriendBtn");
		RunUntil(() => Host.Find("Friend/Frame/SearchBtn") != null);
		Assert.Same(TFriendMenuManager.Self.mUI, TMainUIManger.Self.mUI.mNowUI);
	}

	[Fact]
	public void RequestsReceivedShowAsTheFriendButtonsCountAtTheNextLogin()
	{
		StartToLobby();
		// The request list is written on the server before Restart, and the badge reads it at
		// login.
		mServer.mFriendAskDic[GManData.mPlayer.ManID] = new System.Collections.Generic.List<uint> { mServer.mWorld.FindByName("Guan").mData.ManID, mServer.mWorld.FindByName("Zhao").mData.ManID };
		Restart();
		Assert.Equal("2", Text("MainUi_Down/FriendBtn/Word_1"));
	}
}

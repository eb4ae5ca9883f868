/*
 * Covers the Play168 sign-in and payment answers, analytics logging, the update offer at login,
 * and the countdown labels of the noon activity, the online award and the cross-server PVP
 * cooldown. Info box text is compared with UI texts by ID through Box, which strips the line
 * breaks the box inserts when wrapping. The Play168 tests set the define kind before StartToLobby
 * so the game starts with that kind.
 */
using UnityEngine;
using Xunit;

/// <summary>Platform services and timers: Play168 sign-in and payment, analytics, the update check,
/// the activity countdowns and the cross-server PVP cooldown.</summary>
public class PlatformTests : GameTest
{
	/// <summary>
	/// Returns null when the box has no text; otherwise removes every line break so a wrapped
	/// message equals its unwrapped UI text.
	/// </summary>
	static string Box()
	{
		string aText = Text("InfoBox/SystemFrame/Main_Word");
		return aText == null ? null : aText.Replace("\n", string.Empty);
	}

	static string UIText(int iID)
	{
		return TUITextManager.Self.GetUIText(iID);
	}

	void StartPlay168()
	{
		// Must be set before StartToLobby, since the game reads the kind as it starts.
		DefineCenter.sDefineKind = eDefineKind.Puzzle_Android_TWPlay168;
		StartToLobby();
	}

	[Fact]
	public void Play168SignInGivesTheMemberAndAPaymentAnswersUnpaidWithTheFailureBox()
	{
		StartPlay168();
		MPlay168Connector.Login();
		Assert.Equal(Play168Activity.MemberId, MPlay168Connector.memberId);
		// An unpaid answer shows failure text 200605 and leaves no order kept for a resend.
		MPlay168Connector.Pay("Diamonds", "60 diamonds", "dia60", 1.99f, "USD", "A1");
		Engine.RunFrames(10);
		Assert.Equal(UIText(200605), Box());
		Assert.False(MPlay168Connector.Connector.CheckExistOrder());
		// With a login error set, the next login shows text 200597 instead of signing in.
		Play168Activity.LoginError = "E001";
		MPlay168Connector.Login();
		Engine.RunFrames(10);
		Assert.Equal(UIText(200597), Box());
	}

	[Theory]
	[InlineData("0", 200604, false)]
	[InlineData("1", 200058, false)]
	[InlineData("2", 200399, false)]
	[InlineData("3", 200058, true)]
	public void AKeptOrderIsSentWithItsHashAndEachAnswerDoesItsPart(string iAnswer, int iTextID, bool iKept)
	{
		// Answers "0", "1" and "2" each show their text and drop the kept order; "3" shows text
		// 200058 and keeps it.
		StartPlay168();
		mServer.mPayAnswer = iAnswer;
		// Writing the order file is what makes CheckExistOrder see a kept order for ReSend to
		// send.
		XmlSaveLoad<MPlay168Connector.Play168Order>.SaveXML("Play168OrderBack.xml", new MPlay168Connector.Play168Order { orderId = "A1", amount = 1.99 });
		Assert.True(MPlay168Connector.Connector.CheckExistOrder());
		MPlay168Connector.Connector.ReSend();
		string aText = (iAnswer == "9" ? iAnswer : string.Empty) + UIText(iTextID);
		RunUntil(() => Box() == aText && MPlay168Connector.Connector.CheckExistOrder() == iKept);
		// Ten more frames confirm that the text and the order state stay as they were once
		// reached.
		Engine.RunFrames(10);
		Assert.Equal(aText, Box());
		Assert.Equal(iKept, MPlay168Connector.Connector.CheckExistOrder());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheFightButtonLogsItsAnalyticsEventOnlyWhenAnalyticsAreOn(bool iOn)
	{
		DefineCenter.sOpenFlurry = iOn;
		// Cleared before start so the checks below count only this run's entries.
		FlurryAndroid.Log.Clear();
		StartToLobby();
		Host.Click("MainUi_Down/FightBtn");
		Assert.Equal(iOn, FlurryAndroid.Log.Contains("logEvent: " + DefineCenter.sProductName + "DPK_CilckFightBtn (timed)"));
		// When analytics are off, nothing at all is logged, not only the fight event.
		Assert.Equal(iOn, FlurryAndroid.Log.Count > 0);
	}

	[Theory]
	[InlineData("2", true)]
	[InlineData("1", false)]
	public void TheLoginOffersTheUpdateOnlyForANewerVersion(string iVersion, bool iOffered)
	{
		StartServer();
		// Set after StartServer but before Host.Start so the login already sees it; "2" brings the
		// offer and "1" does not.
		mServer.mNewVersion = iVersion;
		Host.Start();
		RunUntil(() => TMainUIManger.Self != null && MMapChanSys.Self.mScene == EScene.Lobby);
		Engine.RunFrames(30);
		Assert.Equal(iOffered, Box() == UIText(200512));
	}

	[Fact]
	public void TheNoonActivityCountsDownToZeroAndItsAwardScreenSaysTheAwardIsDue()
	{
		StartToLobby();
		TServerPlayer aPlayer = mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier];
		// The mark is set on the server's copy and copied to the client, and both DayMarks are
		// cleared, so both sides agree on the activity's state.
		GMark.Is(ref aPlayer.mData.KeepData.EverMark, 3, true);
		GManData.mPlayer.KeepData.EverMark = aPlayer.mData.KeepData.EverMark;
		aPlayer.mData.DayMark = GManData.mPlayer.DayMark = 0;
		// mActTime is in hours: 12 − 2.05/3600 is 2.05 seconds before 12:00, so the label shows
		// 00:00:02, and after 2.1 seconds it shows 00:00:00.
		TActivityGiftTime.mActTime = 12f - 2.05f / 3600;
		Engine.RunFrames(2);
		Assert.Equal("00:00:02", Text("ActivityBtn/Word_Time"));
		RunFor(2.1f);
		Assert.Equal("00:00:00", Text("ActivityBtn/Word_Time"));
		Assert.True(Host.Find("ActivityBtn/Light").activeSelf);
		Host.Click("ActivityBtn");
		RunUntil(() => Text("NoviceTeach/Word_Teach") == "00:00");
		Assert.True(Host.Find("NoviceTeach").activeInHierarchy);
	}

	[Fact]
	public void TheOnlineAwardCountsFromTheLoginsSecondsAndClampsAtZeroInTheFrameItCrosses()
	{
		StartToLobby();
		Assert.Equal(600, TActivityGiftTime.mSecond);
		GManData.mPlayer.KeepData.LoginGiftMark = 1;
		RunFor(1f);
		Assert.Equal(599, TActivityGiftTime.mSecond, 2);
		// With 0.01 seconds left, one frame takes longer than that, so the countdown must clamp to
		// 0 instead of going below it, and set bTimeZero.
		TActivityGiftTime.mSecond = 0.01;
		Engine.Frame();
		Assert.Equal(0, TActivityGiftTime.mSecond);
		Assert.True(TActivityGiftTime.bTimeZero);
	}

	[Fact]
	public void TheCrossServerPanelShowsItsCooldownDownToZero()
	{
		StartToLobby();
		MGameSys.DoStartCoroutine(TMainUIManger.Self.mUI.BuildCrossServerPVP());
		RunUntil(() => TCrossServerPVPManager.Self != null && TCrossServerPVPManager.Self.mUI != null && TMainUIManger.Self.mUI.mNowUI == TCrossServerPVPManager.Self.mUI
			&& Text("DSPVP/Num") == "15");
		// 61.5 seconds shows as 01:01, minutes and seconds with the fraction dropped.
		TCrossServerPVPTime.mCDSecond = 61.5f;
		Engine.Frame();
		Assert.Equal("01:01", Text("DSPVP/CDTime"));
		// Running 0.6 seconds against 0.5 remaining checks that the cooldown stops at 0.
		TCrossServerPVPTime.mCDSecond = 0.5f;
		RunFor(0.6f);
		Assert.Equal("00:00", Text("DSPVP/CDTime"));
		Assert.Equal(0, TCrossServerPVPTime.mCDSecond);
		Assert.True(TCrossServerPVPTime.mCDTimeIsZero);
	}
}

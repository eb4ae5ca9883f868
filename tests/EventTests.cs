/*
 * Drives the lobby's activity button at chosen server clock times, from the lobby into a battle
 * and back, and checks that server-side state shows on the event screens: the boss's shared hp and
 * the cross-server PVP order and fight count. StartAt sets the server's clock before the game logs
 * in. ClickActivity waits for the button's sprite, which tells which event it leads to, before
 * every click.
 */
using System;
using Xunit;

/// <summary>The lobby's timed events by the server's clock: the world boss and the cross-server PVP.</summary>
public class EventTests : GameTest
{
	const string cActivityBtn = "MainUi_Up/UpBtn/ActivityBtn";

	void StartAt(int iHour, int iMinute, int iLevel = 20)
	{
		StartServer();
		mServer.mNewLevel = iLevel;
		// The offset is the gap from now to today's chosen hour and minute. For example,
		// StartAt(12, 5) run at 09:00 gives +3h05m, so the server reports 12:05. It must be set
		// after StartServer, which sets its own 10:00 offset, and before StartGame, so the login
		// already sees this time.
		mServer.mTimeOffset = DateTime.Today.AddHours(iHour).AddMinutes(iMinute) - DateTime.Now;
		StartGame();
	}

	/// <summary>
	/// Clicks the activity button once it shows the sprite.
	/// </summary>
	static void ClickActivity(string iSprite)
	{
		// Waiting for the green bar to hide as well, the same idle condition StartGame waits for,
		// keeps the click off a lobby that is still busy.
		RunUntil(() => TMainUIManger.Self.mUI.mActGiftBtnBG.spriteName == iSprite && Host.Find(cActivityBtn) != null
			&& !TMainUIManger.Self.mUI.mGreenBar.gameObject.activeSelf);
		Host.Click(cActivityBtn);
	}

	[Fact]
	public void TheBossFightTakesItsDamageOffTheSharedHpAndTheScreenShowsTheFall()
	{
		StartAt(12, 5);
		// Only 20 hp is left, so a single battle brings the shared pool to zero.
		mServer.mBossHp = 20;
		ClickActivity("EventBtn");
		RunUntil(() => Text("Boss/Hp") == "HP 20/100000");
		Assert.False(TBossManager.Self.mFireWork.activeSelf);
		Host.Click("Boss/FightBtn");
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		// A whole battle runs in frames, hence the 20000-frame limit. The server's hp reaching 0
		// shows the battle's damage was taken off the shared pool.
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby && mServer.mBossHp == 0, 20000);
		ClickActivity("EventBtn");
		RunUntil(() => Text("Boss/Hp") == "HP 0/100000");
		Assert.True(TBossManager.Self.mFireWork.activeSelf);
	}

	[Fact]
	public void TheCrossServerSignUpGivesAnOrderAndTheBattleWindowsScreenCountsDownAndFights()
	{
		StartAt(21, 10, CSystem.sLimitCrossServerPVPLV);
		ClickActivity("PVPCircleBtn");
		RunUntil(() => MInfoBox.Self.gameObject.activeSelf);
		Assert.Equal(MCrossServerPVPUI.GetOrderText(), Text("InfoBox/SystemFrame/Main_Word").Replace("\n", string.Empty));
		Assert.Equal(1u, GManData.mPlayer.DSPVP.PVPOrder);
		// Restart keeps the same server and saves, so the next login reads the clock 15 minutes
		// later, at 21:25.
		mServer.mTimeOffset += TimeSpan.FromMinutes(15);
		Restart();
		ClickActivity("PVPCircleBtn");
		RunUntil(() => Text("DSPVP/Num") == "15" && Text("DSPVP/CDTime") == "00:00");
		Host.Click("DSPVP/FightBtn");
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby, 20000);
		ClickActivity("PVPCircleBtn");
		// One fight brings the count from 15 to 14 and starts a new countdown, which reads 00:5x.
		RunUntil(() => Text("DSPVP/Num") == "14");
		Assert.StartsWith("00:5", Text("DSPVP/CDTime"));
	}
}

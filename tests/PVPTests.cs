/*
 * Drives the lobby's PVP button through three flows: fighting an opponent from its list until the
 * lobby shows the result, the button's countdown from a cooldown set on the server, and claiming
 * the award the button turns into. Each test starts at the lobby and uses WarTests.ClickWhenShown,
 * which waits for a control before tapping it.
 */
using UnityEngine;
using Xunit;

/// <summary>The PVP button: its screen's opponents and fights, its countdown, its award.</summary>
public class PVPTests : GameTest
{
	[Fact]
	public void ThePVPScreenListsThePlayersAndATapFightsOneBackToTheLobbyWithItsResult()
	{
		StartToLobby();
		// The opponent entries are named by ManID, so the id is read from the server's world
		// before the screen opens.
		uint aZhao = mServer.mWorld.FindByName("Zhao").mData.ManID;
		WarTests.ClickWhenShown("MainUi_Up/UpBtn/PVPBtn");
		RunUntil(() => Text("PVP/Frame/Enemy_" + aZhao + "/Word") == "Zhao LV30");
		WarTests.ClickWhenShown("PVP/Frame/Enemy_" + aZhao);
		RunUntil(() => Puzzle.Self != null && GMsgWar.mEnemyTeam.Length == 2);
		// A press on a pet in the 3D fight shows its card, as PvP has no 3D models.
		RunUntil(() => Host.Find("Puzzle/Card/Pet0/SoldierFrame") != null);
		Host.Click("Puzzle/Card/Pet0/SoldierFrame");
		// The drag wait is cut to 0.1 so the fight can reach its End state within the 20000 bound
		// of the next wait.
		Puzzle.Self.mWaitDragTime = 0.1f;
		RunUntil(() => Puzzle.Self.mState == Puzzle.eState.End, 20000);
		// The outcome is read here, while Puzzle.Self still exists, because the return to the
		// lobby clears it and both checks below depend on it.
		bool aWon = Puzzle.Self.IsAllKill();
		RunUntil(() => Puzzle.Self == null && MMapChanSys.Self.mScene == EScene.Lobby && MInfoBox.Self.gameObject.activeSelf && Host.Find("MainUi_Up/UpBtn/PVPBtn") != null, 20000);
		// A win expects text 200132 and a win count of 1; a loss expects text 200133 and 0.
		Assert.Equal(TUITextManager.Self.GetUIText(aWon ? 200132 : 200133), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.Equal(aWon ? 1 : 0, mServer.mPVPWinDic[GManData.mPlayer.ManID]);
	}

	[Fact]
	public void ThePVPButtonCountsDownFromTheServersCooldown()
	{
		StartToLobby();
		// Example: 90.5 seconds is 1:30.5, so once under 90 seconds remain the label reads
		// 00:01:29, and one second later it reads 00:01:28.
		mServer.mPVPNextDic[GManData.mPlayer.ManID] = mServer.Now.AddSeconds(90.5);
		WarTests.ClickWhenShown("MainUi_Up/UpBtn/PVPBtn");
		WarTests.ClickWhenShown("MainUi_Title/BackBtn");
		RunUntil(() => Text("MainUi_Up/UpBtn/PVPBtn/Word_Time") == "00:01:29");
		Engine.RunFrames(30);
		Assert.Equal("00:01:28", Text("MainUi_Up/UpBtn/PVPBtn/Word_Time"));
	}

	[Fact]
	public void WithTheAwardOpenThePVPButtonClaimsIt()
	{
		StartToLobby();
		WarTests.ClickWhenShown("MainUi_Up/UpBtn/PVPBtn");
		// The first visit turns the button's sprite into GiftBtn, which marks the award as open;
		// going back and tapping again claims it.
		RunUntil(() => TMainUIManger.Self.mUI.mPVPBtnPic.spriteName == "GiftBtn");
		WarTests.ClickWhenShown("MainUi_Title/BackBtn");
		WarTests.ClickWhenShown("MainUi_Up/UpBtn/PVPBtn");
		// The 10 formatted into the award message is the claimed amount, and 110 is the lobby's
		// diamonds after it.
		RunUntil(() => GManData.mPlayer.KeepData.Diamond == 110 && MInfoBox.Self.gameObject.activeSelf);
		Assert.Equal(string.Format(TUITextManager.Self.GetUIText(200127), 10), Text("InfoBox/SystemFrame/Main_Word"));
		// Once claimed, the button returns to its plain sprite.
		Assert.Equal("PVPBtn", TMainUIManger.Self.mUI.mPVPBtnPic.spriteName);
	}
}

/*
 * Enters each kind of war through the war screens or their messages and checks what client and
 * server end with: a normal war and its bonus, refusals for energy and helpers, a multi-clear, a
 * bought VIP clear, standalone entry, a special war paid in money, the siege's quick raid and
 * resets, and siege PVP and the boss. ToConfirm taps from the Fight button through the war list
 * and helper to the confirmation. ClickWhenShown waits for a control before tapping it, and Box
 * waits for the info box and compares its wrapped text. Me is the player's record on the server,
 * used to set up or check server-side values.
 */
using UnityEngine;
using Xunit;

/// <summary>War messages: entering each kind of war from the war screens, the replies, the bonus.</summary>
public class WarTests : GameTest
{
	/// <summary>
	/// Found by the client's ManID in the server's player dictionary.
	/// </summary>
	TServerPlayer Me
	{
		get { return mServer.mWorld.mPlayerDic[GManData.mPlayer.ManID]; }
	}

	static void Box(int iTextID)
	{
		RunUntil(() => MInfoBox.Self.gameObject.activeSelf);
		Assert.Equal(TUITextManager.Self.GetUIText(iTextID).ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
	}

	internal static void ClickWhenShown(string iPath)
	{
		RunUntil(() => Host.Find(iPath) != null);
		// After the control appears, ten frames let its screen finish opening before the tap.
		Engine.RunFrames(10);
		Host.Click(iPath);
	}

	/// <summary>From the lobby's Fight button to the confirmation of a war, with the helper entry.</summary>
	internal static void ToConfirm(string iMainWar, int iWarID, string iHelper = "Friend_0", string iState = null)
	{
		ClickWhenShown("MainUi_Down/FightBtn");
		// An optional tab is tapped first, as the special wars need before their list is shown.
		if (iState != null)
			ClickWhenShown("MainWar/Frame/" + iState);
		ClickWhenShown("MainWar/Frame/" + iMainWar);
		ClickWhenShown("SecondWar/Frame/War_" + iWarID);
		ClickWhenShown("FriendHelp/Frame/" + iHelper);
		RunUntil(() => Host.Find("WarConfirm/Frame/StartBtn") != null);
		Engine.RunFrames(10);
	}

	internal static void Start()
	{
		Host.Click("WarConfirm/Frame/StartBtn");
	}

	[Fact]
	public void ANormalWarWithAHelperStartsTheBattleAndItsBonusArrives()
	{
		StartToLobby();
		ToConfirm("War_101", 104, "Friend_1");
		Assert.Equal("Guan", Text("WarConfirm/Frame/Word_Helper"));
		Start();
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		Assert.Equal(104, GMsgWar.mData.WID);
		Assert.Equal(3, GMsgWar.mData.EnemyAy.Length);
		GMsgWar.Send_GetWarBonus_Msg(104);
		// War 104 takes energy from 40 to 34 and the bonus raises money from 10000 to 10600.
		RunUntil(() => GMsgWar.mIsGetBonus && GManData.mPlayer.Energy == 34 && GManData.mPlayer.Money == 10600);
		Assert.Equal(104, GMsgWar.mBonusData.WID);
		Assert.Equal(60, GMsgWar.mBonusData.EXP);
		Assert.Contains(104, TFileWar.Self.mClearSet);
	}

	[Fact]
	public void TheElementRuleOrTooLittleEnergyForTheWarOrTheBatchShowsTheBoxAndSendsNothing()
	{
		StartToLobby();
		GManData.mPlayer.Energy = 2;
		ToConfirm("War_101", 101);
		Start();
		Box(200100);
		// The refusal refreshes the player's data, so the local 2 is replaced by the server's 40.
		RunUntil(() => GManData.mPlayer.Energy == 40);
		GManData.mPlayer.Energy = 5;
		// War 101 costs 3 energy: at 5, one run passes the local check and opens no box, while two
		// runs need 6 and are refused with 200100.
		GMsgWar.Send_IntoNormalWarAuto_Msg(101, 1);
		MInfoBox.Self.CloseInfoBox();
		Engine.RunFrames(30);
		Assert.False(MInfoBox.Self.gameObject.activeSelf);
		GMsgWar.Send_IntoNormalWarAuto_Msg(101, 2);
		Box(200100);
		Engine.RunFrames(30);
		Assert.False(TConnectManager.Self.mUI.gameObject.activeSelf);
		// Neither refusal reached the server: it holds no entered war and still has energy 40.
		Assert.Empty(mServer.mEnteredWarDic);
		Assert.Equal(40, Me.mData.Energy);
		Assert.Equal(EScene.Lobby, MMapChanSys.Self.mScene);
		MInfoBox.Self.CloseInfoBox();
		GMsgWar.Send_IntoNormalWar_Msg(102);
		Box(200675);
	}

	[Fact]
	public void AMultiClearTakesTheEnergyOfEachTimeAndReturnsToTheHelpers()
	{
		StartToLobby();
		ToConfirm("War_101", 101);
		// Three runs at 3 each take energy from 40 to 31 on both sides and record 3 entries.
		Host.Type("WarConfirm/Frame/AutoInput", "3");
		Host.Click("WarConfirm/Frame/AutoBtn");
		Box(200589);
		Assert.Equal(31, GManData.mPlayer.Energy);
		Assert.Equal(3, GManData.mPlayer.BPSAy[0].Count);
		Assert.Equal(31, Me.mData.Energy);
		RunUntil(() => Host.Find("FriendHelp/Frame/Friend_0") != null && Host.Find("WarConfirm/Frame/StartBtn") == null);
	}

	[Fact]
	public void RefusedEntriesShowTheirBoxAndRefreshAndABoughtClearSetsTheVipClear()
	{
		StartToLobby();
		// Only the server's energy is lowered, so the client's check passes and the server
		// refuses.
		Me.mData.Energy = 1;
		ToConfirm("War_101", 101);
		// The refusal asks for the player's data twice, the money kind last.
		bool aMoneyData = false;
		// The handler notes whether a diamond-kind reply came, then hands the message to the usual
		// receiver so the data is still applied.
		GSocketMsg.Add(EClient2Act.Common, GMsgCommon.cGetPlayerData, (ref TNetMsg iMsg) => { TNetMsg aMsg = iMsg; aMoneyData |= aMsg.GetMsgToInt() == (int)ePlayerData.Dimond; GMsgCommon.Rec_GetPlayerData_Msg(ref iMsg); });
		Start();
		Box(200100);
		RunUntil(() => aMoneyData && GManData.mPlayer.Energy == 1 && TMainUIManger.Self.mUI.mNowUI == null);
		MInfoBox.Self.CloseInfoBox();
		Me.mData.Energy = GManData.mPlayer.Energy = 40;
		// With the server's friend list emptied, the chosen helper is refused with 200107 and the
		// client's friend list refreshes to empty.
		Me.mData.mFriendData = new TFriendData[0];
		ToConfirm("War_101", 101, "Friend_2");
		Start();
		Box(200107);
		RunUntil(() => GManData.mPlayer.mFriendData.Length == 0);
		Me.mData.KeepData.VIP = 1;
		// With VIP 1, a bought clear sets the clear flag, a VipClearStageCD of 5 and a
		// ClearStageTime about 300 seconds ahead.
		GMsgWar.Send_IntoNormalWar_Msg(101, true);
		RunUntil(() => PuzzleConst.VipBuyClearStage);
		Assert.Equal(5, GManData.mPlayer.VipClearStageCD);
		Assert.InRange(PuzzleConst.ClearStageTime - Time.time, 299f, 300f);
	}

	[Fact]
	public void StandaloneEntryTakesTheEnergyHereAndStartsTheBattleWithNoRequest()
	{
		StartToLobby();
		// Standalone entry takes war 103's 5 energy on the client, 40 down to 35, without entering
		// the war on the server.
		CSystem.sStandaloneFlag = true;
		ToConfirm("War_101", 103);
		Start();
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		Assert.Equal(35, GManData.mPlayer.Energy);
		Assert.Empty(mServer.mEnteredWarDic);
	}

	[Fact]
	public void AYYWarFromTheSpecialWarsCostsItsMoneyAndStarts()
	{
		StartToLobby();
		ToConfirm("War_30001", 30001, "Friend_0", "SpecilBtn");
		Start();
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		Assert.Equal(30001, GMsgWar.mData.WID);
		// The special war is paid in money, 10000 down to 9000 on the server.
		Assert.Equal(9000, Me.mData.Money);
	}

	/// <summary>From the castle's attack to the quick raid with Guan as helper, and its reward screen.</summary>
	void QuickRaid()
	{
		StartToLobby();
		ClickWhenShown("MainUi_Up/UpBtn/GoFightBtn");
		RunUntil(() => MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE);
		ClickWhenShown("MainUi_Up/UpBtn/AttackBtn");
		ClickWhenShown("FriendSelect/Frame/Friend_1");
		ClickWhenShown("PVPTeamBuild/Frame/QuickRaidBtn");
		// The reward is shown once the helper card is attached and active.
		RunUntil(() => TAddFriendManager.Self != null && TAddFriendManager.Self.mUI != null && TAddFriendManager.Self.mUI.transform.parent != null
			&& TAddFriendManager.Self.mUI.gameObject.activeSelf);
	}

	[Fact]
	public void TheQuickRaidsRewardShowsWhatItGaveAndTheHelperCardWhoseOkSendsTheRequest()
	{
		QuickRaid();
		Assert.Equal("Silver 100", Text("ClearReward/Frame/Word_Silver"));
		Assert.Equal("Guan", Text("AddHelpFriend/Word_PlayerName"));
		Assert.Equal("25", Text("AddHelpFriend/Word_Rank_Num"));
		Assert.Equal("200 / 9999", Text("AddHelpFriend/Word_Point_2_Num"));
		Engine.RunFrames(2);
		Assert.Equal("Monster_1", Host.Find("AddHelpFriend/MonsterPic/Pic").GetComponent<UISprite>().spriteName);
		Host.Click("AddHelpFriend/OkBtn");
		Box(200082);
		// OK sends the request, and then both screens are freed and the quick raid flag is
		// cleared.
		RunUntil(() => TClearRewardManager.Self == null && TAddFriendManager.Self == null && !GMsgWar.mQuickRaid);
	}

	[Fact]
	public void TheSiegeWarStartsFromTheTeamEditorAndTheQuickRaidMovesOn()
	{
		QuickRaid();
		Host.Click("AddHelpFriend/CancelBtn");
		// The quick raid moved both sides from 40001 to 40002 and gave the bonus of 40001.
		RunUntil(() => GManData.mPlayer.NPID == 40002 && !GMsgWar.mQuickRaid);
		Assert.Equal(40001, GMsgWar.mSiegeBonusData.WID);
		Assert.Equal(40002, Me.mData.NPID);
		// Reopens the team editor, whose start button begins the war at 40002.
		TPVPTeamBuildManager.Self.mUI.ToPVPTeamBuild();
		ClickWhenShown("PVPTeamBuild/Frame/StartBtn");
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		Assert.Equal(40002, GMsgWar.mSiegeWarData.WID);
		// The siege plays itself: no board, the auto play clears.
		RunUntil(() => Puzzle.Self != null && Puzzle.Self.mPvEAutoPlaying && Puzzle.Self.mBoard == null);
		GMsgWar.Send_ResetWar_Msg(1);
		RunUntil(() => GManData.mPlayer.NPID == 40001);
		// A reset at 40001, the first gate, is refused with 200104.
		GMsgWar.Send_ResetWar_Msg(1);
		Box(200104);
		// Past the last siege war the quick raid is refused, and the link stays.
		Me.mData.NPID = 40004;
		GMsgWar.Send_QuickRaid_Msg();
		// The wait is bounded at 100; the connection must still be up afterwards.
		RunUntil(() => !TConnectManager.Self.mUI.gameObject.activeSelf, 100);
		Assert.True(GSocketMsg.sIsConnect);
	}

	[Fact]
	public void TheCastlesBoughtResetPutsTheSiegeBackAtTheFirstGate()
	{
		StartToLobby();
		// Both sides start at 40002 so the bought reset has a gate to go back from.
		Me.mData.NPID = GManData.mPlayer.NPID = 40002;
		ClickWhenShown("MainUi_Up/UpBtn/GoFightBtn");
		RunUntil(() => MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE);
		ClickWhenShown("MainUi_Down/FightBtn");
		ClickWhenShown("InfoBox/SystemFrame/Button_2");
		// Button_2 accepts the bought reset: the siege goes back to 40001 with NPNum 1, and 5
		// diamonds are spent, 100 down to 95.
		RunUntil(() => GManData.mPlayer.NPID == 40001 && GManData.mPlayer.NPNum == 1);
		Assert.Equal(95u, GManData.mPlayer.KeepData.Diamond);
		Assert.Equal(40001, Me.mData.NPID);
	}

	[Fact]
	public void SiegePVPAndTheBossStartTheirFightWithBothTeams()
	{
		StartToLobby();
		ClickWhenShown("MainUi_Up/UpBtn/PVPBtn");
		RunUntil(() => Host.Find("PVP") != null);
		// The siege PVP message takes the opponent's ManID as an int.
		GMsgWar.Send_IntoSiegePVP((int)mServer.mWorld.FindByName("Zhao").mData.ManID);
		RunUntil(() => MMapChanSys.Self.mScene == EScene.Game);
		Assert.Equal(ePuzzleMode.PvP, MMapChanSys.Self.mMode);
		Assert.Equal(2, GMsgWar.mEnemyTeam.Length);
		Assert.Equal(2, GMsgWar.mPlayerTeam[1].ID);
		// Boss 1 starts with a 100000 maximum HP and enemy ID 10 first.
		GMsgPVP.Send_WorldBoss_Msg(1);
		RunUntil(() => MMapChanSys.Self.mMode == ePuzzleMode.Boss);
		Assert.Equal(100000, GMsgWar.mBossMaxHp);
		Assert.Equal(10, GMsgWar.mEnemyTeam[0].ID);
	}
}

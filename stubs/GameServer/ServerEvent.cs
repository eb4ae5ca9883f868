// Part of the game server stand-in: its clock and the lobby's timed events. The clock is the
// machine's, moved by mTimeOffset ("--time HH:MM"). The world boss's HP is shared by every player:
// kind 2 asks for it (result 3), kind 1 fights it, kind 3 tells the damage a fight dealt. The
// cross-server PVP gives each player signing up (kind 5) the next order; kind 2 answers the
// player's standing and cooldown, and kind 3 fights the other player nearest in level, starting a
// minute's cooldown.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	const int cBossMaxHp = 100000;

	/// <summary>Added to the machine's clock to give the server's.</summary>
	public TimeSpan mTimeOffset;
	/// <summary>The world boss's HP left; at 0 it cannot be entered.</summary>
	public int mBossHp = cBossMaxHp;
	/// <summary>Whether the cross-server PVP is held today, and its prize.</summary>
	public bool mDSPVPOpen = true;
	public string mDSPVPWinnings = "100 diamonds";
	/// <summary>The time each player may fight the cross-server PVP again, by id.</summary>
	readonly Dictionary<uint, DateTime> mDSPVPNextDic = new Dictionary<uint, DateTime>();
	uint mDSPVPOrders;

	public DateTime Now
	{
		get { return DateTime.Now + mTimeOffset; }
	}

	void AddEvent()
	{
		Add(EClient2Act.War, (byte)eNetWarMsg.Boss, Rec_WorldBoss);
		Add(EClient2Act.PVP, GMsgPVP.cCrossServerPVP, Rec_CrossServerPVP);
	}

	/// <summary>
	/// The world boss (soldier 10 at level 99), with its HP, defence and no skill; result 2 once
	/// its HP is gone.
	/// </summary>
	void Rec_WorldBoss(TServerClient iClient, ref TNetMsg iMsg)
	{
		byte aKind = iMsg.GetMsgToByte();
		if (aKind == 3)
		{
			mBossHp = Math.Max(0, mBossHp - iMsg.GetMsgToInt());
			return;
		}
		TPacket.Clear();
		if (aKind == 2)
		{
			TPacket.PushByte(3);
		}
		else if (mBossHp <= 0)
		{
			TPacket.PushByte(2);
		}
		else
		{
			PushFight(false, Team(iClient.mPlayer.mData), new[] { new TPushFightHum { ID = 10, LV = 99 } });
		}
		TPacket.PushInt(mBossHp);
		TPacket.PushInt(cBossMaxHp);
		TPacket.PushInt(100);
		TPacket.PushByte(0);
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.Boss);
	}

	void Rec_CrossServerPVP(TServerClient iClient, ref TNetMsg iMsg)
	{
		byte aKind = iMsg.GetMsgToByte();
		TServerPlayer aPlayer = iClient.mPlayer;
		TPacket.Clear();
		if (aKind == 3)
		{
			TPlayerData aOther = mWorld.mPlayerDic.Values.Where(p => p != aPlayer).OrderBy(p => Math.Abs(p.mData.LV - aPlayer.mData.LV)).First().mData;
			mDSPVPNextDic[aPlayer.mData.ManID] = Now.AddMinutes(1);
			aPlayer.mData.DSPVP.CHN++;
			TPushFightHum[] aTeam = Team(aPlayer.mData), aEnemyTeam = Team(aOther);
			PushFight(Wins(aTeam, aEnemyTeam), aTeam, aEnemyTeam);
			iClient.Send(EClient2Act.War, (byte)eNetWarMsg.SendSiegeP);
			return;
		}
		if (aKind == 5 && aPlayer.mData.DSPVP.PVPOrder == 0)
			aPlayer.mData.DSPVP.PVPOrder = ++mDSPVPOrders;
		DateTime aNext;
		mDSPVPNextDic.TryGetValue(aPlayer.mData.ManID, out aNext);
		TPacket.PushByte(aKind);
		TPacket.PushDWord(aPlayer.mData.DSPVP.PVPOrder);
		TPacket.PushString(mDSPVPWinnings);
		TPacket.PushInt((int)Math.Max(0, (aNext - Now).TotalSeconds));
		TPacket.PushInt(aPlayer.mData.DSPVP.CHN);
		iClient.Send(EClient2Act.PVP, GMsgPVP.cCrossServerPVP);
	}
}

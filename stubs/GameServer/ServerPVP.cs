// Part of the game server stand-in: the PVP module and its award. Each PVP request is answered
// with the player's standing: the challenge cooldown left, the seconds to the day's end, the
// award's deadline (the day's start, 0 once claimed today) and its window, and the other players
// as opponents. A siege PVP fight starts the cooldown and counts a win; the award gives 10
// diamonds and 10 more for each win since the last claim.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	/// <summary>The minutes a PVP fight makes the next wait.</summary>
	public int mPVPCDMinute = 10;
	/// <summary>The hours the award stays open after its deadline.</summary>
	public byte mPVPAwardHour = 24;
	/// <summary>By player id: the end of the cooldown, the wins since the award, the day last claimed.</summary>
	public readonly Dictionary<uint, DateTime> mPVPNextDic = new Dictionary<uint, DateTime>();
	public readonly Dictionary<uint, int> mPVPWinDic = new Dictionary<uint, int>();
	public readonly Dictionary<uint, DateTime> mPVPClaimDic = new Dictionary<uint, DateTime>();

	void AddPVP()
	{
		Add(EClient2Act.PVP, GMsgPVP.cPVP, (TServerClient iClient, ref TNetMsg iMsg) => SendPVP(iClient, iMsg.GetMsgToByte()));
		Add(EClient2Act.GiftBouns, GMsgGiftBouns.cPVPBonus, Rec_PVPBonus);
	}

	void SendPVP(TServerClient iClient, byte iKind)
	{
		uint aManID = iClient.mPlayer.mData.ManID;
		DateTime aNext, aClaim;
		mPVPNextDic.TryGetValue(aManID, out aNext);
		mPVPClaimDic.TryGetValue(aManID, out aClaim);
		List<TFriendData> aEnemyList = new List<TFriendData>();
		foreach (TServerPlayer aPlayer in mWorld.mPlayerDic.Values)
			if (aPlayer != iClient.mPlayer)
				aEnemyList.Add(TServerWorld.ToFriend(aPlayer));
		TPacket.Clear();
		TPacket.PushByte(iKind);
		TPacket.PushInt((int)Math.Max(0, (aNext - Now).TotalSeconds));
		TPacket.PushInt((int)(Now.Date.AddDays(1) - Now).TotalSeconds);
		TPacket.PushInt(aClaim == Now.Date ? 0 : (int)new DateTimeOffset(Now.Date).ToUnixTimeSeconds());
		TPacket.PushByte(mPVPAwardHour);
		TPacket.PushJson(aEnemyList.ToArray());
		iClient.Send(EClient2Act.PVP, GMsgPVP.cPVP);
	}

	/// <summary>
	/// After a siege PVP fight: the cooldown starts, a win counts, and the standing is sent.
	/// </summary>
	void PVPFought(TServerClient iClient, bool iWin)
	{
		uint aManID = iClient.mPlayer.mData.ManID;
		int aWins;
		mPVPWinDic.TryGetValue(aManID, out aWins);
		mPVPWinDic[aManID] = aWins + (iWin ? 1 : 0);
		mPVPNextDic[aManID] = Now.AddMinutes(mPVPCDMinute);
		SendPVP(iClient, 0);
	}

	/// <summary>
	/// Gives the day's award once, then 0; the player's data follows the diamonds given.
	/// </summary>
	void Rec_PVPBonus(TServerClient iClient, ref TNetMsg iMsg)
	{
		uint aManID = iClient.mPlayer.mData.ManID;
		DateTime aClaim;
		int aWins;
		mPVPClaimDic.TryGetValue(aManID, out aClaim);
		mPVPWinDic.TryGetValue(aManID, out aWins);
		int aDiamond = aClaim == Now.Date ? 0 : 10 + 10 * aWins;
		if (aDiamond > 0)
		{
			mPVPClaimDic[aManID] = Now.Date;
			mPVPWinDic.Remove(aManID);
			iClient.mPlayer.mData.KeepData.Diamond += (uint)aDiamond;
		}
		TPacket.Clear();
		TPacket.PushInt(aDiamond);
		TPacket.PushJson(iClient.mPlayer.mData);
		iClient.Send(EClient2Act.GiftBouns, GMsgGiftBouns.cPVPBonus);
	}
}

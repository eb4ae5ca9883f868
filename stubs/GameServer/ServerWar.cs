// Part of the game server stand-in: the war module. An entry is granted with the war's mission
// (three soldiers of the monster table, at three times the war's energy as level) or refused
// with the error that fits: an unknown war or helper, too little energy, reputation, money or
// diamonds; a bought clear is answered with the VIP clear state. The bonus of the war last
// entered is given once and applied to the player, a multi-clear's at once. Siege PVP answers
// both teams and the verdict of their fight; quick raid and reset move the player's siege war.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const ushort cFirstSiegeWarID = 40001;

	/// <summary>The minutes a bought clear waits before the next.</summary>
	public byte mVipClearCD = 5;
	/// <summary>The war each player entered last, by id, until its bonus is given.</summary>
	public readonly Dictionary<uint, int> mEnteredWarDic = new Dictionary<uint, int>();

	TFileTable<TFileWarDataC> mWar;
	TFileTable<TFileYYWarDataC> mYYWar;
	TFileTable<TFilePushWarDataC> mPushWar;
	readonly Random mRandom = new Random();

	void AddWar()
	{
		mWar = new TFileTable<TFileWarDataC>("War", r => r.ID);
		mYYWar = new TFileTable<TFileYYWarDataC>("YYWar", r => r.ID);
		mPushWar = new TFileTable<TFilePushWarDataC>("PushWar", r => r.ID);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendMod, Rec_IntoNormalWar);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendModAuto, Rec_IntoNormalWarAuto);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendModHE, Rec_IntoYYWar);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendSiege, Rec_IntoSiegeWar);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendSiegeP, Rec_IntoSiegePVP);
		Add(EClient2Act.War, (byte)eNetWarMsg.GetBonus, Rec_GetWarBonus);
		Add(EClient2Act.War, (byte)eNetWarMsg.QuickRaid, Rec_QuickRaid);
		Add(EClient2Act.War, (byte)eNetWarMsg.Reset, Rec_ResetWar);
	}

	static TMissonResultType Mission(int iWarID, int iLV)
	{
		TFMonsterData[] aEnemyAy = new TFMonsterData[3];
		for (int i = 0; i < aEnemyAy.Length; i++)
			aEnemyAy[i] = new TFMonsterData(1 + (iWarID + i) % 10, (byte)iLV, 1, 0, 0, 0, 0, 0, 0);
		return new TMissonResultType { WID = iWarID, EnemyAy = aEnemyAy };
	}

	/// <summary>
	/// Refuses the entry with kind 2 and iError, or answers a bought clear with kind 3, or grants
	/// it with kind 1 and the mission, noting the war entered.
	/// </summary>
	void SendEntry(TServerClient iClient, eNetWarMsg iMsg, int iWarID, int iLV, int iError, bool iBuyClear)
	{
		TPacket.Clear();
		if (iError >= 0)
		{
			TPacket.PushByte(2);
			TPacket.PushByte((byte)iError);
		}
		else if (iBuyClear)
		{
			TPacket.PushByte(3);
			TPacket.PushByte(iClient.mPlayer.mData.KeepData.VIP > 0 ? (byte)1 : (byte)0);
			TPacket.PushByte(mVipClearCD);
		}
		else
		{
			mEnteredWarDic[iClient.mPlayer.mData.ManID] = iWarID;
			TPacket.PushByte(1);
			TPacket.PushJson(Mission(iWarID, iLV));
		}
		iClient.Send(EClient2Act.War, (byte)iMsg);
	}

	/// <summary>
	/// The error of a normal war's entry for iENG energy: 0 unknown war, 5 a helper index past
	/// the friend list, 2 too little energy; -1 for none.
	/// </summary>
	int NormalWarError(TServerClient iClient, int iWarID, byte iHelper, int iENG)
	{
		TPlayerData aData = iClient.mPlayer.mData;
		if (!mWar.IsHave(iWarID))
			return 0;
		if (iHelper > aData.mFriendData.Length)
			return 5;
		return iENG > aData.Energy ? 2 : -1;
	}

	void Rec_IntoNormalWar(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aWarID = iMsg.GetMsgToInt();
		byte aHelper = iMsg.GetMsgToByte();
		bool aBuyClear = iMsg.GetMsgToByte() == 1;
		int aENG = mWar.IsHave(aWarID) ? mWar.FindData(aWarID).ENG : 0;
		SendEntry(iClient, eNetWarMsg.SendMod, aWarID, aENG * 3, NormalWarError(iClient, aWarID, aHelper, aENG), aBuyClear);
	}

	/// <summary>
	/// A multi-clear: refused as an entry is, or cleared at once with the bonus of every time.
	/// </summary>
	void Rec_IntoNormalWarAuto(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aWarID = iMsg.GetMsgToInt();
		byte aTimes = iMsg.GetMsgToByte();
		byte aHelper = iMsg.GetMsgToByte();
		int aENG = mWar.IsHave(aWarID) ? mWar.FindData(aWarID).ENG * aTimes : 0;
		int aError = NormalWarError(iClient, aWarID, aHelper, aENG);
		if (aError >= 0)
		{
			SendEntry(iClient, eNetWarMsg.SendModAuto, aWarID, 0, aError, false);
			return;
		}
		TMissonResultSave aSave = Bonus(iClient, aWarID, aENG);
		TPacket.Clear();
		TPacket.PushByte(1);
		TPacket.PushByte(4);
		TPacket.PushByte(aTimes);
		TPacket.PushJson(aSave);
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.GetBonus);
	}

	/// <summary>
	/// A YY war costs its money (NMN) with no helper or a helper id under 4, else an elite
	/// helper's diamonds; errors: 0 unknown war, 2 energy, 6 reputation (RLM), 3 money, 8 diamonds.
	/// </summary>
	void Rec_IntoYYWar(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aWarID = iMsg.GetMsgToInt();
		byte aHelper = iMsg.GetMsgToByte();
		bool aBuyClear = iMsg.GetMsgToByte() == 1;
		TFileYYWarDataC aWar = mYYWar.FindData(aWarID);
		TServerPlayer aPlayer = iClient.mPlayer;
		int aError = -1;
		if (aWar == null)
			aError = 0;
		else if (aWar.ENG > aPlayer.mData.Energy)
			aError = 2;
		else if (aWar.RLM > aPlayer.mData.Reputation)
			aError = 6;
		else if (aHelper < 4 && aWar.NMN > aPlayer.mData.Money)
			aError = 3;
		else if (aHelper >= 4 && aPlayer.mData.KeepData.Diamond < GManData.cYYHelpDiamond)
			aError = 8;
		if (aError < 0 && !aBuyClear)
		{
			if (aHelper < 4)
			{
				aPlayer.mData.Money -= aWar.NMN;
			}
			else
			{
				aPlayer.mData.KeepData.Diamond -= GManData.cYYHelpDiamond;
				aPlayer.mData.YHSPNum++;
			}
		}
		SendEntry(iClient, eNetWarMsg.SendModHE, aWarID, aWar == null ? 0 : aWar.ENG * 3, aError, aBuyClear);
	}

	/// <summary>
	/// Only the siege war the player is at can be entered, the n-th with its enemies at level 3n;
	/// a helper index past the friend list is error 3.
	/// </summary>
	void Rec_IntoSiegeWar(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aWarID = iMsg.GetMsgToInt();
		byte aFriend = iMsg.GetMsgToByte();
		TPlayerData aData = iClient.mPlayer.mData;
		TPacket.Clear();
		if (aWarID != aData.NPID || !mPushWar.IsHave(aWarID))
		{
			TPacket.PushByte(2);
			TPacket.PushByte(0);
		}
		else if (aFriend > aData.mFriendData.Length)
		{
			TPacket.PushByte(2);
			TPacket.PushByte(3);
		}
		else
		{
			mEnteredWarDic[aData.ManID] = aWarID;
			TPacket.PushByte(1);
			TPacket.PushJson(Mission(aWarID, (aWarID - 40000) * 3));
		}
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.SendSiege);
	}

	/// <summary>
	/// A player's PVP team as its soldiers' kinds and levels.
	/// </summary>
	static TPushFightHum[] Team(TPlayerData iData)
	{
		List<TPushFightHum> aList = new List<TPushFightHum>();
		foreach (ushort aIdx in iData.PvPTeam)
			if (aIdx != 0)
				aList.Add(new TPushFightHum { ID = iData.ItemAy[aIdx - 1].ID, LV = iData.ItemAy[aIdx - 1].Lv });
		return aList.ToArray();
	}

	/// <summary>
	/// The start of a fight that the game replays: the result, three seeds and both teams.
	/// </summary>
	void PushFight(bool iWin, TPushFightHum[] iPlayerTeam, TPushFightHum[] iEnemyTeam)
	{
		TPacket.PushByte(1);
		TPacket.PushByte(iWin ? (byte)1 : (byte)0);
		for (int i = 0; i < 3; i++)
			TPacket.PushInt(mRandom.Next());
		TPacket.PushJson(iPlayerTeam);
		TPacket.PushJson(iEnemyTeam);
	}

	/// <summary>
	/// An attack of iAtk and iEle hits the first living enemy that the element beats, else the
	/// first living one, by the element's rate less the enemy's defence, at least 1.
	/// </summary>
	static void Hit(int iAtk, int iEle, TFileMonsterDataC[] iEnemy, TPushFightHum[] iEnemyTeam, int[] ioHp)
	{
		int aIdx = PuzzleHum.GetAtkTacticIdx((ePuzzleElement)iEle, ioHp.Length, i => ioHp[i] != 0, i => (ePuzzleElement)iEnemy[i].EME);
		if (iAtk == 0 || aIdx == -1)
			return;
		int aRelation;
		float aRate = PuzzleHum.GetEleRate((ePuzzleElement)iEle, (ePuzzleElement)iEnemy[aIdx].EME, out aRelation);
		ioHp[aIdx] = Math.Max(0, ioHp[aIdx] - PuzzleHum.GetHit(iAtk, aRate, iEnemy[aIdx].DEF * iEnemyTeam[aIdx].LV));
	}

	/// <summary>
	/// Whether iTeam beats iEnemyTeam as the game's auto play fights it: each round every soldier
	/// in turn strikes with AutoEleNum times its attack, then its sub attack of its sub element;
	/// all enemies down wins. Then each living enemy's attack comes off the team's HP (its
	/// soldiers' together); at 0 it is lost. Values are the monster table's times the level.
	/// </summary>
	bool Wins(TPushFightHum[] iTeam, TPushFightHum[] iEnemyTeam)
	{
		Func<TPushFightHum, TFileMonsterDataC> aFind = h => mMonsterTable.FindData(h.ID) ?? new TFileMonsterDataC();
		TFileMonsterDataC[] aEnemy = Array.ConvertAll(iEnemyTeam, h => aFind(h));
		TFileMonsterDataC[] aTeam = Array.ConvertAll(iTeam, h => aFind(h));
		int[] aHp = new int[aEnemy.Length];
		for (int i = 0; i < aHp.Length; i++)
			aHp[i] = aEnemy[i].HP * iEnemyTeam[i].LV;
		int aTeamHp = 0;
		for (int i = 0; i < aTeam.Length; i++)
			aTeamHp += aTeam[i].HP * iTeam[i].LV;
		for (int aRound = 0; aRound < 1000; aRound++)
		{
			for (int i = 0; i < aTeam.Length; i++)
			{
				Hit(aTeam[i].ATK * iTeam[i].LV * PuzzleConst.AutoEleNum, aTeam[i].EME, aEnemy, iEnemyTeam, aHp);
				Hit(aTeam[i].SATK * iTeam[i].LV * PuzzleConst.AutoEleNum, aTeam[i].SELE, aEnemy, iEnemyTeam, aHp);
			}
			if (Array.TrueForAll(aHp, h => h == 0))
				return true;
			for (int i = 0; i < aHp.Length; i++)
				if (aHp[i] != 0)
					aTeamHp -= aEnemy[i].ATK * iEnemyTeam[i].LV;
			if (aTeamHp <= 0)
				return false;
		}
		return false;
	}

	/// <summary>
	/// A fight against the player of that id, won as the auto play would (Wins); error 2 when
	/// there is no such player.
	/// </summary>
	void Rec_IntoSiegePVP(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aPlayerID = iMsg.GetMsgToInt();
		TServerPlayer aTarget;
		bool aWin = false;
		TPacket.Clear();
		if (!mWorld.mPlayerDic.TryGetValue((uint)aPlayerID, out aTarget))
		{
			TPacket.PushByte(2);
			TPacket.PushByte(2);
		}
		else
		{
			TPushFightHum[] aTeam = Team(iClient.mPlayer.mData), aEnemyTeam = Team(aTarget.mData);
			aWin = Wins(aTeam, aEnemyTeam);
			PushFight(aWin, aTeam, aEnemyTeam);
		}
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.SendSiegeP);
		if (aTarget != null)
			PVPFought(iClient, aWin);
	}

	/// <summary>
	/// The bonus for iEnergy spent on a war: 100 money and 10 experience an energy; the energy is
	/// taken and the bonus given.
	/// </summary>
	static TMissonResultSave Bonus(TServerClient iClient, int iWarID, int iEnergy)
	{
		TMissonResultSave aSave = new TMissonResultSave { WID = iWarID, MN = iEnergy * 100, EXP = iEnergy * 10, ITAy = new TMissonResultItem[0] };
		iClient.mPlayer.mData.Energy -= iEnergy;
		iClient.mPlayer.mData.Money += aSave.MN;
		iClient.mPlayer.mData.EXP += (uint)aSave.EXP;
		return aSave;
	}

	/// <summary>
	/// A siege war's bonus: 100 silver, 10 reputation and one white gem; the player moves on to
	/// the next siege war.
	/// </summary>
	TPMissonResult SiegeBonus(TServerClient iClient, int iWarID)
	{
		TPMissonResult aResult = new TPMissonResult { WID = iWarID, SMN = 100, Reputation = 10, MaterialAy = new[] { 1, 0, 0, 0, 0 } };
		iClient.mPlayer.mData.SMoney += (uint)aResult.SMN;
		iClient.mPlayer.mData.Reputation += (uint)aResult.Reputation;
		iClient.mPlayer.mData.NPID = (ushort)mPushWar.FindData(iWarID).NID;
		iClient.mPlayer.mData.NPID2 = Math.Max(iClient.mPlayer.mData.NPID2, (ushort)iWarID);
		return aResult;
	}

	/// <summary>
	/// The bonus of the war last entered: kind 1 a normal or special war, 3 a YY war, 2 a siege
	/// war; result 2 for another war.
	/// </summary>
	void Rec_GetWarBonus(TServerClient iClient, ref TNetMsg iMsg)
	{
		int aWarID = iMsg.GetMsgToInt();
		uint aManID = iClient.mPlayer.mData.ManID;
		int aEntered;
		TPacket.Clear();
		if (!mEnteredWarDic.TryGetValue(aManID, out aEntered) || aEntered != aWarID)
		{
			TPacket.PushByte(2);
		}
		else
		{
			mEnteredWarDic.Remove(aManID);
			TPacket.PushByte(1);
			if (aWarID > 40000)
			{
				TPacket.PushByte(2);
				TPacket.PushJson(SiegeBonus(iClient, aWarID));
			}
			else if (aWarID > 30000)
			{
				TPacket.PushByte(3);
				TPacket.PushJson(Bonus(iClient, aWarID, mYYWar.FindData(aWarID).ENG));
			}
			else
			{
				TPacket.PushByte(1);
				TPacket.PushJson(Bonus(iClient, aWarID, mWar.FindData(aWarID).ENG));
			}
		}
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.GetBonus);
	}

	/// <summary>
	/// Raids the siege war the player is at: its bonus at once, as bonus kind 5; result 2 past the
	/// last siege war.
	/// </summary>
	void Rec_QuickRaid(TServerClient iClient, ref TNetMsg iMsg)
	{
		iMsg.GetMsgToByte();
		TPacket.Clear();
		if (!mPushWar.IsHave(iClient.mPlayer.mData.NPID))
		{
			TPacket.PushByte(2);
			iClient.Send(EClient2Act.War, (byte)eNetWarMsg.GetBonus);
			return;
		}
		TPacket.PushByte(1);
		TPacket.PushByte(5);
		TPacket.PushJson(SiegeBonus(iClient, iClient.mPlayer.mData.NPID));
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.GetBonus);
	}

	/// <summary>
	/// Puts the player back at the first siege war (result 1, 1) and counts the reset; error 1 when
	/// already there, 3 when the day's resets are used. The player's data follows.
	/// </summary>
	void Rec_ResetWar(TServerClient iClient, ref TNetMsg iMsg)
	{
		iMsg.GetMsgToByte();
		TServerPlayer aPlayer = iClient.mPlayer;
		TPacket.Clear();
		if (aPlayer.mData.NPID == cFirstSiegeWarID)
		{
			TPacket.PushByte(2);
			TPacket.PushByte(1);
		}
		else if (aPlayer.mData.NPNum >= GManData.cPVPResetLimit)
		{
			TPacket.PushByte(2);
			TPacket.PushByte(3);
		}
		else
		{
			aPlayer.mData.NPID = cFirstSiegeWarID;
			aPlayer.mData.NPNum++;
			TPacket.PushByte(1);
			TPacket.PushByte(1);
		}
		iClient.Send(EClient2Act.War, (byte)eNetWarMsg.Reset);
		SendPlayerData(iClient, 0);
	}
}

// Part of the game server stand-in: the small in-memory world, its players by account and by
// id. A new account gets a new player, its tutorial not done, with a few soldiers and two friends.
using System.Collections.Generic;

public class TServerPlayer
{
	public string mAccount;
	public string mPassword;
	public TPlayerData mData;
	public TServerClient mClient;
	/// <summary>The days the login award was given, and the last of them.</summary>
	public int mAwardDays;
	public System.DateTime mAwardDay;

	/// <summary>
	/// At the day's first login, the award's day count with this day, and that day's award given
	/// (texts 200702-200708 name them; the seventh day's from then on); later that day 0. The day
	/// is the server's (iToday).
	/// </summary>
	public int LoginAward(System.DateTime iToday)
	{
		if (mAwardDay == iToday)
			return 0;
		mAwardDay = iToday;
		switch (System.Math.Min(++mAwardDays, 7))
		{
			case 1: mData.Money += 5000; break;
			case 2: mData.SMoney += 1000; break;
			case 3: mData.FShip += 200; break;
			case 4: mData.Edicts += 5; break;
			case 5: mData.ItemAy = new List<TSaveItem>(mData.ItemAy) { new TSaveItem(true) { ID = 1 } }.ToArray(); break;
			case 6: mData.EItemAy = new List<TSaveEItem>(mData.EItemAy) { new TSaveEItem { ID = 1, Lv = 1 } }.ToArray(); break;
			default: mData.KeepData.Diamond += 100; break;
		}
		return mAwardDays;
	}
}

public class TServerWorld
{
	public readonly Dictionary<string, TServerPlayer> mAccountDic = new Dictionary<string, TServerPlayer>();
	public readonly Dictionary<uint, TServerPlayer> mPlayerDic = new Dictionary<uint, TServerPlayer>();
	uint mNextManID = 100001;

	public TServerWorld()
	{
		AddPlayer("npc-guan", "Guan", 25);
		AddPlayer("npc-zhang", "Zhang", 18);
		AddPlayer("npc-zhao", "Zhao", 30);
	}

	/// <summary>
	/// A new player of the given name and level: energy 40 of 50, money, six soldiers (the first
	/// four in the first team, two in the first PVP team), energy items, and the first two other
	/// players as friends; the evaluation award taken (EverMark bit 3) and the world boss today at
	/// noon and evening (DayMark bits 0 and 1).
	/// </summary>
	public TServerPlayer AddPlayer(string iAccount, string iName, int iLV)
	{
		uint aManID = mNextManID++;
		TPlayerData aData = new TPlayerData
		{
			ManID = aManID,
			Name = iName ?? "Player" + aManID,
			LV = iLV,
			Energy = 40,
			MaxEnergy = 50,
			Money = 10000,
			SMoney = 5000,
			FShip = 200,
			Reputation = 100,
			Edicts = 5,
			ADay = 3,
			CDay = 1,
			LeadPower = 100,
			NPID = GameServer.cFirstSiegeWarID,
			GreetFlag = new byte[16],
			RegardFlag = new byte[16],
			ItemAy = new[]
			{
				new TSaveItem(true) { ID = 1, Lv = 10 },
				new TSaveItem(true) { ID = 2, Lv = 8 },
				new TSaveItem(true) { ID = 3, Lv = 5 },
				new TSaveItem(true) { ID = 4, Lv = 3 },
				new TSaveItem(true) { ID = 5, Lv = 6 },
				new TSaveItem(true) { ID = 9, Lv = 1 },
			},
			EItemAy = new[] { new TSaveEItem { ID = 1, Lv = 1 } },
			TeamDataAy = new[]
			{
				new TTeamDataType2(new ushort[] { 1, 2, 3, 4, 0 }),
				new TTeamDataType2(new ushort[5]),
				new TTeamDataType2(new ushort[5]),
			},
			PvPTeam = new ushort[] { 1, 2, 0, 0, 0 },
			PvPTeamIDX = 1,
			PvPTeam2 = new ushort[5],
			PvPTeam3 = new ushort[5],
			DBattleTeam = new ushort[5],
			UGEAy = new[] { 2, 1, 1 },
			BPSAy = new TBPSData[5],
			KeepData = new TKeepData { Diamond = 100, EverMark = 8 },
			DayMark = 3,
			mFriendData = new TFriendData[0],
			BonusLVDic = new Dictionary<int, int>(),
		};
		List<TFriendData> aFriendList = new List<TFriendData>();
		foreach (TServerPlayer aOther in mPlayerDic.Values)
			if (aFriendList.Count < 2)
				aFriendList.Add(ToFriend(aOther));
		aData.mFriendData = aFriendList.ToArray();
		TServerPlayer aPlayer = new TServerPlayer { mAccount = iAccount, mData = aData };
		mAccountDic[iAccount] = aPlayer;
		mPlayerDic[aManID] = aPlayer;
		return aPlayer;
	}

	public static TFriendData ToFriend(TServerPlayer iPlayer)
	{
		return new TFriendData { ManID = iPlayer.mData.ManID, Name = iPlayer.mData.Name, LV = iPlayer.mData.LV, WinRate = iPlayer.mData.WinRate, Leader = Leader(iPlayer) };
	}

	/// <summary>
	/// The soldier leading the player's fight team, with its weapon (none: ID 0).
	/// </summary>
	public static TFMonsterData Leader(TServerPlayer iPlayer)
	{
		TPlayerData aData = iPlayer.mData;
		TSaveItem aLeader = aData.ItemAy[aData.TeamDataAy[aData.FightTeamIDX].DataAy[0] - 1];
		TFMonsterData aMonster = new TFMonsterData(aLeader.ID, aLeader.Lv, 0, aLeader.FWP, aLeader.EMK, aLeader.Mark, 0, 0, 0);
		aMonster.EDataAy = new[] { aLeader.EquipAy[0] != 0 ? aData.EItemAy[aLeader.EquipAy[0] - 1] : default(TSaveEItem) };
		return aMonster;
	}

	public TServerPlayer FindByName(string iName)
	{
		foreach (TServerPlayer aPlayer in mPlayerDic.Values)
			if (aPlayer.mData.Name == iName)
				return aPlayer;
		return null;
	}
}

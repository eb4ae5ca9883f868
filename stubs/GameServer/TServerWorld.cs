// Part of the game server stand-in: the small in-memory world, its players by account and by
// id. A new account gets a new player with a few soldiers and two friends.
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
	/// At the day's first login, the award's day count with this day; later that day 0.
	/// </summary>
	public int LoginAward()
	{
		if (mAwardDay == System.DateTime.Today)
			return 0;
		mAwardDay = System.DateTime.Today;
		return ++mAwardDays;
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
			GameMark = 2,
			NPID = 40001,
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
		return new TFriendData { ManID = iPlayer.mData.ManID, Name = iPlayer.mData.Name, LV = iPlayer.mData.LV, WinRate = iPlayer.mData.WinRate };
	}

	public TServerPlayer FindByName(string iName)
	{
		foreach (TServerPlayer aPlayer in mPlayerDic.Values)
			if (aPlayer.mData.Name == iName)
				return aPlayer;
		return null;
	}
}

using System.Collections.Generic;

/// <summary>
/// The player's data as the server sent it, and the counts and prices derived from it.
/// </summary>
public static class GManData
{
	public static TPlayerData mPlayer;
	public static TDateTime mSeverTime;
	public static TFMonsterInfoData mHelpFriendSoldier;
	public static List<TFMonsterInfoData> mFriendAskData = new List<TFMonsterInfoData>();
	public static uint mDBID;
	public static int mLogitAward;
	public static bool mIsGift;
	public static long mPVPAwardDeadline;
	public static int mPVPAwardHour;
	public static byte mPVPKind;
	public static bool bIsPVPFight;
	public static bool bRecieveMsg;

	public static int mNowItemNum;
	public static int mMaxItemNum;
	public static int mNowEItemNum;
	public static int mMaxEItemNum;

	/// <summary>Soldiers and equipment a player can hold before buying more room.</summary>
	public const int cBaseItemNum = 50;
	/// <summary>Room that one bought lattice adds.</summary>
	public const int cLatticeItemNum = 5;
	public const int cLatticeDiamond = 5;
	public const int cEnergyDiamond = 5;
	public const int cEnergyBuyLimit = 5;
	public const int cYYHelpDiamond = 5;
	public const int cPVPResetDiamond = 5;
	public const int cPVPResetLimit = 3;
	public const int cMoneyGodCount = 10;

	public static void AddEnergy(int iCount)
	{
		mPlayer.Energy += iCount;
	}

	/// <summary>
	/// Changes how many energy items of a kind (0 to 2) the player holds.
	/// </summary>
	public static void AddEngeryItem(int iKind, int iCount)
	{
		mPlayer.UGEAy[iKind] += iCount;
	}

	public static void AddItem(TSaveItem iItem)
	{
		List<TSaveItem> aList = new List<TSaveItem>(mPlayer.ItemAy ?? new TSaveItem[0]);
		aList.Add(iItem);
		mPlayer.ItemAy = aList.ToArray();
	}

	/// <summary>
	/// The friend at iIdx of the friend list (-1 for none) helps in the next war with their leader.
	/// </summary>
	public static void SetHelper(int iIdx)
	{
		mHelpFriendSoldier = iIdx < 0 ? default(TFMonsterInfoData) : new TFMonsterInfoData { Friend = mPlayer.mFriendData[iIdx], FMonster = mPlayer.mFriendData[iIdx].Leader };
	}

	/// <summary>
	/// The friend's place in the friend list, from 1; 0 when they are not a friend.
	/// </summary>
	public static int FindFriendIdx(uint iManID)
	{
		if (mPlayer.mFriendData == null)
			return 0;
		for (int i = 0; i < mPlayer.mFriendData.Length; i++)
			if (mPlayer.mFriendData[i].ManID == iManID)
				return i + 1;
		return 0;
	}

	/// <summary>
	/// The invite code of a player id: the id in base 36.
	/// </summary>
	public static string IDtoEntertainCode(uint iManID)
	{
		const string cDigits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string aCode = string.Empty;
		do
		{
			aCode = cDigits[(int)(iManID % 36)] + aCode;
			iManID /= 36;
		} while (iManID > 0);
		return aCode;
	}

	/// <summary>
	/// How many kinds of soldier the player has collected.
	/// </summary>
	public static int SCollectNum()
	{
		return SCollectNum(mPlayer);
	}

	public static int SCollectNum(TPlayerData iPlayer)
	{
		HashSet<int> aKinds = new HashSet<int>();
		foreach (TSaveItem aItem in iPlayer.ItemAy ?? new TSaveItem[0])
			aKinds.Add(aItem.ID);
		return aKinds.Count;
	}

	public static void SetNowItemCount()
	{
		mNowItemNum = mPlayer.ItemAy == null ? 0 : mPlayer.ItemAy.Length;
	}

	public static void SetMaxItemNum()
	{
		mMaxItemNum = cBaseItemNum + mPlayer.KeepData.BuyBoxNum * cLatticeItemNum;
	}

	public static void SetNowEItemCount()
	{
		mNowEItemNum = mPlayer.EItemAy == null ? 0 : mPlayer.EItemAy.Length;
	}

	public static void SetMaxEItemNum()
	{
		mMaxEItemNum = cBaseItemNum + mPlayer.KeepData.BuyEBoxNum * cLatticeItemNum;
	}

	public static int SLatticeNeedDimand()
	{
		return cLatticeDiamond;
	}

	public static int ELatticeNeedDimand()
	{
		return cLatticeDiamond;
	}

	public static int BuyEnergyNeedDiamond()
	{
		return cEnergyDiamond;
	}

	/// <summary>
	/// Energy refills a day.
	/// </summary>
	public static int BuyEnergeLimitCount()
	{
		return cEnergyBuyLimit;
	}

	public static int BuyYYHelpNeedDimond()
	{
		return cYYHelpDiamond;
	}

	public static int PVPResetNeedDimond()
	{
		return cPVPResetDiamond;
	}

	/// <summary>
	/// PVP resets a day.
	/// </summary>
	public static int PVPResetCount()
	{
		return cPVPResetLimit;
	}

	/// <summary>
	/// Money god draws a day.
	/// </summary>
	public static int GetMoneyGodCount()
	{
		return cMoneyGodCount;
	}
}

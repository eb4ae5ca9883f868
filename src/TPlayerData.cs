/// <summary>
/// One player's saved state: identity, level, currencies, soldiers, teams and daily marks.
/// </summary>
public struct TPlayerData
{
	/// <summary>
	/// Joined with the current time's ticks to make the order id of a Play168 purchase.
	/// </summary>
	public uint ManID;
	public string Name;
	public int LV;
	/// <summary>
	/// Counts toward the next level; TPlayerStateAddData.GetData gives each level's EXP, and 0 for
	/// a level its table lacks.
	/// </summary>
	public uint EXP;
	public int Energy;
	public int MaxEnergy;
	public int Money;
	public uint SMoney;
	public uint FShip;
	public uint Reputation;
	public uint Edicts;
	public uint GodCount;
	public int GDNum2;
	public int LeadPower;
	public uint WinRate;
	/// <summary>
	/// Holds eGameMark bits.
	/// </summary>
	public byte GameMark;
	public byte DayMark;
	public byte[] GreetFlag;
	public byte[] RegardFlag;
	public ushort NPID;
	public ushort NPID2;
	public int NPNum;
	public int HPID;
	public int SPID;
	public int NFID;
	public int NowFNum;
	public int YHSPNum;
	public int BEC;
	public int ADay;
	public int CDay;
	public byte VipClearStageCD;
	public int FightTeamIDX;
	public int PvPTeamIDX;
	/// <summary>
	/// Each team's slots hold 1-based positions in ItemAy, with 0 for an empty slot.
	/// </summary>
	public TTeamDataType2[] TeamDataAy;
	public ushort[] PvPTeam;
	public ushort[] PvPTeam2;
	public ushort[] PvPTeam3;
	public ushort[] DBattleTeam;
	/// <summary>
	/// The owned soldiers; each soldier's EquipAy entries are 1-based indices into EItemAy, with 0
	/// for none.
	/// </summary>
	public TSaveItem[] ItemAy;
	public TSaveEItem[] EItemAy;
	public int[] UGEAy;
	public TBPSData[] BPSAy;
	public TKeepData KeepData;
	public TDSPVPData DSPVP;
	public TFriendData[] mFriendData;
	/// <summary>Each award's tiers claimed, by award id.</summary>
	public System.Collections.Generic.Dictionary<int, int> BonusLVDic;
}

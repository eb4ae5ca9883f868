/// <summary>
/// The names of the asset bundles that the screens load.
/// </summary>
public static class CBundle
{
	/// <summary>
	/// Each value is a file name. GAssetDLoad.BundlePath turns "AddHelpFriend" into
	/// Bundles/AddHelpFriend.unity3d under Resources.Root. LoadAsset keys its cache by the same
	/// string, so the bundle loads once and stays until FreeBundle is called with this exact value.
	/// Renaming a constant leaves loading alone, but editing a string changes which file is opened
	/// and which cache entry is freed.
	/// </summary>
	public const string AddHelpFriend = "AddHelpFriend";
	public const string Award = "Award";
	public const string Boss = "Boss";
	public const string CardPackage = "CardPackage";
	public const string Chat = "Chat";
	public const string ClearReward = "ClearReward";
	public const string CollectionMenu = "CollectionMenu";
	public const string Connect = "Connect";
	public const string DSPVP = "DSPVP";
	public const string DayAward = "DayAward";
	public const string Dismantle = "Dismantle";
	public const string DragonCard = "DragonCard";
	public const string FindSource = "FindSource";
	public const string FriendHelp = "FriendHelp";
	public const string FriendList = "FriendList";
	public const string FriendMail = "FriendMail";
	public const string FriendMenu = "FriendMenu";
	public const string FriendSearch = "FriendSearch";
	public const string FriendSearchEnd = "FriendSearchEnd";
	public const string FriendSelect = "FriendSelect";
	public const string HowToPlay = "HowToPlay";
	public const string JewelStore = "JewelStore";
	public const string Kacha = "Kacha";
	public const string KachaLobby = "KachaLobby";
	public const string MainMenu = "MainMenu";
	/// <summary>
	/// Values are matched exactly, so on a case-sensitive file system "MainWar" and "mainwar" are
	/// different files and different cache entries.
	/// </summary>
	public const string MainWar = "MainWar";
	public const string MyCard = "MyCard";
	public const string MyCardList = "MyCardList";
	public const string NineEightXCard = "NineEightXCard";
	public const string NoviceTeach = "NoviceTeach";
	public const string PVP = "PVP";
	public const string PVPRankAward = "PVPRankAward";
	public const string PVPTeamBuild = "PVPTeamBuild";
	public const string PlayerIDInfo = "PlayerIDInfo";
	public const string PowerMix = "PowerMix";
	public const string Reset = "Reset";
	public const string STAInfo = "STAInfo";
	public const string SecondWar = "SecondWar";
	public const string SellSoldier = "SellSoldier";
	public const string SellSoldierComfirm = "SellSoldierComfirm";
	public const string Setting = "Setting";
	public const string Soldier = "Soldier";
	public const string SoldierBook = "SoldierBook";
	public const string SoldierInfo = "SoldierInfo";
	public const string SoldierInfoList = "SoldierInfoList";
	public const string SoldierList = "SoldierList";
	public const string Store = "Store";
	public const string ToolList = "ToolList";
	public const string SystemFrame = "SystemFrame";
	public const string TeamBuild = "TeamBuild";
	public const string VipInfo = "VipInfo";
	public const string WarConfirm = "WarConfirm";
	public const string WarPrize = "WarPrize";
	public const string WarPrizeDetail = "WarPrizeDetail";
	public const string WarPrizeEnd = "WarPrizeEnd";
	public const string Welcome = "Welcome";
}

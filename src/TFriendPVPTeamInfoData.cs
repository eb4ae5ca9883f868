/// <summary>
/// A friend and the PVP team they fight with.
/// </summary>
public struct TFriendPVPTeamInfoData
{
	public TFriendData Friend;
	public TFMonsterData[] Team;
}

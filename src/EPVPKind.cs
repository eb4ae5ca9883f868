/// <summary>
/// Where a PVP fight was started from.
/// </summary>
public enum EPVPKind
{
	MsgTitle = 0,
	SList,
	FindEnemy,
	FriendList,
	BattleRecord,
	MyBattleRecord,
}

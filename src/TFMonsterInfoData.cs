/// <summary>
/// A friend and the leader soldier they lend.
/// </summary>
public struct TFMonsterInfoData
{
	public TFriendData Friend;
	public TFMonsterData FMonster;
}

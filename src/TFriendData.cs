/// <summary>
/// Another player as a friend list shows them.
/// </summary>
public struct TFriendData
{
	public uint ManID;
	public string Name;
	public int LV;
	public uint WinRate;
	/// <summary>The soldier leading their fight team, who fights for them as a helper.</summary>
	public TFMonsterData Leader;
}

/// <summary>
/// Another player as a friend list shows them.
/// </summary>
public struct TFriendData
{
	public uint ManID;
	public string Name;
	public int LV;
	public uint WinRate;
}

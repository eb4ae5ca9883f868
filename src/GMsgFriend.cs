/// <summary>
/// The friend module's messages: searching a player and asking them to be a friend.
/// </summary>
public class GMsgFriend
{
	public const byte cSearchManData = 1;
	public const byte cAddFriend = 2;

	public static GMsgFriend Self = new GMsgFriend();

	/// <summary>
	/// Set when the answer to the last search has arrived.
	/// </summary>
	public bool mbFriendSearchResultArrive;

	/// <summary>
	/// Searches by id (kind 1) or by name (kind 2).
	/// </summary>
	public static void Send_SearchManData_Msg(int iKind, int iID, string iName)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte((byte)iKind);
		TPacket.PushInt(iID);
		TPacket.PushString(iName);
		GSocket.SendMsg((byte)EClient2Act.Friend, cSearchManData);
	}

	/// <summary>
	/// Asks the player to be a friend; iKind tells where from (0 the search or the chat, 1 a
	/// war's helper).
	/// </summary>
	public static void Send_AddFriend_Msg(uint iManID, byte iKind)
	{
		GSocket.Clear();
		TPacket.PushDWord(iManID);
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.Friend, cAddFriend);
	}
}

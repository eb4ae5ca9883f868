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
	/// Result 1 with the player found (id, name, level and leader soldier as JSON), shown on the
	/// result panel; otherwise a box tells that no player was found.
	/// </summary>
	public static void Rec_SearchManData_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		Self.mbFriendSearchResultArrive = true;
		if (iMsg.GetMsgToByte() != 1)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200077), string.Empty, null);
			return;
		}
		MFriendSearchEndUI aUI = TFriendSearchEndManager.Self.mUI;
		aUI.mManID = iMsg.GetMsgToDWord();
		aUI.mName.text = iMsg.GetMsgToString();
		aUI.mLvNum.text = iMsg.GetMsgToInt().ToString();
		aUI.MData = iMsg.GetMsgToJsonType<TFMonsterData>(false);
		MGameSys.DoStartCoroutine(aUI.ToFriendSearchEnd());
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

	/// <summary>
	/// The request's result: 1 sent, 2 already a friend, 3 no room in the friend list, 4 no such
	/// player; each shows its box.
	/// </summary>
	public static void Rec_AddFriend_Msg(ref TNetMsg iMsg)
	{
		MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200080 + iMsg.GetMsgToByte()), string.Empty, null);
	}
}

using System.Collections.Generic;

/// <summary>
/// The common module's messages: player data refreshes, the status icon, the tutorial's end and
/// the debug reset.
/// </summary>
public static class GMsgCommon
{
	public const byte cGetPlayerData = 1;
	public const byte cPlayerAction = 2;
	public const byte cExitLobby = 3;
	public const byte cReset = 4;
	public const byte cNewPlayerTeachFin = 5;

	/// <summary>
	/// Asks for the player's data; iKind says which part (ePlayerData or PlayerNetCmd), iSub
	/// narrows it, iShow asks the lobby to show the result.
	/// </summary>
	public static void Send_GetPlayerData_Msg(ushort iKind, byte iSub = 0, bool iShow = false)
	{
		GSocket.Clear();
		TPacket.PushInt(iKind);
		TPacket.PushByte(iSub);
		TPacket.PushByte(iShow ? (byte)1 : (byte)0);
		GSocket.SendMsg((byte)EClient2Act.Common, cGetPlayerData);
	}

	/// <summary>
	/// The asked kind, then the player's whole data (JSON), which replaces GManData's and is shown
	/// in the lobby; the friend kind also carries the friend requests received.
	/// </summary>
	public static void Rec_GetPlayerData_Msg(ref TNetMsg iMsg)
	{
		int aKind = iMsg.GetMsgToInt();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		if (aKind == (int)ePlayerData.Friend)
			Rec_FriendAsk(ref iMsg);
		if (TMainUIManger.Self != null && TMainUIManger.Self.mUI != null)
			TMainUIManger.Self.mUI.PlayerDataInit();
	}

	/// <summary>
	/// The friend requests received (JSON), each asker with the soldier he lends.
	/// </summary>
	public static void Rec_FriendAsk(ref TNetMsg iMsg)
	{
		GManData.mFriendAskData = new List<TFMonsterInfoData>(iMsg.GetMsgToJsonType<TFMonsterInfoData[]>(false));
	}

	public static void Send_PlayerAction_Msg(StatusIcon iIcon)
	{
		GSocket.Clear();
		TPacket.PushByte((byte)iIcon);
		GSocket.SendMsg((byte)EClient2Act.Common, cPlayerAction);
	}

	public static void Send_ExitLobby_Msg()
	{
		GSocket.Clear();
		GSocket.SendMsg((byte)EClient2Act.Common, cExitLobby);
	}

	public static void Send_Reset_Msg()
	{
		GSocket.Clear();
		GSocket.SendMsg((byte)EClient2Act.Common, cReset);
	}

	public static void Send_NewPlayerTeachFin_Msg()
	{
		GSocket.Clear();
		GSocket.SendMsg((byte)EClient2Act.Common, cNewPlayerTeachFin);
	}
}

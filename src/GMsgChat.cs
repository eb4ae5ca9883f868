/// <summary>
/// The chat module's messages: a line sent, and each line that arrives handed to the chat.
/// </summary>
public static class GMsgChat
{
	public const byte cChat = 1;

	public static void Send_Chat_Msg(string iChatStr, byte iChannel, string iTarget)
	{
		GSocket.Clear();
		TPacket.PushByte(iChannel);
		TPacket.PushString(iChatStr);
		TPacket.PushString(iTarget);
		GSocket.SendMsg((byte)EClient2Act.Chat, cChat);
	}

	/// <summary>
	/// A line that arrived: channel, speaker, text, target, the speaker's id, picture, item and
	/// mark. Lines of a blocked name are dropped.
	/// </summary>
	public static void Rec_Chat_Msg(ref TNetMsg iMsg)
	{
		eChatChannel aChannel = (eChatChannel)iMsg.GetMsgToByte();
		string aSpeaker = iMsg.GetMsgToString();
		string aChatStr = iMsg.GetMsgToString();
		string aTarget = iMsg.GetMsgToString();
		uint aManID = iMsg.GetMsgToDWord();
		int aHeadPicID = iMsg.GetMsgToInt();
		int aItemID = iMsg.GetMsgToInt();
		byte aMark = iMsg.GetMsgToByte();
		if (MChatUI.ChkLockFriend(aSpeaker))
			return;
		Add_TChatData(new TChatData(aChannel, aSpeaker, aChatStr, aTarget, aManID, aHeadPicID, aItemID, aMark));
	}

	/// <summary>
	/// Hands a line to its channel's list, to the chat's screen once it is built and, but for a
	/// group entry, to the lobby's strip; a private line also updates the new message icons.
	/// </summary>
	public static void Add_TChatData(TChatData iData)
	{
		switch (iData.Channel)
		{
			case eChatChannel.System:
				MChatUI.AddSystemMsgData(iData);
				break;
			case eChatChannel.Private:
				MChatUI.AddPrivateMsgData(iData);
				break;
			case eChatChannel.Group:
				MChatUI.AddGroupData(iData);
				break;
			default:
				MChatUI.AddWorldMsgData(iData);
				break;
		}
		if (TChatMgr.Self != null && TChatMgr.Self.mChatUI != null)
			TChatMgr.Self.mChatUI.SetChatData(iData);
		if (iData.Channel != eChatChannel.Group && TMainUIManger.Self != null && TMainUIManger.Self.mUI != null)
			TMainUIManger.Self.mUI.ShowChatLine(iData);
		if (iData.Channel != eChatChannel.Private)
			return;
		if (TMainUIManger.Self != null)
			TMainUIManger.Self.mUI.CheckNewSecretMsg();
		if (Puzzle.Self != null)
			Puzzle.Self.CheckNewMsg();
	}
}

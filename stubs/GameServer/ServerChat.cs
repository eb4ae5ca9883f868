// Part of the game server stand-in: the chat module. A world line goes to every connected game,
// the sender's among them; a private line goes back to the sender and to the named player when
// that player is connected. Each goes out with the speaker's name, id and leader's picture.
using System.Collections.Generic;

public partial class GameServer
{
	void AddChat()
	{
		Add(EClient2Act.Chat, GMsgChat.cChat, Rec_Chat);
	}

	void Rec_Chat(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer == null)
			return;
		byte aChannel = iMsg.GetMsgToByte();
		string aChatStr = iMsg.GetMsgToString();
		string aTarget = iMsg.GetMsgToString();
		List<TServerClient> aToList = new List<TServerClient>();
		if (aChannel == (byte)eChatChannel.Private)
		{
			aToList.Add(iClient);
			TServerPlayer aTo = mWorld.FindByName(aTarget);
			if (aTo != null && aTo.mClient != null && aTo.mClient != iClient && aTo.mClient.mSocket.Connected)
				aToList.Add(aTo.mClient);
		}
		else
		{
			foreach (TServerClient aClient in Clients)
				if (aClient.mPlayer != null)
					aToList.Add(aClient);
		}
		TPlayerData aData = iClient.mPlayer.mData;
		foreach (TServerClient aClient in aToList)
		{
			TPacket.Clear();
			TPacket.PushByte(aChannel);
			TPacket.PushString(aData.Name);
			TPacket.PushString(aChatStr);
			TPacket.PushString(aTarget);
			TPacket.PushDWord(aData.ManID);
			TPacket.PushInt(LeaderID(aData));
			TPacket.PushInt(0);
			TPacket.PushByte(0);
			aClient.Send(EClient2Act.Chat, GMsgChat.cChat);
		}
	}

	/// <summary>
	/// The soldier kind that leads the player's fight team, 0 for none.
	/// </summary>
	static int LeaderID(TPlayerData iData)
	{
		if (iData.TeamDataAy == null || iData.FightTeamIDX >= iData.TeamDataAy.Length || iData.TeamDataAy[iData.FightTeamIDX].DataAy == null)
			return 0;
		int aIdx = iData.TeamDataAy[iData.FightTeamIDX].DataAy[0] - 1;
		return aIdx >= 0 && iData.ItemAy != null && aIdx < iData.ItemAy.Length ? iData.ItemAy[aIdx].ID : 0;
	}
}

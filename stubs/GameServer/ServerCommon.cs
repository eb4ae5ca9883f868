// Part of the game server stand-in: the common module. A player data request is answered with
// the player's whole data; the status icon is kept; the tutorial's end sets its game mark.
using System.Collections.Generic;

public partial class GameServer
{
	void AddCommon()
	{
		Add(EClient2Act.Common, GMsgCommon.cGetPlayerData, Rec_GetPlayerData);
		Add(EClient2Act.Common, GMsgCommon.cPlayerAction, Rec_PlayerAction);
		Add(EClient2Act.Common, GMsgCommon.cNewPlayerTeachFin, Rec_NewPlayerTeachFin);
		Add(EClient2Act.Common, GMsgCommon.cReset, Rec_Reset);
	}

	/// <summary>
	/// Sends the player's whole data back under the asked kind; the friend kind adds the friend
	/// requests received.
	/// </summary>
	public void SendPlayerData(TServerClient iClient, int iKind)
	{
		TPacket.Clear();
		TPacket.PushInt(iKind);
		TPacket.PushJson(iClient.mPlayer.mData);
		if (iKind == (int)ePlayerData.Friend)
			TPacket.PushJson(FriendAsks(iClient.mPlayer));
		iClient.Send(EClient2Act.Common, GMsgCommon.cGetPlayerData);
	}

	void Rec_GetPlayerData(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer == null)
			return;
		SendPlayerData(iClient, iMsg.GetMsgToInt());
	}

	/// <summary>The status icon each player shows, by id.</summary>
	public readonly Dictionary<uint, StatusIcon> mStatusDic = new Dictionary<uint, StatusIcon>();

	void Rec_PlayerAction(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer != null)
			mStatusDic[iClient.mPlayer.mData.ManID] = (StatusIcon)iMsg.GetMsgToByte();
	}

	void Rec_NewPlayerTeachFin(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer != null)
			GMark.Is(ref iClient.mPlayer.mData.GameMark, 1, true);
	}

	/// <summary>
	/// The player's data starts again as a new player's, under the same id and name; the new data
	/// is sent.
	/// </summary>
	void Rec_Reset(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer == null)
			return;
		TServerPlayer aFresh = mWorld.AddPlayer(iClient.mPlayer.mAccount, iClient.mPlayer.mData.Name, 1);
		mWorld.mPlayerDic.Remove(aFresh.mData.ManID);
		aFresh.mData.ManID = iClient.mPlayer.mData.ManID;
		iClient.mPlayer.mData = aFresh.mData;
		mWorld.mAccountDic[iClient.mPlayer.mAccount] = iClient.mPlayer;
		SendPlayerData(iClient, (int)ePlayerData.All);
	}
}

// Part of the game server stand-in: the friend module. A search by id (kind 1) or by name finds
// a player of the world; a friend request is noted on the asked player's side, and his login and
// friend data carry the requests he has received.
using System.Collections.Generic;

public partial class GameServer
{
	/// <summary>The friend requests each player has received, by id.</summary>
	public readonly Dictionary<uint, List<uint>> mFriendAskDic = new Dictionary<uint, List<uint>>();

	void AddFriend()
	{
		Add(EClient2Act.Friend, GMsgFriend.cSearchManData, Rec_SearchManData);
		Add(EClient2Act.Friend, GMsgFriend.cAddFriend, Rec_AddFriend);
	}

	void Rec_SearchManData(TServerClient iClient, ref TNetMsg iMsg)
	{
		byte aKind = iMsg.GetMsgToByte();
		int aID = iMsg.GetMsgToInt();
		string aName = iMsg.GetMsgToString();
		TServerPlayer aFound;
		if (aKind == 1)
			mWorld.mPlayerDic.TryGetValue((uint)aID, out aFound);
		else
			aFound = mWorld.FindByName(aName);
		TPacket.Clear();
		if (aFound == null)
		{
			TPacket.PushByte(2);
		}
		else
		{
			TPacket.PushByte(1);
			TPacket.PushDWord(aFound.mData.ManID);
			TPacket.PushString(aFound.mData.Name);
			TPacket.PushInt(aFound.mData.LV);
			TPacket.PushJson(TServerWorld.Leader(aFound));
		}
		iClient.Send(EClient2Act.Friend, GMsgFriend.cSearchManData);
	}

	/// <summary>
	/// The friend requests the player has received: each asker and his leader.
	/// </summary>
	TFMonsterInfoData[] FriendAsks(TServerPlayer iPlayer)
	{
		List<uint> aList;
		if (!mFriendAskDic.TryGetValue(iPlayer.mData.ManID, out aList))
			return new TFMonsterInfoData[0];
		return aList.ConvertAll(id => new TFMonsterInfoData { Friend = TServerWorld.ToFriend(mWorld.mPlayerDic[id]), FMonster = TServerWorld.Leader(mWorld.mPlayerDic[id]) }).ToArray();
	}

	void Rec_AddFriend(TServerClient iClient, ref TNetMsg iMsg)
	{
		uint aManID = iMsg.GetMsgToDWord();
		TServerPlayer aTarget;
		byte aResult;
		if (!mWorld.mPlayerDic.TryGetValue(aManID, out aTarget))
			aResult = 4;
		else if (System.Array.Exists(iClient.mPlayer.mData.mFriendData, f => f.ManID == aManID))
			aResult = 2;
		else
		{
			if (!mFriendAskDic.ContainsKey(aManID))
				mFriendAskDic[aManID] = new List<uint>();
			if (!mFriendAskDic[aManID].Contains(iClient.mPlayer.mData.ManID))
				mFriendAskDic[aManID].Add(iClient.mPlayer.mData.ManID);
			aResult = 1;
		}
		TPacket.Clear();
		TPacket.PushByte(aResult);
		iClient.Send(EClient2Act.Friend, GMsgFriend.cAddFriend);
	}
}

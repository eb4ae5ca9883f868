// Part of the game server stand-in: the login. A known account with another password is
// refused; an account still in play elsewhere gets result 3; a new account gets a new player.
using System;

public partial class GameServer
{
	/// <summary>The seconds to the online award that a login tells.</summary>
	public int mOnlineAwardSec = 600;
	/// <summary>The level of a new account's player.</summary>
	public int mNewLevel = 20;

	void AddLogin()
	{
		Add(EClient2Act.Login, GMsgLogin.cLogin, Rec_Login);
	}

	void Rec_Login(TServerClient iClient, ref TNetMsg iMsg)
	{
		string aAccount = iMsg.GetMsgToString();
		string aPassword = iMsg.GetMsgToString();
		TServerPlayer aPlayer;
		if (!mWorld.mAccountDic.TryGetValue(aAccount, out aPlayer))
		{
			aPlayer = mWorld.AddPlayer(aAccount, null, mNewLevel);
			aPlayer.mPassword = aPassword;
		}
		TPacket.Clear();
		if (aPlayer.mPassword != aPassword)
		{
			TPacket.PushByte(2);
		}
		else if (aPlayer.mClient != null && aPlayer.mClient != iClient && aPlayer.mClient.mSocket.Connected)
		{
			TPacket.PushByte(3);
		}
		else
		{
			aPlayer.mClient = iClient;
			iClient.mPlayer = aPlayer;
			int aAwardDay = aPlayer.LoginAward(Now.Date);
			TPacket.PushByte(1);
			TPacket.PushJson(aPlayer.mData);
			TPacket.PushDWord(aPlayer.mData.ManID);
			TPacket.PushInt((int)new DateTimeOffset(Now).ToUnixTimeSeconds());
			TPacket.PushInt(mOnlineAwardSec);
			TPacket.PushInt(aAwardDay);
			TPacket.PushJson(FriendAsks(aPlayer));
			TPacket.PushByte(mDSPVPOpen ? (byte)1 : (byte)0);
		}
		iClient.Send(EClient2Act.Login, GMsgLogin.cLogin);
	}
}

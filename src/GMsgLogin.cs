/// <summary>
/// The login: the account and password to send, and the server's answer, which fills GManData,
/// loads the chat's saved lists and goes to the lobby.
/// </summary>
public static class GMsgLogin
{
	public const byte cLogin = 1;

	static string sAccount = string.Empty;
	static string sPassword = string.Empty;

	public static void SetAccountPassword(string iAccount, string iPassword)
	{
		sAccount = iAccount;
		sPassword = iPassword;
	}

	public static void Send_Login_Msg()
	{
		GSocket.Clear();
		TPacket.PushString(sAccount);
		TPacket.PushString(sPassword);
		GSocket.SendMsg((byte)EClient2Act.Login, cLogin);
	}

	/// <summary>
	/// Result 1 carries the player (JSON), the player's database id, the server's time (unix
	/// seconds, which also sets the activity clock's hour), the seconds to the online award, the
	/// login award's day count (0 when none is due), the friend requests received and 1 when the
	/// cross-server PVP is held today; 2 is a refused login; 3 means the account is still in play
	/// elsewhere.
	/// </summary>
	public static void Rec_Login_Msg(ref TNetMsg iMsg)
	{
		byte aResult = iMsg.GetMsgToByte();
		if (aResult == 3)
		{
			TConnectManager.Self.mUI.HavePlayerFail();
			return;
		}
		TConnectManager.Self.Open(false, 0);
		if (aResult != 1)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200090), string.Empty, null);
			return;
		}
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		GManData.mDBID = iMsg.GetMsgToDWord();
		GManData.mSeverTime = new TDateTime(GTool.ConverDateTime(iMsg.GetMsgToInt()));
		TActivityGiftTime.mSecond = iMsg.GetMsgToInt();
		GManData.mLogitAward = iMsg.GetMsgToInt();
		GMsgCommon.Rec_FriendAsk(ref iMsg);
		GMsgPVP.mDSPVPIsOpen = iMsg.GetMsgToByte() == 1;
		TActivityGiftTime.mActTime = (float)GManData.mSeverTime.DotNETDateTime.TimeOfDay.TotalHours;
		MChatUI.LoadDataFromXml();
		FlurryPostMsg.DPK_AccountLogin();
		if (MMapChanSys.Self.mScene != EScene.Lobby)
			MGameSys.DoStartCoroutine(MMapChanSys.Self.ToLobby());
		GSocket.SendWaiting();
	}
}

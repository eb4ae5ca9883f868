/// <summary>
/// The PVP module's messages: the PVP screen's requests, the cross-server PVP and the world boss.
/// </summary>
public static class GMsgPVP
{
	public const byte cPVP = 1;
	public const byte cCrossServerPVP = 2;

	/// <summary>
	/// True while the cross-server PVP is open today.
	/// </summary>
	public static bool mDSPVPIsOpen;
	/// <summary>
	/// The cross-server PVP's prize, as its text shows it.
	/// </summary>
	public static string mWinnings = string.Empty;

	public static void Send_PVP_Msg(byte iKind, uint iManID, bool iShow, byte iIdx)
	{
		Send(cPVP, iKind, iManID, iShow, iIdx);
	}

	/// <summary>
	/// The player's PVP standing, for any kind asked: the seconds to the next challenge and to
	/// the next award, the award's deadline (unix seconds; its window is mPVPAwardHour hours
	/// after) and the opponents (JSON). The PVP button counts down and shows the open award; the
	/// PVP screen lists the opponents.
	/// </summary>
	public static void Rec_PVP_Msg(ref TNetMsg iMsg)
	{
		iMsg.GetMsgToByte();
		TPVPTime.mCDSecond = iMsg.GetMsgToInt();
		TPVPTime.mAwardSec = iMsg.GetMsgToInt();
		GManData.mPVPAwardDeadline = iMsg.GetMsgToInt();
		GManData.mPVPAwardHour = iMsg.GetMsgToByte();
		TFriendData[] aEnemyAy = iMsg.GetMsgToJsonType<TFriendData[]>(false);
		if (GTool.ConverDateTime(GManData.mPVPAwardDeadline).AddHours(GManData.mPVPAwardHour) > GManData.mSeverTime.DotNETDateTime)
			TMainUIManger.Self.mUI.mPVPBtnPic.spriteName = "GiftBtn";
		if (TPVPManager.Self != null)
			TPVPManager.Self.mUI.SetEnemyList(aEnemyAy);
	}

	public static void Send_CrossServerPVP_Msg(byte iKind, uint iManID = 0, bool iShow = false, byte iIdx = 0)
	{
		Send(cCrossServerPVP, iKind, iManID, iShow, iIdx);
	}

	static void Send(byte iMsg, byte iKind, uint iManID, bool iShow, byte iIdx)
	{
		GSocket.Clear();
		TPacket.PushByte(iKind);
		TPacket.PushDWord(iManID);
		TPacket.PushByte(iShow ? (byte)1 : (byte)0);
		TPacket.PushByte(iIdx);
		GSocket.SendMsg((byte)EClient2Act.PVP, iMsg);
	}

	/// <summary>
	/// Asks to enter the world boss; the answer is GMsgWar's boss entry.
	/// </summary>
	public static void Send_WorldBoss_Msg(byte iKind)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.Boss);
	}
}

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

/// <summary>
/// The soldier module's messages: selling soldiers and breaking down equipment. Both send the
/// chosen serials (1-based places in the player's soldiers or equipment); the answer is the money
/// paid and the player's whole data after it.
/// </summary>
public static class GMsgSoldier
{
	public const byte cSellSoldier = 1;
	public const byte cDecomposeTool = 2;

	public static void Send_SellSoldier_Msg(uint[] iSerialAy)
	{
		Send(cSellSoldier, iSerialAy);
	}

	public static void Send_DecomposeTool_Msg(uint[] iSerialAy)
	{
		Send(cDecomposeTool, iSerialAy);
	}

	static void Send(byte iMsg, uint[] iSerialAy)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte((byte)iSerialAy.Length);
		foreach (uint aSerial in iSerialAy)
			TPacket.PushDWord(aSerial);
		GSocket.SendMsg((byte)EClient2Act.Soldier, iMsg);
	}

	public static void Rec_SellSoldier_Msg(ref TNetMsg iMsg)
	{
		Rec(ref iMsg);
		GManData.SetNowItemCount();
		if (TSoldierListManager.Self != null)
			TSoldierListManager.Self.mUI_2.SellFinish();
	}

	public static void Rec_DecomposeTool_Msg(ref TNetMsg iMsg)
	{
		Rec(ref iMsg);
		GManData.SetNowEItemCount();
		if (TToolListManager.Self != null)
			TToolListManager.Self.mUI.DecomposeFinish();
	}

	/// <summary>
	/// Takes the player's data that came with the answer and tells the money paid.
	/// </summary>
	static void Rec(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		int aMoney = iMsg.GetMsgToInt();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(201007), aMoney), string.Empty);
	}
}

using System.Linq;

/// <summary>
/// The soldier module's messages: selling soldiers, breaking down equipment and the power mix. Each
/// sends the chosen serials (1-based places in the player's soldiers or equipment; the mix's main
/// soldier first); the answer is the money paid and the player's whole data after it.
/// </summary>
public static class GMsgSoldier
{
	public const byte cSellSoldier = 1;
	public const byte cDecomposeTool = 2;
	public const byte cPowerMix = 3;

	public static void Send_SellSoldier_Msg(uint[] iSerialAy)
	{
		Send(cSellSoldier, iSerialAy);
	}

	public static void Send_DecomposeTool_Msg(uint[] iSerialAy)
	{
		Send(cDecomposeTool, iSerialAy);
	}

	public static void Send_PowerMix_Msg(uint iSerial, uint[] iSubAy)
	{
		Send(cPowerMix, iSubAy.Prepend(iSerial).ToArray());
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
			TSoldierListManager.Self.mSellUI.SellFinish();
	}

	public static void Rec_DecomposeTool_Msg(ref TNetMsg iMsg)
	{
		Rec(ref iMsg);
		GManData.SetNowEItemCount();
		if (TToolListManager.Self != null)
			TToolListManager.Self.mUI.DecomposeFinish();
	}

	public static void Rec_PowerMix_Msg(ref TNetMsg iMsg)
	{
		Rec(ref iMsg, 201016);
		GManData.SetNowItemCount();
		TSoldierPowerMixManager.Self.mMixProUI.MixFinish();
	}

	/// <summary>
	/// Takes the player's data that came with the answer and tells the money paid (text iText).
	/// </summary>
	static void Rec(ref TNetMsg iMsg, int iText = 201007)
	{
		TConnectManager.Self.Open(false);
		int aMoney = iMsg.GetMsgToInt();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(iText), aMoney), string.Empty);
	}
}

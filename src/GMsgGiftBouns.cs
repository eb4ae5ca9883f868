/// <summary>
/// The gift module's messages: claiming the PVP award and its answer, and an award's tier.
/// </summary>
public static class GMsgGiftBouns
{
	public const byte cPVPBonus = 1;
	public const byte cGetBonus = 2;

	public static void Send_PVPBonus_Msg()
	{
		GSocket.Clear();
		GSocket.SendMsg((byte)EClient2Act.GiftBouns, cPVPBonus);
	}

	/// <summary>
	/// The diamonds given (0 when there was no award to claim) and the player's data, which
	/// replaces GManData's; the award window closes and the PVP button shows PVP again.
	/// </summary>
	public static void Rec_PVPBonus_Msg(ref TNetMsg iMsg)
	{
		int aDiamond = iMsg.GetMsgToInt();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		GManData.mPVPAwardDeadline = 0;
		TMainUIManger.Self.mUI.mPVPBtnPic.spriteName = "PVPBtn";
		if (aDiamond > 0)
			MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(200127), aDiamond), string.Empty, null);
	}

	/// <summary>
	/// Claims the next tier of the award with the id.
	/// </summary>
	public static void Send_GetBonus_Msg(int iID)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushInt(iID);
		GSocket.SendMsg((byte)EClient2Act.GiftBouns, cGetBonus);
	}

	/// <summary>
	/// Result 1 claimed, 0 the tier is not reached; then the player's data, which replaces
	/// GManData's. The award list shows it.
	/// </summary>
	public static void Rec_GetBonus_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		if (aResult != 1)
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(304102), string.Empty, null);
		TAwardManager.Self.mUI.SetList();
	}
}

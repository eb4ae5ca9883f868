/// <summary>
/// The gift module's messages: claiming the PVP award and its answer.
/// </summary>
public static class GMsgGiftBouns
{
	public const byte cPVPBonus = 1;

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
}

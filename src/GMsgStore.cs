/// <summary>
/// The store module's messages: using an energy item, buying in the secret store and drawing in
/// the gacha.
/// </summary>
public static class GMsgStore
{
	public const byte cAddSTA = 1;
	public const byte cStoreBuy = 2;
	public const byte cCapsuleToy = 3;

	/// <summary>
	/// Uses one energy item of the kind (0 to 2).
	/// </summary>
	public static void Send_AddSTA_Msg(byte iKind)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.Store, cAddSTA);
	}

	/// <summary>
	/// Result 1 and the kind used: the item's energy is added; otherwise the player has none.
	/// </summary>
	public static void Rec_AddSTA_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aKind = iMsg.GetMsgToByte();
		if (aResult != 1)
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200437), string.Empty, null);
		else if (TSTAInfoManager.Self != null)
			TSTAInfoManager.Self.mUI.AddUGECount(aKind);
	}

	/// <summary>
	/// Buys the secret store's goods of the kind.
	/// </summary>
	public static void Send_StoreBuy_Msg(byte iKind)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.Store, cStoreBuy);
	}

	/// <summary>
	/// Result 1 bought, 2 not enough diamonds, 3 the day's limit reached; then the kind and the
	/// player's data, which replaces GManData's. A purchase refreshes the secret store's prices,
	/// a bought siege reset (kind 6) asks for the reset; a refusal shows its box.
	/// </summary>
	public static void Rec_StoreBuy_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aResult = iMsg.GetMsgToByte();
		byte aKind = iMsg.GetMsgToByte();
		GManData.mPlayer = iMsg.GetMsgToJsonType<TPlayerData>(false);
		if (aResult != 1)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(aResult == 2 ? 201027 : 200438), string.Empty, null);
			return;
		}
		if (aKind == 6)
			GMsgWar.Send_ResetWar_Msg(1);
		if (TSecretStoreManager.Self != null)
		{
			TSecretStoreManager.Self.mUI.SetEnergyPrice();
			TSecretStoreManager.Self.mUI.SetSLatticePrice();
			TSecretStoreManager.Self.mUI.SetELatticePrice();
		}
	}

	/// <summary>
	/// Draws in the gacha; the kind names the draw.
	/// </summary>
	public static void Send_CapsuleToy_Msg(byte iKind)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.Store, cCapsuleToy);
	}

	/// <summary>
	/// Result 1, the goods (0 soldiers, 1 equipment), their count and each drawn one (id, weapon
	/// or equipment id, weapon flags, mark, bonus, level): the gacha lobby reveals them, one, ten
	/// or ten and a featured one. Otherwise the player could not pay: a notice, and the go button
	/// comes back.
	/// </summary>
	public static void Rec_CapsuleToy_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		if (TKachaLobbyManager.Self == null)
			return;
		MKachaLobbyUI aUI = TKachaLobbyManager.Self.mUI;
		if (iMsg.GetMsgToByte() != 1)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200053), TUITextManager.Self.GetUIText(100009), aUI.OnMsgBoxOk);
			return;
		}
		bool aEquip = iMsg.GetMsgToByte() == 1;
		int aCount = iMsg.GetMsgToByte();
		ushort[] aID = new ushort[aCount];
		ushort[] aWID = new ushort[aCount];
		byte[] aWFlag = new byte[aCount];
		byte[] aMark = new byte[aCount];
		ushort[] aBonus = new ushort[aCount];
		byte[] aLV = new byte[aCount];
		for (int i = 0; i < aCount; i++)
		{
			aID[i] = (ushort)iMsg.GetMsgToInt();
			aWID[i] = (ushort)iMsg.GetMsgToInt();
			aWFlag[i] = iMsg.GetMsgToByte();
			aMark[i] = iMsg.GetMsgToByte();
			aBonus[i] = (ushort)iMsg.GetMsgToInt();
			aLV[i] = iMsg.GetMsgToByte();
		}
		if (aEquip)
			MGameSys.DoStartCoroutine(aCount == 1 ? aUI.PlayTurnEggWeaponAnim(aWID[0], aMark[0]) : aUI.PlayTurnEggWeapon10Anim(aWID, aMark));
		else if (aCount == 1)
			MGameSys.DoStartCoroutine(aUI.PlayTurnEggAnim(aID[0], aWID[0], aWFlag[0], aMark[0], aBonus[0], aLV[0]));
		else if (aCount == 10)
			MGameSys.DoStartCoroutine(aUI.PlayTurnEgg10Anim(aID, aWID, aWFlag, aMark, aBonus, aLV));
		else
			MGameSys.DoStartCoroutine(aUI.PlayTurnEgg11Anim(aID, aWID, aWFlag, aMark, aBonus, aLV));
	}
}

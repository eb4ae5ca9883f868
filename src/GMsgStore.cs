using UnityEngine;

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
		if (aResult == 1 && TSTAInfoManager.Self != null)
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
	/// Draws in the gacha; the kind names the draw.
	/// </summary>
	public static void Send_CapsuleToy_Msg(byte iKind)
	{
		TConnectManager.Self.Open(true);
		GSocket.Clear();
		TPacket.PushByte(iKind);
		GSocket.SendMsg((byte)EClient2Act.Store, cCapsuleToy);
	}
}

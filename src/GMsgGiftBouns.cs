/// <summary>
/// The gift module's messages: claiming the PVP award.
/// </summary>
public static class GMsgGiftBouns
{
	public const byte cPVPBonus = 1;

	public static void Send_PVPBonus_Msg()
	{
		GSocket.Clear();
		GSocket.SendMsg((byte)EClient2Act.GiftBouns, cPVPBonus);
	}
}

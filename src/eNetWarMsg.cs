/// <summary>
/// The war module's messages: the second byte of a war message's id.
/// </summary>
public enum eNetWarMsg
{
	SendMod = 1,
	GetBonus,
	SendSiege,
	Reset,
	SendModHE,
	SendSiegeP,
	Boss,
	QuickRaid,
	SendModAuto,
}

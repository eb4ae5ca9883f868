/// <summary>
/// What the player keeps across days: diamonds, VIP level, purchase counts and lasting marks.
/// </summary>
public struct TKeepData
{
	public uint Diamond;
	public uint AddDia;
	public int VIP;
	public int BuyBoxNum;
	public int BuyEBoxNum;
	public byte EverMark;
	public byte LoginGiftMark;
}

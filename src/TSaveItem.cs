/// <summary>
/// A soldier the player owns: kind, level, experience and its equipment (1-based indices into
/// the player's equipment, 0 for none).
/// </summary>
public struct TSaveItem
{
	public int ID;
	public byte Lv;
	public uint Exp;
	public int FWP;
	public byte EMK;
	public byte Mark;
	public ushort[] EquipAy;

	public TSaveItem(bool iWithEquip)
	{
		ID = 0;
		Lv = 1;
		Exp = 0;
		FWP = 0;
		EMK = 0;
		Mark = 0;
		EquipAy = iWithEquip ? new ushort[1] : null;
	}
}

/// <summary>
/// An award of the bonus table: what it counts (RKind) and its tiers, each reached at RValue and
/// giving Dia diamonds.
/// </summary>
public class TFileBonusPrizeDataC
{
	public struct TPrizeItem
	{
		public long RValue;
		public uint Dia;
	}

	public int ID;
	public int NameID;
	public uint RKind;
	public TPrizeItem[] ItemAy;
}

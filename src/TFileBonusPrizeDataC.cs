/// <summary>
/// An award of the bonus table: what it counts (RKind) and its tiers, each reached at RValue.
/// </summary>
public class TFileBonusPrizeDataC
{
	public struct TPrizeItem
	{
		public long RValue;
	}

	public int ID;
	public int NameID;
	public uint RKind;
	public TPrizeItem[] ItemAy;
}

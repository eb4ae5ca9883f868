/// <summary>
/// The player's cross-server PVP standing: rank and challenges used today.
/// </summary>
public struct TDSPVPData
{
	public uint PVPOrder;
	public int CHN;
}

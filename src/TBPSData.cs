/// <summary>
/// How often a bonus-time war has been fought.
/// </summary>
public struct TBPSData
{
	public byte Count;
}

/// <summary>
/// A team: the soldiers in its slots as 1-based positions in the player's soldiers, 0 for empty.
/// </summary>
public struct TTeamDataType2
{
	public ushort[] DataAy;

	public TTeamDataType2(ushort[] iDataAy)
	{
		DataAy = iDataAy == null ? null : (ushort[])iDataAy.Clone();
	}
}

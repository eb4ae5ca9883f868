/// <summary>
/// A siege war's bonus: silver, reputation, diamonds and the five gems.
/// </summary>
public struct TPMissonResult
{
	public int WID;
	public int SMN;
	public int Reputation;
	public int Diamond;
	public int[] MaterialAy;
}

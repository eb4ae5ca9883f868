/// <summary>
/// The cross-server PVP's battle rules.
/// </summary>
public static class PuzzlePvP
{
	/// <summary>
	/// The attacks as the cross-server PVP changes them; it has no rule of its own here, so they
	/// pass unchanged.
	/// </summary>
	public static void DSPVPChangeAtk(ePuzzleElement iElement, ePuzzleElement iSubElement, ePuzzleCamp iCamp, int iAtk, int iSubAtk, out int oAtk, out int oSubAtk)
	{
		oAtk = iAtk;
		oSubAtk = iSubAtk;
	}
}

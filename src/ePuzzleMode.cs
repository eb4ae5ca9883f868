/// <summary>
/// The kind of battle being fought.
/// </summary>
public enum ePuzzleMode
{
	PvE = 0,
	PvP,
	SiegePvE,
	Boss,
}

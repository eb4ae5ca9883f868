/// <summary>
/// Bits of the player's game mark.
/// </summary>
public enum eGameMark
{
	Battle = 0,
}

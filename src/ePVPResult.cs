/// <summary>
/// How a PVP match ended for the player.
/// </summary>
public enum ePVPResult
{
	Lose = 0,
	Win,
}

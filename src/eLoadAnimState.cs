/// <summary>
/// The animation the loading screen plays.
/// </summary>
public enum eLoadAnimState
{
	Normal = 0,
}

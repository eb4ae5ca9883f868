/// <summary>
/// The lobby map that is shown.
/// </summary>
public enum eMap
{
	Lobby = 0,
	/// <summary>The normal lobby map, as the chat names it.</summary>
	Nomal = Lobby,
	Castle,
	Kacha,
	Boss,
}

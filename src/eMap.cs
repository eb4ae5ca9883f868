/// <summary>
/// The lobby map that is shown.
/// </summary>
public enum eMap
{
	Lobby = 0,
	Nomal,
	Castle,
	Kacha,
	Boss,
}

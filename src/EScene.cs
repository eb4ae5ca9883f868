/// <summary>
/// The scene the game is in.
/// </summary>
public enum EScene
{
	Login = 0,
	Lobby,
	Game,
}

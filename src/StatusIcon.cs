/// <summary>
/// What the player is doing, shown to others over the player's head in the lobby.
/// </summary>
public enum StatusIcon
{
	None = 0,
	Chat,
	Kacha,
}

/// <summary>
/// Named lobby states, as the values of eLobby they stand for.
/// </summary>
public static class ELobbyState
{
	public const eLobby Normal = eLobby.None;
}

/// <summary>
/// The parts of the player's data that can be asked for.
/// </summary>
public enum ePlayerData
{
	Energy = 1,
	Dimond = 2,
	Friend = 3,
	All = 4,
	AtkSpeConq = 5,
}

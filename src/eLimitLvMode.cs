/// <summary>
/// The feature whose level limit the level box tells of.
/// </summary>
public enum eLimitLvMode
{
	PVP = 0,
	SiegePvE,
}

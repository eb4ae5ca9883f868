/// <summary>
/// The side a soldier fights for.
/// </summary>
public enum ePuzzleCamp
{
	None = 0,
	Wei,
	Shu,
	Wu,
	Qun,
}

/// <summary>
/// Which activity award applies now.
/// </summary>
public enum eAwardMode
{
	None = 0,
	OnLine,
	Evening,
	Evaluate,
	LimitActivity,
}

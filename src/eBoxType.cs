/// <summary>
/// The buttons a message box shows.
/// </summary>
public enum eBoxType
{
	NoBtn = 0,
	OnlyBtn,
	TwoBtn,
	ThreeBtn,
}

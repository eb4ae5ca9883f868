/// <summary>
/// A currency.
/// </summary>
public enum eMoneyKind
{
	Money = 0,
	Energy,
}

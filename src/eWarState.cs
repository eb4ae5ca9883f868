/// <summary>
/// The kind of war on offer.
/// </summary>
public enum eWarState
{
	Normal = 0,
	Specil,
}

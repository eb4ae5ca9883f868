/// <summary>
/// A quality tier.
/// </summary>
public enum EQualityMode
{
	Normal = 0,
}

/// <summary>
/// The text encoding of the server's strings.
/// </summary>
public enum EExtLanguage
{
	ASCII = 0,
	UTF8,
}

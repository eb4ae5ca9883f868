using System.Text;

/// <summary>
/// The text encoding of the strings in the server's messages.
/// </summary>
public static class THandleMsg
{
	public static EExtLanguage sLanguage = EExtLanguage.UTF8;

	public static Encoding TextEncoding
	{
		get { return sLanguage == EExtLanguage.UTF8 ? Encoding.UTF8 : Encoding.ASCII; }
	}
}

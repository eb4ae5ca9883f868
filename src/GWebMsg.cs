/// <summary>
/// Where the game's web service answers.
/// </summary>
public static class GWebMsg
{
	public static string WebServiceURL;
}

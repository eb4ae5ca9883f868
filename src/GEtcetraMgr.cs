/// <summary>
/// The Etcetera plug-in's services the lobby uses: opening a web page.
/// </summary>
public class GEtcetraMgr
{
	public static GEtcetraMgr Instance = new GEtcetraMgr();

	public bool mIsInit;

	public void Init()
	{
		mIsInit = true;
	}

	public static void OpenWeb(string iUrl)
	{
		EtceteraAndroid.showWebView(iUrl);
	}
}

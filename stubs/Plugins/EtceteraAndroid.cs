// Stand-in for Prime31's Etcetera plug-in on Android: local notifications get increasing ids and
// are kept while scheduled and forgotten when cancelled; a web view opened here is only noted.
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public struct TNotification
	{
		public int ID;
		public long SecondsFromNow;
		public string Title;
		public string Subtitle;
		public string TickerText;
	}

	static int sNextID;

	/// <summary>The notifications scheduled and not cancelled, by id.</summary>
	public static readonly Dictionary<int, TNotification> Scheduled = new Dictionary<int, TNotification>();
	/// <summary>The web pages opened, in order.</summary>
	public static readonly List<string> OpenedWebViews = new List<string>();

	public static int scheduleNotification(long iSecondsFromNow, string iTitle, string iSubtitle, string iTickerText, string iExtraData)
	{
		int aID = ++sNextID;
		Scheduled[aID] = new TNotification { ID = aID, SecondsFromNow = iSecondsFromNow, Title = iTitle, Subtitle = iSubtitle, TickerText = iTickerText };
		return aID;
	}

	public static void cancelNotification(int iNotificationID)
	{
		Scheduled.Remove(iNotificationID);
	}

	public static void showWebView(string iUrl)
	{
		OpenedWebViews.Add(iUrl);
	}
}

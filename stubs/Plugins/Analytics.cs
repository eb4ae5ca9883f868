// Stand-ins for the analytics and ad SDKs (Prime31's Flurry plug-in, TalkingData, Partytrack,
// Tapjoy): each records what it is given, in order, and sends nothing anywhere.
using System.Collections.Generic;

public static class FlurryAndroid
{
	/// <summary>Every call, as "name: details", oldest first.</summary>
	public static readonly List<string> Log = new List<string>();
	/// <summary>The timed events that are open now.</summary>
	public static readonly HashSet<string> OpenTimedEvents = new HashSet<string>();

	public static void onStartSession(string iApiKey, bool iLiveData, bool iLogUse, bool iCrashReport)
	{
		Log.Add("onStartSession: " + iApiKey);
	}

	public static void logEvent(string iEventName, bool iIsTimed)
	{
		Log.Add("logEvent: " + iEventName + (iIsTimed ? " (timed)" : string.Empty));
		if (iIsTimed) OpenTimedEvents.Add(iEventName);
	}

	public static void logEvent(string iEventName, Dictionary<string, string> iParameters, bool iIsTimed)
	{
		logEvent(iEventName + " " + string.Join(",", iParameters), iIsTimed);
	}

	public static void endTimedEvent(string iEventName)
	{
		Log.Add("endTimedEvent: " + iEventName);
		OpenTimedEvents.Remove(iEventName);
	}

	public static void onPageView()
	{
		Log.Add("onPageView");
	}

	public static void onError(string iErrorId, string iMessage, string iErrorClass)
	{
		Log.Add("onError: " + iErrorId + " " + iMessage + " " + iErrorClass);
	}
}

public static class TalkingDataGA
{
	public static readonly List<string> Log = new List<string>();

	public static void OnStart(string iAppID, string iChannelID)
	{
		Log.Add("OnStart: " + iAppID + " " + iChannelID);
	}

	public static void OnEnd()
	{
		Log.Add("OnEnd");
	}
}

public static class Partytrack
{
	public static readonly List<string> Log = new List<string>();

	public static void start(int iAppID, string iAppKey)
	{
		Log.Add("start: " + iAppID + " " + iAppKey);
	}
}

public static class TapjoyAndroid
{
	public static readonly List<string> Log = new List<string>();

	public static void init(string iAppID, string iSecretKey, bool iEnableLogging)
	{
		Log.Add("init: " + iAppID);
	}
}

public static class FacebookAndroid
{
	/// <summary>Facebook's init: nothing more than noting that it ran.</summary>
	public static bool Initialized;

	public static void init(bool iPrintDebugLog)
	{
		Initialized = true;
	}
}

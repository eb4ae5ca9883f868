// Stand-in for the Play168 build's Android side: Unity's UnityPlayer class (its currentActivity)
// and the activity's Play168 sign-in and billing. It answers as the Java side does, by
// UnitySendMessage to the connector's object: sign-in with LoginSuccessEvent (the member id) or
// LoginFailEvent; billing always with PayFailEvent (unpaid). Nothing here makes a payment pass.
using System.Collections.Generic;
using UnityEngine;

public static class Play168Activity
{
	public const string cUnityPlayer = "com.unity3d.player.UnityPlayer";
	public const string cActivity = "com.unity3d.player.UnityPlayerActivity";
	const string cConnector = "Play168Connector";

	/// <summary>The member id a sign-in answers.</summary>
	public static string MemberId = "168000001";
	/// <summary>When set, a sign-in answers LoginFailEvent with this error code (e.g. "E001").</summary>
	public static string LoginError;
	/// <summary>Every call the activity got, as "method: arguments", oldest first.</summary>
	public static readonly List<string> Calls = new List<string>();

	/// <summary>
	/// Hands the two Java classes to the engine stand-in's Android bridge.
	/// </summary>
	public static void Register()
	{
		AndroidJavaObject.Classes[cUnityPlayer] = (iMethod, iArgs) => iMethod == "currentActivity" ? new AndroidJavaObject(cActivity) : null;
		AndroidJavaObject.Classes[cActivity] = Call;
	}

	static object Call(string iMethod, object[] iArgs)
	{
		Calls.Add(iMethod + ": " + string.Join(",", iArgs));
		if (iMethod == "Login")
		{
			if (string.IsNullOrEmpty(LoginError))
				UnitySendMessage("LoginSuccessEvent", MemberId);
			else
				UnitySendMessage("LoginFailEvent", MemberId + "," + LoginError);
		}
		else if (iMethod == "Pay")
		{
			// The order id (last argument) and false: no purchase was made.
			UnitySendMessage("PayFailEvent", iArgs[iArgs.Length - 1] + ",false");
		}
		return null;
	}

	static void UnitySendMessage(string iMethod, string iMessage)
	{
		GameObject aObj = GameObject.Find(cConnector);
		if (aObj != null)
			aObj.SendMessage(iMethod, iMessage);
	}
}

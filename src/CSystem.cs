using System.IO;
using UnityEngine;

/// <summary>
/// Game-wide settings: where saves go, the server's address and the URLs it answers, the level
/// limits of the lobby's features and the store version. The server address is a setting that
/// points at this machine.
/// </summary>
public static class CSystem
{
	public static string sServerIP = "127.0.0.1";
	public static int sServerPort = 7650;
	public static int sWebPort = 7651;

	public static string WebRoot
	{
		get { return "http://" + sServerIP + ":" + sWebPort + "/"; }
	}

	public static string ServerStatusURL { get { return WebRoot + "ServerStatus"; } }
	public static string NewVersionURL { get { return WebRoot + "NewVersion"; } }
	public static string WebServiceURL { get { return WebRoot + "WebService"; } }
	public static string SeverListURLV2 { get { return WebRoot + "ServerList"; } }
	public static string DownloadURLV2 { get { return WebRoot + "Download/"; } }

	/// <summary>The folder that saved files go to: "saves" under the working folder.</summary>
	public static string SaveLoadPath = Path.Combine(Directory.GetCurrentDirectory(), "saves");
	public static string cSavePath = string.Empty;
	public static string[] LoadResourcesPathAy = { string.Empty };
	public static string GAssetDLoadCountry = "TW";
	public static string[] CountryAy = { "TW" };

	public static string cLanguage = "TW";
	public static eStoreVersion AndroidCash = eStoreVersion.AndroidGoogle;
	public static string cDeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
	public static string cFlurry_API_Key = "FLURRY_API_KEY";
	public static string TapjoyAppID = "TAPJOY_APP_ID";
	public static string TapjoyAppKey = "TAPJOY_APP_KEY";
	public static string TargetFrameRate = "30";
	public static float OrigFixedUpdateTime = 0.02f;
	public static bool cIsModelFullAnim = true;

	public static bool sDebugFlag;
	public static bool sStandaloneFlag;

	public static int sLimitCastleLV = 10;
	public static int sLimitPVPLV = 15;
	public static int sLimitCrossServerPVPLV = 30;
	public static int sItemBuyLimit = 300;
	public static int sEItemBuyLimit = 300;
}

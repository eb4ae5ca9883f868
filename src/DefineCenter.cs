/// <summary>
/// Build switches: which store and platform kind this build is, and which services it opens.
/// </summary>
public static class DefineCenter
{
	public static eDefineKind sDefineKind = eDefineKind.Puzzle_Android_TWGooglePlay;
	public static string sProductName = "Puzzle";
	public static string sBundleVer = "1";
	public static string sCheckBundleVer = "1";

	public static bool sDebugMode;
	public static bool sEditorMode = true;
	public static bool sNODecompress = true;
	public static bool sIsFTPDownload;
	public static bool sIsFallDownload;
	public static bool sWorldBossTest;

	public static bool sCloseFB;
	public static bool sCloseIAB;
	public static bool sTalkingGame = true;
	public static bool sOpenFlurry = true;
	public static bool sOpenTapjoy;

	public static bool IsServerLanguageUTF8 = true;
}

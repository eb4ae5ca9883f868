/// <summary>
/// The store build of the Android version.
/// </summary>
public enum eStoreVersion
{
	AndroidDebug = 0,
	AndroidGoogle,
	AndroidHK,
	AndroidTW,
}

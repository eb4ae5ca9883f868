using UnityEngine;

/// <summary>
/// Facts about the Android device.
/// </summary>
public static class GAndroidSystem
{
	/// <summary>
	/// True when the device has the memory for the high quality level (1 GB or more).
	/// </summary>
	public static bool AndroidQuilty()
	{
		return SystemInfo.systemMemorySize >= 1024;
	}
}

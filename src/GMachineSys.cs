using UnityEngine;

/// <summary>
/// The machine the game runs on.
/// </summary>
public static class GMachineSys
{
	public static string sDeviceModel;

	public static void Init()
	{
		sDeviceModel = SystemInfo.deviceModel;
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The download screen's install choice (small or full package), shown while the update runs.
/// </summary>
public class TFTPUIMgr
{
	public static TFTPUIMgr Self;

	public Transform mInstallModeUI;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFTPUIMgr();
		Self.mInstallModeUI = GBuild.BuildPrefab("InstallMode").transform;
		MGameSys.Self.Anchor2D.AddChild(Self.mInstallModeUI.gameObject);
		Self.mInstallModeUI.gameObject.SetActive(false);
		yield return true;
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		Object.Destroy(Self.mInstallModeUI.gameObject);
		Self = null;
		yield return true;
	}
}

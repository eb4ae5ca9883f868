using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Which downloadable sets are open and at what version.
/// </summary>
public struct TVerData
{
	public int BasicVer;
	public bool BasicIsOpen;
	public int SodierVer;
	public bool SodierIsOpen;
	public int BasicSodierVer;
	public bool BasicSodierIsOpen;
	public int AnimVer;
	public bool AnimIsOpen;
	public int RoomVer;
	public bool RoomIsOpen;
	public int MusicVer;
	public bool MusicIsOpen;
	public int VideoVer;
	public bool VideoIsOpen;
	public int FinalVer;
	public bool FinalIsOpen;
}

public struct TDownloadSetData
{
	public string SizeKind;
}

public struct TDownloadSetCode
{
	public bool IsFirstDownload;
}

/// <summary>
/// Loads asset bundles by name (each a file in the Bundles folder of the resources) and hands
/// their prefabs to the caller's coroutine; keeps each loaded bundle until it is freed. Also
/// holds the download settings and asks the server for its list.
/// </summary>
public static class GAssetDLoad
{
	public delegate IEnumerator TOnAssetBundle(Object[] iBundle);
	public delegate void TOnLoadEvent(string iName);
	public delegate void TOnFail(int iErrorNo, string iErrText);
	public delegate IEnumerator TOnCheck();

	public static MonoBehaviour sMono;
	public static string eCountry;
	public static string sSavePath;
	public static string sDownLoadPath;
	public static string[] sCountryFileAy;
	public static string sSeverListPath;
	/// <summary>The servers' names, one a line of the server list.</summary>
	public static string[] sSeverList = new string[0];

	public static TVerData mVerData;
	public static TDownloadSetData sSetData;
	public static TDownloadSetCode sSetCode;
	public static bool mIsConnectError;

	public static TOnLoadEvent sOnStartLoad;
	public static TOnLoadEvent sOnLoadOneOK;
	public static TOnLoadEvent sOnLoadOneStart;
	public static TOnEvent sOnDownloadErrorEvent;
	public static TOnEvent sOnSeverErrorEvent;
	public static TOnCheck sOnCheckKindSize;

	static readonly Dictionary<string, AssetBundle> sBundleDic = new Dictionary<string, AssetBundle>();

	public static string BundlePath(string iName)
	{
		return Path.Combine(Resources.Root, "Bundles", iName + ".unity3d");
	}

	/// <summary>
	/// Loads the bundle (once) and runs iOnLoad with its prefabs on sMono, until it ends.
	/// </summary>
	public static IEnumerator LoadAsset(string iName, TOnAssetBundle iOnLoad)
	{
		AssetBundle aBundle;
		if (!sBundleDic.TryGetValue(iName, out aBundle))
		{
			aBundle = AssetBundle.CreateFromFile(BundlePath(iName));
			if (aBundle == null)
			{
				Debug.LogError("GAssetDLoad: no bundle " + iName);
				yield break;
			}
			sBundleDic[iName] = aBundle;
		}
		yield return sMono.StartCoroutine(iOnLoad(aBundle.LoadAll()));
	}

	public static void FreeBundle(string iName)
	{
		AssetBundle aBundle;
		if (sBundleDic.TryGetValue(iName, out aBundle))
		{
			aBundle.Unload(false);
			sBundleDic.Remove(iName);
		}
	}

	public static IEnumerator FreeBundle()
	{
		foreach (string aName in new List<string>(sBundleDic.Keys))
			FreeBundle(aName);
		yield return true;
	}

	/// <summary>
	/// The bundles ship whole here, so there is nothing to unpack.
	/// </summary>
	public static IEnumerator StartFirstDecompress()
	{
		yield break;
	}

	public static IEnumerator StartDecompress()
	{
		yield break;
	}

	/// <summary>
	/// Decides the download size kind; the bundles ship whole here, so nothing is fetched.
	/// </summary>
	public static IEnumerator StartUpdate(TOnFail iOnFail)
	{
		if (sOnCheckKindSize != null)
			yield return sMono.StartCoroutine(sOnCheckKindSize());
	}

	/// <summary>
	/// Asks the server for its list; when it cannot be reached, sOnSeverErrorEvent is told.
	/// </summary>
	public static IEnumerator GetSeverList()
	{
		WWW aWWW = new WWW(sSeverListPath);
		yield return aWWW;
		if (!string.IsNullOrEmpty(aWWW.error))
		{
			Debug.Log("GetSeverList: " + aWWW.error);
			mIsConnectError = true;
			if (sOnSeverErrorEvent != null)
				sOnSeverErrorEvent();
			yield break;
		}
		sSeverList = aWWW.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	}
}

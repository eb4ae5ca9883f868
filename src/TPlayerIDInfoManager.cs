/*
 * Owns the single panel that shows the player ID info. Init loads its asset bundle once and builds
 * the panel in a callback, and Free tears it down in reverse. Self is set before the load starts,
 * so a second Init during loading does nothing.
 */
using System.Collections;
using UnityEngine;

public class TPlayerIDInfoManager
{
	public static TPlayerIDInfoManager Self;

	public MPlayerIDInfoUI mUI;

	public GameObject mObj;

	private TPlayerIDInfoManager()
	{
	}

	public static IEnumerator Init()
	{
		if (Self == null)
		{
			Self = new TPlayerIDInfoManager();
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.PlayerIDInfo, Self.PlayerIDInfoFinishData));
		}
	}

	public static IEnumerator Free()
	{
		if (Self == null)
		{
			yield break;
		}
		// The panel is detached first, and one frame passes before its atlas, bundle and object
		// are released.
		Self.mUI.RemoveParent();
		yield return true;
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.PlayerIDInfo);
		Self.mUI.Free();
		Self = null;
	}

	private IEnumerator PlayerIDInfoFinishData(Object[] iBundle)
	{
		yield return true;
		mObj = iBundle.Build("PlayerIDInfo", "PlayerIDInfo");
		mObj.transform.Translate(2000f, 0f, 0f);
		mObj.SetActive(true);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mObj));
		mUI = mObj.AddComponent<MPlayerIDInfoUI>();
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);
		mUI.mOrinPos = new Vector3(0f, 0f, -168.7473f);
		mUI.HidePos = new Vector3(0f, 0f, -168.7473f);
		mUI.Init();
		mObj.SetActive(false);
		mUI.gameObject.transform.localPosition = new Vector3(0f, 0f, -168.7473f);
	}
}

/*
 * Builds the drop-source panel once from the FindSource bundle, hidden under the 2D anchor at
 * local z -300. Free detaches it, frees its atlas and bundle, and clears the singleton.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton owner of the panel that tells where a material drops.
/// </summary>
public class TFindSourceManager
{
	public static TFindSourceManager Self;

	public MFindSourceUI mUI;

	public static IEnumerator Init()
	{
		yield return true;
		// A repeat Init while Self is set is a no-op.
		if (Self != null)
			yield break;
		Self = new TFindSourceManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FindSource, Self.FindSourceFinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		yield return true;
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.FindSource);
		Self.mUI.Free();
		Self = null;
	}

	IEnumerator FindSourceFinishData(Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("FindSource", "FindSource");
		mUI = aMainObj.AddComponent<MFindSourceUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		// The panel is hidden before it is parented, so it shows only when something turns it on.
		mUI.gameObject.SetActive(false);
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);
		mUI.LocalPostion(new Vector3(0, 0, -300));
		mUI.Init();
	}
}

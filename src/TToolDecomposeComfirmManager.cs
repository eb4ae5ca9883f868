/*
 * Manages the single dismantle confirmation panel with the same load, build and release flow as
 * the sell confirmation manager, but from the Dismantle bundle and prefab.
 */
using System.Collections;
using UnityEngine;

public class TToolDecomposeComfirmManager
{
	public static TToolDecomposeComfirmManager Self;

	public MToolDecomposeComfirmUI mUI;

	public GameObject mObj;

	private TToolDecomposeComfirmManager()
	{
	}

	public static IEnumerator Init()
	{
		if (Self == null)
		{
			Self = new TToolDecomposeComfirmManager();
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Dismantle, Self.ToolDecomposeComfirmFinishData));
		}
	}

	/// <summary>
	/// Does nothing when Self is null. Otherwise one frame passes, then the panel is detached, its
	/// atlas and bundle are freed, the object is destroyed and Self is cleared so Init can load it
	/// again.
	/// </summary>
	public static IEnumerator Free()
	{
		if (Self != null)
		{
			yield return true;
			Self.mUI.RemoveParent();
			GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
			GAssetDLoad.FreeBundle(CBundle.Dismantle);
			Self.mUI.Free();
			Self = null;
		}
	}

	private IEnumerator ToolDecomposeComfirmFinishData(Object[] iBundle)
	{
		mObj = iBundle.Build("Dismantle", "Dismantle");
		mUI = mObj.AddComponent<MToolDecomposeComfirmUI>();
		mObj.transform.Translate(1000f, 0f, 0f);
		mObj.SetActive(true);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mObj));
		MGameSys.Self.Anchor2D.AddChild(mObj);
		mObj.LocalScale(Vector3.one);
		mUI.mOrinPos = new Vector3(0f, 0f, -200f);
		mUI.HidePos = new Vector3(0f, 0f, -200f);
		mUI.Init();
		mObj.transform.localPosition = new Vector3(0f, 0f, -200f);
		mObj.SetActive(false);
	}
}

/*
 * Holds the single soldier sell confirmation panel. Init starts the bundle load once, the callback
 * builds and prepares the panel, and Free releases it. Here Free waits a frame before detaching
 * the panel rather than after.
 */
using System.Collections;
using UnityEngine;

public class TSoldierSellComfirmManager
{
	public static TSoldierSellComfirmManager Self;

	public MSoldierSellComfirmUI mUI;

	public GameObject mObj;

	private TSoldierSellComfirmManager()
	{
	}

	public static IEnumerator Init()
	{
		if (Self == null)
		{
			Self = new TSoldierSellComfirmManager();
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SellSoldierComfirm, Self.SellSoldierComfirmFinishData));
		}
	}

	public static IEnumerator Free()
	{
		if (Self != null)
		{
			yield return true;
			Self.mUI.RemoveParent();
			GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
			GAssetDLoad.FreeBundle(CBundle.SellSoldierComfirm);
			Self.mUI.Free();
			Self = null;
		}
	}

	private IEnumerator SellSoldierComfirmFinishData(Object[] iBundle)
	{
		// The component is attached before the atlas wait. The object stays active through that
		// wait and is hidden only after Init and positioning at z -200.
		mObj = iBundle.Build("SellSoldierConfirm", "SellSoldierConfirm");
		mUI = mObj.AddComponent<MSoldierSellComfirmUI>();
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

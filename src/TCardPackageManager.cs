/*
 * Singleton loader for the card package screen. Init creates Self once and loads the CardPackage
 * bundle. Its callback PlayFinishData builds the UI object, attaches MCardPackageUI, plugs back
 * atlases, parents it under the 2D anchor and then calls Init. Free reverses these steps and
 * clears Self, so a later Init loads the bundle again.
 */
using UnityEngine;
using System.Collections;

public class TCardPackageManager
{
	public static TCardPackageManager Self;			// 卡片語法中心
	public MCardPackageUI mUI;						// 卡片語法介面
    /*
     * 初始化
     * 讀取UI介面
     */
	public static IEnumerator Init()
	{
        yield return true;
		// A repeated Init does nothing while Self exists.
		if (Self != null)
		{
			yield break;
		}
		Self = new TCardPackageManager();
        // 讀取ＵＩ介面
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.CardPackage, Self.PlayFinishData));
	}
	/*
	 * 釋放記憶體
	 */
	public static IEnumerator Free()
	{
		if (Self == null)
		{
			yield break;
		}
		yield return true;
		// Teardown order: detach, free the atlases and the bundle, destroy the UI, then clear
		// Self.
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.CardPackage);
		Self.mUI.Free();
        Self = null;
	}
	/* 
     * 建立栓入遊戲中心後的小遊戲重要資訊
     */
    IEnumerator PlayFinishData(Object[] iBundle)
	{
        yield return true;
		GameObject aMainObj = iBundle.Build("CardPackage", "CardPackage");					// 相簿面板物件
		mUI = aMainObj.AddComponent<MCardPackageUI>();							// 建立小遊戲性質中心在面板上
		// Shifted by +1000 on x while the atlases are plugged and shifted back by -1000
		// afterwards, so the position is unchanged before reparenting.
		mUI.transform.Translate(1000, 0, 0);

		mUI.gameObject.SetActive(true);
		yield return GAltasManger.PlugBackAlta(aMainObj);										// 固定字型

		mUI.gameObject.SetActive(false);
		mUI.transform.Translate(-1000, 0, 0);
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);											// ui初始化大小
		// The rest position is taken after reparenting and scaling.
		mUI.mOrinPos = mUI.transform.localPosition;								// 設置UI理想點

		mUI.Init();
	}
}

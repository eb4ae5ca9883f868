/*
 * Singleton loader for the friend search screen. Init creates Self once and loads the FriendSearch
 * bundle. FriendSearchFinishData builds the screen, attaches MFriendSearchUI and plugs back
 * atlases. It then hides the screen, parents it under the 2D anchor, records its rest and hide
 * positions and calls Init. Free detaches and releases everything, then clears Self.
 */
using UnityEngine;
using System.Collections;

public class TFriendSearchManager
{
	public static TFriendSearchManager Self;			// 卡片語法中心
	public MFriendSearchUI mUI;						// 卡片語法介面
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
		Self = new TFriendSearchManager();
        // 讀取ＵＩ介面
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FriendSearch, Self.FriendSearchFinishData));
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
		// Free waits one frame, then detaches, frees the atlases and the bundle, destroys the UI
		// and clears Self.
		yield return true;
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.FriendSearch);
		Self.mUI.Free();
        Self = null;
	}
	/* 
     * 建立栓入遊戲中心後的小遊戲重要資訊
     */
    IEnumerator FriendSearchFinishData(Object[] iBundle)
	{
        yield return true;
		GameObject aMainObj = iBundle.Build("FriendSearch", "FriendSearch");					// 相簿面板物件
		mUI = aMainObj.AddComponent<MFriendSearchUI>();							// 建立小遊戲性質中心在面板上
		// The +1000 x shift is undone by -1000 once the atlases are plugged back.
		mUI.transform.Translate(1000, 0, 0);

		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));										// 固定字型

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);											// ui初始化大小
		// The rest position is whatever local position remains after reparenting; HidePos is a
		// fixed point with z of -24.
		mUI.mOrinPos = mUI.transform.localPosition;								// 設置UI理想點
        mUI.HidePos = new Vector3(0.7407407f,
                                    -34.77804f,
                                    -24);

        // Init runs last, so the search screen sets itself up after it is placed and hidden.
        mUI.Init();
	}
}

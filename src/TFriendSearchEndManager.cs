/*
 * Singleton loader for the friend search result popup. Init creates Self once and loads the
 * FriendSearchEnd bundle. FriendSearchEndFinishData builds the popup, attaches MFriendSearchEndUI
 * and plugs back atlases. It then hides the popup, parents it under the 2D anchor, pins it to a
 * fixed point and calls Init. Free detaches and releases everything, then clears Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TFriendSearchEndManager
{
	public static TFriendSearchEndManager Self;			
    public MFriendSearchEndUI mUI;						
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
		Self = new TFriendSearchEndManager();
        // 讀取ＵＩ介面
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FriendSearchEnd, Self.FriendSearchEndFinishData));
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
		GAssetDLoad.FreeBundle(CBundle.FriendSearchEnd);
		Self.mUI.Free();
        Self = null;
	}
	/* 
     * 建立栓入遊戲中心後的小遊戲重要資訊
     */
    IEnumerator FriendSearchEndFinishData(Object[] iBundle)
	{
        yield return true;
		GameObject aMainObj = iBundle.Build("FriendSearchEnd", "FriendSearchEnd");					// 相簿面板物件
        mUI = aMainObj.AddComponent<MFriendSearchEndUI>();							// 建立小遊戲性質中心在面板上
		// Unlike the card package and friend menu loaders, this one does not activate the object
		// before plugging back atlases.
		mUI.transform.Translate(1000, 0, 0);

		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));										// 固定字型

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);											// ui初始化大小
        // The local position is forced to a fixed point, and that same point is stored as the rest
        // position.
        mUI.mOrinPos = mUI.transform.localPosition = new Vector3(0.7407407f,
            -34.77804f,
            -150);					// 設置UI理想點
        // HidePos equals the rest position, so showing and hiding this popup does not change its
        // place.
        mUI.HidePos = new Vector3(0.7407407f,
                                    -34.77804f,
                                    -150);
        // Init runs after the popup is placed and hidden; ToFriendSearchEnd shows it later.
        mUI.Init();
	}
}

/*
 * Singleton loader for the friends menu, following the same steps as the other screen managers.
 * Init creates Self once and loads the FriendMenu bundle. FriendFinishData builds the "Friend"
 * object, attaches MFriendMenuUI, plugs back atlases while it is active, parents it under the 2D
 * anchor, sets its rest and hide positions and calls Init. Free detaches and releases everything,
 * then clears Self.
 */
using UnityEngine;
using System.Collections;

public class TFriendMenuManager
{
	public static TFriendMenuManager Self;			// 名片語法中心
	public MFriendMenuUI mUI;						// 名片語法介面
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
		Self = new TFriendMenuManager();
        // 讀取ＵＩ介面
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.FriendMenu, Self.FriendFinishData));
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
		// Free waits one frame, then tears down in this order: detach, free the atlases and the
		// bundle, destroy the UI, then clear Self.
		yield return true;
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.FriendMenu);
		Self.mUI.Free();
        Self = null;
	}
	/* 
     * 建立栓入遊戲中心後的小遊戲重要資訊
     */
    IEnumerator FriendFinishData(Object[] iBundle)
	{
        yield return true;
		GameObject aMainObj = iBundle.Build("Friend", "Friend");					// 相簿面板物件
		mUI = aMainObj.AddComponent<MFriendMenuUI>();							// 建立小遊戲性質中心在面板上
		// The +1000 x shift is reversed by -1000 after the atlas step.
		mUI.transform.Translate(1000, 0, 0);

		mUI.gameObject.SetActive(true);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));										// 固定字型

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);											// ui初始化大小
		// The rest position is the local position after reparenting; HidePos is a fixed point
		// 724.29 along x.
		mUI.mOrinPos = mUI.transform.localPosition;								// 設置UI理想點
        mUI.HidePos = new Vector3(724.29f,
            0,
            0);

        // Init runs last, so MFriendMenuUI looks up its children once the object is in its final
        // hierarchy.
        mUI.Init();
	}
}

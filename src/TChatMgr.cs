/*
 * Builds the chat screen and its block-list screen once from the Chat bundle, and hangs both under
 * the chat anchor. Free takes them down and clears the singleton, so Init can build them again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the chat screen and its block list under the chat root, and keeps the lobby state that
/// the chat was opened from.
/// </summary>
public class TChatMgr
{
	public static TChatMgr Self;
	public static eLobby mLastState;

	public MChatUI mChatUI;
	public MChatUnlockUI mChatUnlockUI;

	public static IEnumerator Init()
	{
		yield return true;
		// A second Init while Self is set builds nothing.
		if (Self != null)
			yield break;
		Self = new TChatMgr();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Chat, Self.ChatFinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		yield return true;
		// Detaches the chat screen before its atlas and bundle are freed, then destroys the
		// block-list screen as well.
		Self.mChatUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mChatUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.Chat);
		Self.mChatUI.Free();
		Object.Destroy(Self.mChatUnlockUI.gameObject);
		Self = null;
	}

	IEnumerator ChatFinishData(Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build("Chat", "Chat");
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		MGameSys.Self.mChatAnchor2D.AddChild(aMainObj);
		aMainObj.LocalScale(Vector3.one);
		mChatUI = aMainObj.AddComponent<MChatUI>();
		mChatUI.Init();
		// The chat screen starts hidden; the block-list screen is left active.
		mChatUI.gameObject.SetActive(false);

		GameObject aUnlockObj = iBundle.Build("ChatUnlock", "ChatUnlock");
		MGameSys.Self.mChatAnchor2D.AddChild(aUnlockObj);
		aUnlockObj.LocalScale(Vector3.one);
		mChatUnlockUI = aUnlockObj.AddComponent<MChatUnlockUI>();
		mChatUnlockUI.Init();
	}
}

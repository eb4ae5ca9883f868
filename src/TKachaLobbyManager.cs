using System.Collections;
using UnityEngine;

/// <summary>
/// The gacha lobby of the gacha map: its screen (MKachaLobbyUI) set to the draw kind of MKachaUI,
/// and the name plate its reveals show.
/// </summary>
public class TKachaLobbyManager
{
	public static TKachaLobbyManager Self;
	public MKachaLobbyUI mUI;
	public MKachaOpenUI mOpenUI;

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null)
			yield break;
		Self = new TKachaLobbyManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.KachaLobby, Self.PlayFinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		yield return true;
		Self.mOpenUI.Free();
		Self.mUI.Free();
		GAssetDLoad.FreeBundle(CBundle.KachaLobby);
		Self = null;
	}

	IEnumerator PlayFinishData(Object[] iBundle)
	{
		yield return true;
		// The name plate waits out of sight until a reveal shows it.
		GameObject aOpenObj = iBundle.Build("KachaOpen", "KachaOpen");
		mOpenUI = aOpenObj.AddComponent<MKachaOpenUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aOpenObj));
		MGameSys.Self.Anchor2D.AddChild(aOpenObj);
		mOpenUI.LocalScale(Vector3.one);
		mOpenUI.mOrinPos = new Vector3(0, 300, 0);
		mOpenUI.HidePos = new Vector3(0, 800, 0);
		aOpenObj.SetActive(false);

		GameObject aMainObj = iBundle.Build("KachaLobby", "KachaLobby");
		mUI = aMainObj.AddComponent<MKachaLobbyUI>();
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		MGameSys.Self.Anchor2D.AddChild(aMainObj);
		mUI.LocalScale(Vector3.one);
		mUI.LocalPostion(Vector3.zero);
		yield return MGameSys.Self.StartCoroutine(mUI.Init());
		mUI.SetKachaKind(MKachaUI.mKind);
	}
}

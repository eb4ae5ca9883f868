using System.Collections;
using UnityEngine;

/// <summary>
/// A screen's manager: Init loads the screen's bundle once, builds its panel off to the side while
/// the atlases plug back, then hides it under the 2D anchor and keeps its UI as Self.mUI; Free
/// lets it all go.
/// </summary>
public abstract class TPanelManager<TMgr, TUI>
	where TMgr : TPanelManager<TMgr, TUI>, new()
	where TUI : MBaseUI
{
	public static TMgr Self;

	public TUI mUI;

	protected abstract string BundleName { get; }

	protected abstract string PrefabName { get; }

	public static IEnumerator Init()
	{
		yield return true;
		if (Self != null)
			yield break;
		Self = new TMgr();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(Self.BundleName, Self.FinishData));
	}

	public static IEnumerator Free()
	{
		if (Self == null)
			yield break;
		yield return true;
		Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(Self.BundleName);
		Self.mUI.Free();
		Self = null;
	}

	IEnumerator FinishData(Object[] iBundle)
	{
		yield return true;
		GameObject aMainObj = iBundle.Build(PrefabName, PrefabName);
		mUI = aMainObj.AddComponent<TUI>();
		mUI.transform.Translate(1000, 0, 0);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		mUI.gameObject.SetActive(false);
		mUI.transform.Translate(-1000, 0, 0);
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);
		mUI.mOrinPos = mUI.transform.localPosition;
		mUI.HidePos = new Vector3(724.29f, 0, 0);
		mUI.Init();
	}
}

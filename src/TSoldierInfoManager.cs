/*
 * Keeps one soldier info panel alive between Init and Free, building it from its bundle in a
 * callback and exposing Visible to show or hide it. Free detaches the panel, waits a frame, then
 * releases the atlas, bundle and object before clearing Self.
 */
using System.Collections;
using UnityEngine;

public class TSoldierInfoManager
{
	public static TSoldierInfoManager Self;

	public MSoldierInfoUI mUI;

	public GameObject mObj;

	public TIconInfo mSoldierInfo;

	private TSoldierInfoManager()
	{
	}

	public static IEnumerator Init()
	{
		if (Self == null)
		{
			Self = new TSoldierInfoManager();
			yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierInfo, Self.SoldierInfoFinishData));
		}
	}

	public static IEnumerator Free()
	{
		if (Self == null)
		{
			yield break;
		}
		Self.mUI.RemoveParent();
		yield return true;
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.SoldierInfo);
		Self.mUI.Free();
		Self = null;
	}

	private IEnumerator SoldierInfoFinishData(Object[] iBundle)
	{
		yield return true;
		mObj = iBundle.Build("SoldierInfo_2", "SoldierInfo_2");
		mObj.transform.Translate(2000f, 0f, 0f);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mObj));
		mUI = mObj.AddComponent<MSoldierInfoUI>();
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		mUI.LocalScale(Vector3.one);
		mUI.mOrinPos = new Vector3(0f, 0f, -168.7473f);
		// Unlike the shown position, the hide position is offset by 1000 on x.
		mUI.HidePos = new Vector3(1000f, 0f, -168.7473f);
		mUI.Init();
		mObj.SetActive(false);
		mUI.gameObject.transform.localPosition = new Vector3(0f, 0f, -168.7473f);
	}

	/// <summary>
	/// True calls Show and false calls UnShow. mUI is only set once loading has finished.
	/// </summary>
	public void Visible(bool iBool)
	{
		if (iBool)
		{
			mUI.Show();
		}
		else
		{
			mUI.UnShow();
		}
	}
}

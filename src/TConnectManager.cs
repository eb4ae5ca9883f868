/*
 * Loads the Connect bundle once, builds the "Connecting" object with an MConnect, and forwards
 * Open and Close to it. Init waits a frame and does nothing if an instance exists; Free unparents
 * the object, releases its atlases and bundle, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class TConnectManager {

	public static TConnectManager Self;
	
	public MConnect mUI;	
	
	public static IEnumerator Init() {
		yield return true;
		if(Self != null) yield break;
		
		// Self is set before loading ends; mUI, needed by Open and Close, exists only once
		// ConnectFinishData runs.
		Self = new TConnectManager();			
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset( CBundle.Connect, 
																													Self.ConnectFinishData));			
	}
	
	public static IEnumerator Free() {
		if(Self == null) yield break;

		yield return true;
		
		//從最上層移除
		Self.mUI.RemoveParent();
		
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.Connect);
		
		Self.mUI.Free();
		
		Self = null;
	}
	
	IEnumerator ConnectFinishData(UnityEngine.Object[] iBundle) {
		yield return true;
				
		GameObject aMainObj = 	iBundle.Build("Connecting", "Connecting");
		
		mUI = aMainObj.AddComponent<MConnect>();

		// The object sits 1000 units aside while its atlases are plugged back, then returns,
		// inactive, under Anchor2D.
		mUI.transform.Translate(1000, 0, 0);
		
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		
		mUI.gameObject.SetActive(false);
		mUI.transform.Translate(-1000, 0, 0);
		
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		
		mUI.LocalScale(Vector3.one);
		// MConnect.Init runs last, after parenting and scaling.
		mUI.Init();
	}
	
	/// <summary>
	/// iKind defaults to 0, the only kind that is timed.
	/// </summary>
	public void Open(bool iVisible, int iKind = 0)
	{
		mUI.Open(iVisible , iKind);
	}
	
	public void Close()
	{
		mUI.Close();
	}
}

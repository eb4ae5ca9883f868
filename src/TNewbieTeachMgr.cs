/*
 * Loads the HowToPlay bundle once, builds its object with an MNewbieTeachUI and keeps it as mUI.
 * Init waits a frame and does nothing if an instance exists; Free unparents the object, releases
 * its atlases and bundle, then frees the panel.
 */
using UnityEngine;
using System.Collections;

public class TNewbieTeachMgr {
	public static TNewbieTeachMgr Self;
		
	public MNewbieTeachUI mUI;	
	
	public static IEnumerator Init() {
		yield return true;
		if(Self != null) yield break;
		
		Self = new TNewbieTeachMgr();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset( CBundle.HowToPlay,
																													Self.TeachFinishData));	
	}
	
	public static IEnumerator Free() {
		if(Self == null) yield break;

		yield return true;
				
		// 從最上層移除
		Self.mUI.RemoveParent();
		
		GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.HowToPlay);				
		
		Self.mUI.Free();
		
		Self = null;
	}
	
	IEnumerator TeachFinishData(UnityEngine.Object[] iBundle) {
		yield return true;
				
		GameObject aMainObj = 	iBundle.Build("HowToPlay", "HowToPlay");
		
		mUI = aMainObj.AddComponent<MNewbieTeachUI>();
		mUI.transform.Translate(1000, 0, 0);
				
		// The object is active while its atlases are plugged back 1000 units aside, then
		// deactivated and moved back under Anchor2D.
		mUI.gameObject.SetActive(true);
			
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
		
		mUI.gameObject.SetActive(false);
		mUI.transform.Translate(-1000, 0, 0);
		
		MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
		
		mUI.LocalScale(Vector3.one);
		
		// The panel's own Init is started as a separate coroutine on MGameSys and is not waited
		// for here.
		MGameSys.Self.StartCoroutine(mUI.Init());
	}
}

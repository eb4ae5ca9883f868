using UnityEngine;

/// <summary>
/// Plays the cutscenes: one at a time, each a prefab from Resources/Cutscene with its animation.
/// </summary>
public class TCutsceneMgr
{
	public static TCutsceneMgr Self = new TCutsceneMgr();

	public MCutsceneUI mCutsceneUI;

	public void StartCutscene(TCutsceneType iType)
	{
		if (mCutsceneUI != null)
			mCutsceneUI.FreeActiveCR();
		GameObject aObj = GBuild.BuildPrefab("Cutscene/" + iType);
		mCutsceneUI = aObj.AddComponent<MCutsceneUI>();
		mCutsceneUI.Play(iType.ToString());
	}
}

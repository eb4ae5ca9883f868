using System.Collections;

/// <summary>
/// The power mix's material panel: the material chosen for the mix; a click on it tells where the
/// material drops.
/// </summary>
public class MSoldierPowerMixProUI : MBaseUI
{
	public int mMaterialID;

	public override void Init()
	{
		UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("Material");
		aBtn.target = gameObject;
		aBtn.functionName = "FindSourceEvent";
	}

	public int GetMaterialID()
	{
		return mMaterialID;
	}

	void FindSourceEvent()
	{
		MGameSys.DoStartCoroutine(ShowFindSource());
	}

	IEnumerator ShowFindSource()
	{
		yield return MGameSys.DoStartCoroutine(TFindSourceManager.Init());
		TFindSourceManager.Self.mUI.ShowUI();
	}
}

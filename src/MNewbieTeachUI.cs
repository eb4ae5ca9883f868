using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial panel.
/// </summary>
public class MNewbieTeachUI : MBaseUI
{
	/// <summary>
	/// Shows the panel once the lobby is up; a tap on it hides it.
	/// </summary>
	public new IEnumerator Init()
	{
		UIButtonMessage aTap = gameObject.AddComponent<UIButtonMessage>();
		aTap.target = gameObject;
		aTap.functionName = "UnShowNoviceTeachWithoutAnim";
		while (MMapChanSys.Self.mScene != EScene.Lobby)
			yield return true;
		Show();
	}

	public void UnShowNoviceTeachWithoutAnim()
	{
		gameObject.SetActive(false);
	}
}

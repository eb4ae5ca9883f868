using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial panel.
/// </summary>
public class MNewbieTeachUI : MBaseUI
{
	public new IEnumerator Init()
	{
		yield return true;
	}

	public void UnShowNoviceTeachWithoutAnim()
	{
		gameObject.SetActive(false);
	}
}

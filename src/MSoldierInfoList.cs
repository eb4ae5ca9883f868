using System.Collections;
using UnityEngine;

/// <summary>
/// A soldier kind's details, as the chat's soldier link opens them.
/// </summary>
public class MSoldierInfoList : MBaseUI
{
	public override void Init()
	{
	}

	public IEnumerator SetContent(TFMonsterData iData)
	{
		yield return true;
	}
}

using UnityEngine;

/// <summary>
/// One soldier's details.
/// </summary>
public class MSoldierInfoUI : MBaseUI
{
	public override void Init()
	{
	}
}

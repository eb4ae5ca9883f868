using UnityEngine;

/// <summary>
/// The account reset box.
/// </summary>
public class MResetUI : MBaseUI
{
	public override void Init()
	{
	}

	public void ToReset()
	{
		Show();
	}
}

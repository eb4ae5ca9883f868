using UnityEngine;

/// <summary>
/// The battle settings screen.
/// </summary>
public class MWarSettingUI : MBaseUI
{
	public override void Init()
	{
	}
}

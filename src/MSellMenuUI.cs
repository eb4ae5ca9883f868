using UnityEngine;

/// <summary>
/// The soldier sale menu.
/// </summary>
public class MSellMenuUI : MBaseUI
{
	public override void Init()
	{
	}
}

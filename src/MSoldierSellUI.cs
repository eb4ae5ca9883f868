using UnityEngine;

/// <summary>
/// The soldier sale list.
/// </summary>
public class MSoldierSellUI : MBaseUI
{
	public override void Init()
	{
	}
}

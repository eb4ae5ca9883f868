using UnityEngine;

/// <summary>
/// The MyCard point list.
/// </summary>
public class MBuyPointUI : MBaseUI
{
	public override void Init()
	{
	}
}

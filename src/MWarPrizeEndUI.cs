using UnityEngine;

/// <summary>
/// The war prize received.
/// </summary>
public class MWarPrizeEndUI : MBaseUI
{
}

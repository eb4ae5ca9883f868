using UnityEngine;

/// <summary>
/// The MyCard payment page.
/// </summary>
public class MMyCardUI : MBaseUI
{
}

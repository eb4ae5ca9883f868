using UnityEngine;

/// <summary>
/// The 98X card payment page.
/// </summary>
public class MNineEightXCardUI : MBaseUI
{
}

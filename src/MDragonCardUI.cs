using UnityEngine;

/// <summary>
/// The dragon card payment page.
/// </summary>
public class MDragonCardUI : MBaseUI
{
}

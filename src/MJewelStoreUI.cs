using UnityEngine;

/// <summary>
/// The diamond store.
/// </summary>
public class MJewelStoreUI : MBaseUI
{
}

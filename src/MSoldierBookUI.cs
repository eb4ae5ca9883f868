using UnityEngine;

/// <summary>
/// The soldier book.
/// </summary>
public class MSoldierBookUI : MBaseUI
{
}

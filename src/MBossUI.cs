using UnityEngine;

/// <summary>
/// The world boss screen; mFireWork celebrates the boss's fall.
/// </summary>
public class MBossUI : MBaseUI
{
}

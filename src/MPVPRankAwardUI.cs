using UnityEngine;

/// <summary>
/// The PVP rank award list.
/// </summary>
public class MPVPRankAwardUI : MBaseUI
{
}

using UnityEngine;

/// <summary>
/// The details of one war prize.
/// </summary>
public class MWarPrizeDetailUI : MBaseUI
{
}

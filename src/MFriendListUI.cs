using UnityEngine;

/// <summary>
/// The friend list.
/// </summary>
public class MFriendListUI : MBaseUI
{
}

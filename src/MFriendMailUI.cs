using UnityEngine;

/// <summary>
/// The friend requests received.
/// </summary>
public class MFriendMailUI : MBaseUI
{
}

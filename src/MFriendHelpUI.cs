using UnityEngine;

/// <summary>
/// The list of friends that can help in a war.
/// </summary>
public class MFriendHelpUI : MBaseUI
{
}

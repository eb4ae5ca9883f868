using UnityEngine;

/// <summary>
/// The confirmation before a war.
/// </summary>
public class MWarConfirmUI : MBaseUI
{
	/// <summary>
	/// From the confirmation back to the helper choice.
	/// </summary>
	public void WarConfirmToFriendHelp()
	{
		UnShow();
	}
}

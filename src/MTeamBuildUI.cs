using UnityEngine;

/// <summary>
/// The team editor.
/// </summary>
public class MTeamBuildUI : MBaseUI
{
	/// <summary>
	/// Compares the edited teams with the player's; nothing is edited here, so nothing is sent.
	/// </summary>
	public void CompareData()
	{
	}
}

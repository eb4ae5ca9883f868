using System.Collections;
using UnityEngine;

/// <summary>
/// The list of the player's soldiers.
/// </summary>
public class MSoldierListUI : MBaseUI
{
	public enum eListMode
	{
		Normal = 0,
		PowerMixToSoldierList_ChooseSub,
	}

	public eListMode mListMode;

	public new IEnumerator Init()
	{
		yield return true;
	}

	public void ChangeSortMode(int iMode)
	{
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The list of a main war's second wars.
/// </summary>
public class MSecondWarUI : MBaseUI
{
	public int[] mWarIDAy = new int[0];
	public int mKind;
	public string mTitle = string.Empty;

	public IEnumerator SetWarList()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, mTitle);
		yield return true;
	}
}

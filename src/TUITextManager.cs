using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI text table: each text id with its text, loaded from the Text/UIText data file
/// ("id TAB text" a line).
/// </summary>
public class TUITextManager
{
	public static TUITextManager Self;

	Dictionary<int, string> mTextDic = new Dictionary<int, string>();

	public static IEnumerator Init()
	{
		if (Self != null) yield break;
		Self = new TUITextManager();
		TextAsset aAsset = Resources.Load("Text/UIText", typeof(TextAsset)) as TextAsset;
		if (aAsset != null)
			Self.Parse(aAsset.text);
		yield return true;
	}

	/// <summary>
	/// The table stays loaded: the lobby keeps asking for its texts after the update is done.
	/// </summary>
	public static IEnumerator Free()
	{
		yield break;
	}

	void Parse(string iText)
	{
		foreach (string aLine in iText.Split('\n'))
		{
			int aTab = aLine.IndexOf('\t');
			int aID;
			if (aTab > 0 && int.TryParse(aLine.Substring(0, aTab), out aID))
				mTextDic[aID] = aLine.Substring(aTab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// The text of an id; an id the table lacks gives an empty text.
	/// </summary>
	public string GetUIText(int iID)
	{
		string aText;
		return mTextDic.TryGetValue(iID, out aText) ? aText : string.Empty;
	}
}

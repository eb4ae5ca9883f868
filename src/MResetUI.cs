using UnityEngine;

/// <summary>
/// The account reset box: OK starts the player's data again from the beginning.
/// </summary>
public class MResetUI : MBaseUI
{
	public override void Init()
	{
		TextMesh aWord = this.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aWord);
		aWord.text = TUITextManager.Self.GetUIText(201024);
		SetBtn("OkBtn", "ResetEvent", 100001);
		SetBtn("CancelBtn", "CancelEvent", 100002);
	}

	void SetBtn(string iPath, string iFunName, int iTextID)
	{
		UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>(iPath);
		aBtn.target = gameObject;
		aBtn.functionName = iFunName;
		TextMesh aWord = aBtn.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aWord);
		aWord.text = TUITextManager.Self.GetUIText(iTextID);
	}

	public void ToReset()
	{
		Show();
	}

	void ResetEvent()
	{
		GMsgCommon.Send_Reset_Msg();
		UnShow();
	}

	void CancelEvent()
	{
		UnShow();
	}
}

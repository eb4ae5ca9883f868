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
		this.SetBtn("OkBtn", "ResetEvent", 100001);
		this.SetBtn("CancelBtn", "CancelEvent", 100002);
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

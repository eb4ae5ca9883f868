using UnityEngine;

/// <summary>
/// The breakdown confirmation: OK sends the breakdown of the chosen equipment, Cancel closes it
/// and keeps them chosen.
/// </summary>
public class MToolDecomposeComfirmUI : MBaseUI
{
	uint[] mSerialAy;
	UILabel mWord;

	public override void Init()
	{
		mWord = this.GetComponent<UILabel>("Word");
		this.SetBtn("OkBtn", "OkBtnEvent", 100001);
		this.SetBtn("CancelBtn", "CancelBtnEvent", 100002);
	}

	public void Open(uint[] iSerialAy)
	{
		mSerialAy = iSerialAy;
		mWord.text = string.Format(TUITextManager.Self.GetUIText(201006), iSerialAy.Length);
		Show();
	}

	void OkBtnEvent()
	{
		UnShow();
		GMsgSoldier.Send_DecomposeTool_Msg(mSerialAy);
	}

	void CancelBtnEvent()
	{
		UnShow();
	}
}

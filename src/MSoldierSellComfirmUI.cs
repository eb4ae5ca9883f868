using UnityEngine;

/// <summary>
/// The sale confirmation: OK sends the sale of the chosen soldiers, Cancel closes it and keeps
/// them chosen.
/// </summary>
public class MSoldierSellComfirmUI : MBaseUI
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
		mWord.text = string.Format(TUITextManager.Self.GetUIText(TextID), iSerialAy.Length);
		Show();
	}

	void OkBtnEvent()
	{
		UnShow();
		Send(mSerialAy);
	}

	protected virtual int TextID
	{
		get { return 201005; }
	}

	protected virtual void Send(uint[] iSerialAy)
	{
		GMsgSoldier.Send_SellSoldier_Msg(iSerialAy);
	}

	void CancelBtnEvent()
	{
		UnShow();
	}
}

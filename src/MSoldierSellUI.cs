using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sale bar under the soldier list in its sale mode: the soldiers chosen, in the order chosen,
/// and the sell button, which asks for confirmation (MSoldierSellComfirmUI).
/// </summary>
public class MSoldierSellUI : MBaseUI
{
	public List<uint> mChosenList = new List<uint>();
	UILabel mNumWord;

	public override void Init()
	{
		mNumWord = this.GetComponent<UILabel>("Word_Num");
		this.SetBtn("SellBtn", "SellBtnEvent", 201001);
	}

	/// <summary>
	/// Chooses the soldier, or lets it go when it was chosen; a soldier in a team is not chosen.
	/// </summary>
	public void Choose(TIconInfo iInfo)
	{
		if (iInfo.IsUse)
			return;
		if (!mChosenList.Remove(iInfo.Serial))
			mChosenList.Add(iInfo.Serial);
		ShowNum();
	}

	public void ShowNum()
	{
		mNumWord.text = string.Format(TUITextManager.Self.GetUIText(201004), mChosenList.Count);
	}

	void SellBtnEvent()
	{
		if (mChosenList.Count > 0)
			MGameSys.DoStartCoroutine(OpenComfirm());
	}

	IEnumerator OpenComfirm()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierSellComfirmManager.Init());
		TSoldierSellComfirmManager.Self.mUI.Open(mChosenList.ToArray());
	}

	/// <summary>
	/// The sale is done: nothing stays chosen and the list shows the soldiers left.
	/// </summary>
	public void SellFinish()
	{
		mChosenList.Clear();
		ShowNum();
		TSoldierListManager.Self.mUI.Refresh();
	}
}

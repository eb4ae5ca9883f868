/*
 * Builds and runs a modal panel that shows the player's ID, a code derived from it and eight
 * labelled stats. Init, called once after the component is added, binds every TextMesh by child
 * path, registers each with the dynamic font manager, fills the fixed titles and leaves the value
 * slots empty. Show refills the values from GManData, raises the shared black frame and activates
 * the panel. UnShow, which the OK button triggers, reverses those steps, and Free destroys the
 * whole object.
 */
using UnityEngine;

public class MPlayerIDInfoUI : MBaseUI
{
	private UIButtonMessage Event_OkBtn;

	private TextMesh Word_OkBtn;

	private TextMesh Word_Title;

	private TextMesh Word_ID;

	private TextMesh Word_Code;

	private TextMesh Word_Num;

	private TextMesh Word_Title1;

	private TextMesh Word_Title2;

	private TextMesh Word_Title3;

	private TextMesh Word_Title4;

	private TextMesh Word_Title5;

	private TextMesh Word_Title6;

	private TextMesh Word_Title7;

	private TextMesh Word_Title8;

	private TextMesh Word_Num1;

	private TextMesh Word_Num2;

	private TextMesh Word_Num3;

	private TextMesh Word_Num4;

	private TextMesh Word_Num5;

	private TextMesh Word_Num6;

	private TextMesh Word_Num7;

	private TextMesh Word_Num8;

	/// <summary>
	/// Each label is registered with TDynamicTextManager before its text is assigned. The value
	/// slots start empty because the real numbers are only filled in by UpdateOnShow.
	/// </summary>
	public void Init()
	{
		Word_Title = this.GetComponent<TextMesh>("Word_Ttile");
		TDynamicTextManager.Self.AddFont(Word_Title);
		// Only the title and the code caption are wrapped in a black colour tag; the numbered
		// titles keep the mesh's own colour.
		Word_Title.text = TUITextManager.Self.GetUIText(200543).ToHtmlColor("#000000");
		Word_Code = this.GetComponent<TextMesh>("Word_Code");
		TDynamicTextManager.Self.AddFont(Word_Code);
		Word_Code.text = TUITextManager.Self.GetUIText(200584).ToHtmlColor("#000000");
		Word_Title1 = this.GetComponent<TextMesh>("Word_Title_1");
		TDynamicTextManager.Self.AddFont(Word_Title1);
		Word_Title1.text = TUITextManager.Self.GetUIText(200544);
		Word_Title2 = this.GetComponent<TextMesh>("Word_Title_2");
		TDynamicTextManager.Self.AddFont(Word_Title2);
		Word_Title2.text = TUITextManager.Self.GetUIText(200545);
		Word_Title3 = this.GetComponent<TextMesh>("Word_Title_3");
		TDynamicTextManager.Self.AddFont(Word_Title3);
		Word_Title3.text = TUITextManager.Self.GetUIText(200546);
		Word_Title4 = this.GetComponent<TextMesh>("Word_Title_4");
		TDynamicTextManager.Self.AddFont(Word_Title4);
		Word_Title4.text = TUITextManager.Self.GetUIText(200547);
		Word_Title5 = this.GetComponent<TextMesh>("Word_Title_5");
		TDynamicTextManager.Self.AddFont(Word_Title5);
		Word_Title5.text = TUITextManager.Self.GetUIText(200548);
		Word_Title6 = this.GetComponent<TextMesh>("Word_Title_6");
		TDynamicTextManager.Self.AddFont(Word_Title6);
		Word_Title6.text = TUITextManager.Self.GetUIText(200549);
		Word_Title7 = this.GetComponent<TextMesh>("Word_Title_7");
		TDynamicTextManager.Self.AddFont(Word_Title7);
		Word_Title7.text = TUITextManager.Self.GetUIText(200550);
		Word_Title8 = this.GetComponent<TextMesh>("Word_Title_8");
		TDynamicTextManager.Self.AddFont(Word_Title8);
		Word_Title8.text = TUITextManager.Self.GetUIText(200583);
		Word_Num1 = this.GetComponent<TextMesh>("Word_Num_1");
		TDynamicTextManager.Self.AddFont(Word_Num1);
		Word_Num1.text = string.Empty;
		Word_Num2 = this.GetComponent<TextMesh>("Word_Num_2");
		TDynamicTextManager.Self.AddFont(Word_Num2);
		Word_Num2.text = string.Empty;
		Word_Num3 = this.GetComponent<TextMesh>("Word_Num_3");
		TDynamicTextManager.Self.AddFont(Word_Num3);
		Word_Num3.text = string.Empty;
		Word_Num4 = this.GetComponent<TextMesh>("Word_Num_4");
		TDynamicTextManager.Self.AddFont(Word_Num4);
		Word_Num4.text = string.Empty;
		Word_Num5 = this.GetComponent<TextMesh>("Word_Num_5");
		TDynamicTextManager.Self.AddFont(Word_Num5);
		Word_Num5.text = string.Empty;
		Word_Num6 = this.GetComponent<TextMesh>("Word_Num_6");
		TDynamicTextManager.Self.AddFont(Word_Num6);
		Word_Num6.text = string.Empty;
		Word_Num7 = this.GetComponent<TextMesh>("Word_Num_7");
		TDynamicTextManager.Self.AddFont(Word_Num7);
		Word_Num7.text = string.Empty;
		Word_Num8 = this.GetComponent<TextMesh>("Word_Num_8");
		TDynamicTextManager.Self.AddFont(Word_Num8);
		Word_Num8.text = string.Empty;
		Word_ID = this.GetComponent<TextMesh>("Word_ID");
		TDynamicTextManager.Self.AddFont(Word_ID);
		Word_ID.text = string.Empty;
		Word_Num = this.GetComponent<TextMesh>("Word_Num");
		TDynamicTextManager.Self.AddFont(Word_Num);
		Word_Num.text = string.Empty;
		Word_OkBtn = this.GetComponent<TextMesh>("OkBtn/Word");
		TDynamicTextManager.Self.AddFont(Word_OkBtn);
		Word_OkBtn.text = TUITextManager.Self.GetUIText(200542);
		// The button sends a message by name, so functionName must stay equal to the OnOkBtnEvent
		// method name or clicks will reach nothing.
		Event_OkBtn = this.AddComponent<UIButtonMessage>("OkBtn");
		Event_OkBtn.target = gameObject;
		Event_OkBtn.functionName = "OnOkBtnEvent";
	}

	/// <summary>
	/// Destroys the object this component sits on, so the instance must not be used afterwards. The
	/// manager calls it after detaching the panel and freeing its atlas and bundle.
	/// </summary>
	public void Free()
	{
		Object.Destroy(gameObject);
	}

	public override void Show()
	{
		// Values are rebuilt on every Show, so a stat that changed while the panel was hidden is
		// current when it opens.
		UpdateOnShow();
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);
		// Show and UnShow move the frame to the same x and y and differ only in z: -144.5728 here
		// against 2.06274 when hidden.
		TMainUIManger.Self.mUI.mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, -144.5728f));
		gameObject.SetActive(true);
	}

	private void UpdateOnShow()
	{
		// The ID line is the caption text followed directly by ManID, so an ID of 1234 gives the
		// caption and then 1234, coloured light yellow.
		Word_ID.text = (TUITextManager.Self.GetUIText(200551) + GManData.mPlayer.ManID).ToHtmlColor("#FFFF99");
		Word_Num.text = GManData.IDtoEntertainCode(GManData.mPlayer.ManID).ToHtmlColor("#FFFF99");
		Word_Num1.text = GManData.mPlayer.Reputation.ToString();
		Word_Num2.text = GManData.mPlayer.Edicts.ToString();
		Word_Num3.text = GManData.mPlayer.SMoney.ToString();
		Word_Num4.text = GManData.mPlayer.FShip.ToString();
		// The counters must be recomputed before mNowItemNum and mMaxItemNum are read. With 12
		// items and a cap of 50 the label reads 12/50.
		GManData.SetNowItemCount();
		GManData.SetMaxItemNum();
		Word_Num5.text = GManData.mNowItemNum + "/" + GManData.mMaxItemNum;
		// The same order applies to the second counter pair, which feeds the sixth slot.
		GManData.SetNowEItemCount();
		GManData.SetMaxEItemNum();
		Word_Num6.text = GManData.mNowEItemNum + "/" + GManData.mMaxEItemNum;
		Word_Num7.text = GManData.SCollectNum().ToString();
		Word_Num8.text = GManData.mPlayer.GodCount.ToString();
	}

	public override void UnShow()
	{
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		TMainUIManger.Self.mUI.mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, 2.06274f));
		gameObject.SetActive(false);
	}

	public void OnOkBtnEvent()
	{
		UnShow();
	}
}

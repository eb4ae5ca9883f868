using UnityEngine;

/// <summary>
/// The confirmation before a war: the war, its energy and the helper; the start button enters
/// the war, and for the normal and special wars the auto button clears it the typed number of
/// times.
/// </summary>
public class MWarConfirmUI : MBaseUI
{
	TextMesh mWarWord;
	TextMesh mHelperWord;
	UIInput mAutoInput;
	GameObject mAutoBtn;

	public override void Init()
	{
		mWarWord = GetWord("Frame/Word_War");
		mHelperWord = GetWord("Frame/Word_Helper");
		this.SetBtn("Frame/StartBtn", "StartEvent", 100001);
		mAutoBtn = this.SetBtn("Frame/AutoBtn", "AutoEvent", 200904).gameObject;
		mAutoInput = this.GetComponent<UIInput>("Frame/AutoInput");
		mAutoInput.maxChars = 2;
	}

	TextMesh GetWord(string iPath)
	{
		TextMesh aWord = this.GetComponent<TextMesh>(iPath);
		TDynamicTextManager.Self.AddFont(aWord);
		return aWord;
	}

	/// <summary>
	/// Shows the war being fought and the chosen helper, with the back button to the helpers.
	/// </summary>
	public void ToWarConfirm()
	{
		int aWarID = TFileWar.sNowWarID;
		bool aYY = TFileWar.sNowWarKind == 3;
		mWarWord.text = TUITextManager.Self.GetUIText(aYY ? TFileYYWar.Self.mWar.FindData(aWarID).NameID : TFileWar.Self.mWar.FindData(aWarID).NameID)
			+ " " + string.Format(TUITextManager.Self.GetUIText(200903), aYY ? TFileYYWar.Self.mWar.FindData(aWarID).ENG : TFileWar.Self.mWar.FindData(aWarID).ENG);
		mHelperWord.text = GManData.mHelpFriendSoldier.Friend.ManID != 0 ? GManData.mHelpFriendSoldier.Friend.Name : TUITextManager.Self.GetUIText(200902);
		mAutoBtn.SetActive(!aYY);
		mAutoInput.gameObject.SetActive(!aYY);
		mAutoInput.text = string.Empty;
		TMainUIManger.Self.mUI.mNowUI = this;
		gameObject.SetActive(true);
		Show();
		TMainUIManger.Self.BackBtn("WarConfirmToFriendHelp", gameObject, string.Empty);
	}

	void StartEvent()
	{
		if (TFileWar.sNowWarKind == 3)
			GMsgWar.Send_IntoYYWar_Msg(TFileWar.sNowWarID);
		else
			GMsgWar.Send_IntoNormalWar_Msg(TFileWar.sNowWarID);
	}

	void AutoEvent()
	{
		GMsgWar.Send_IntoNormalWarAuto_Msg(TFileWar.sNowWarID, mAutoInput.text.ToByte());
	}

	/// <summary>
	/// From the confirmation back to the helper choice.
	/// </summary>
	public void WarConfirmToFriendHelp()
	{
		UnShow();
		TFriendHelpManager.Self.mUI.ToFriendHelp();
	}
}

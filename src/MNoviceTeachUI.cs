using System.Collections;
using UnityEngine;

/// <summary>
/// The novice award screen: its text tells the time left to the next award.
/// </summary>
public class MNoviceTeachUI : MBaseUI
{
	public TextMesh mTeachText;

	public override void Init()
	{
		mTeachText = this.GetComponent<TextMesh>("Word_Teach");
		TDynamicTextManager.Self.AddFont(mTeachText);
	}

	public IEnumerator ShowNoviceTeach()
	{
		gameObject.SetActive(true);
		// Opened by its own button, not through the lobby's OpenUI, so it brings out the green
		// bar and puts the right-hand buttons away itself.
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RightTopThreeBtn(false);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
		yield return true;
	}

	/// <summary>
	/// The time left to the next award, as minutes and seconds.
	/// </summary>
	public void SetAwardText(byte iMinute, byte iSecond)
	{
		mTeachText.text = iMinute.ToString("00") + ":" + iSecond.ToString("00");
	}
}

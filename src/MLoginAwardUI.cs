/*
 * Builds and drives a seven-day login reward panel. Init starts an NPC avatar loading in a
 * coroutine, adds a large click area that closes the panel, shows the Get marker for each rewarded
 * day, and fills the texts by UI text id. Closing only hides the panel and asks the welcome
 * manager to free it. Free destroys the panel's GameObject.
 */
using UnityEngine;
using System.Collections;
public class MLoginAwardUI:MBaseUI {
	GameObject[] mStampBtn;
	int mMaxStampCount;
	public void Init() {
		MGameSys.DoStartCoroutine(BuildNpc());
		UIButtonMessage aFrame = gameObject.AddComponent<UIButtonMessage>();
		aFrame.trigger = UIButtonMessage.Trigger.OnClick;
		aFrame.target = gameObject;
		aFrame.functionName = "CloseUIEvent";
		// The 2000 by 5000 collider lets a click almost anywhere on the panel reach CloseUIEvent
		// through the UIButtonMessage added above.
		var aBox = gameObject.AddComponent<BoxCollider>();
		aBox.size = new Vector3(2000, 5000, 1);
		mMaxStampCount = 7;
		mStampBtn = new GameObject[mMaxStampCount];
		// The markers must be collected before StampEvent runs, because it indexes mStampBtn.
		for (int i = 0; i < mMaxStampCount; i++) {
			mStampBtn[i] = this.FindChild("Day_" + (i + 1) + "/Get").gameObject;
		}
		StampEvent();
		SetTextContent();
		this.FindChild("ChatFrame").gameObject.LocalScale(new Vector3(217.8125f, 220, 1));
	}
	public void Free() {
		Destroy(gameObject);
	}
	IEnumerator BuildNpc() {
		SangoAvatar aSangoAvatar = new GameObject("NPC").AddComponent<Avatar>().AddComponent<SangoAvatar>();
		aSangoAvatar.transform.parent = transform;
		aSangoAvatar.gameObject.SetActive(true);
		aSangoAvatar.LocalPostion(new Vector3(179.1167f, -289.9845f, -300f));
		aSangoAvatar.transform.rotation = Quaternion.Euler(0, 180, 0);
		aSangoAvatar.LocalScale(new Vector3(2, 2, 2));
		// The first mark that matches picks the NPC, checked in the order 3, 2, 4. If none
		// matches, no NPC id is set, but Talk1 still plays.
		if (GMark.Is(GManData.mPlayer.GameMark, 3)) {
			yield return MGameSys.DoStartCoroutine(aSangoAvatar.SetNPCID(308));
		} else if (GMark.Is(GManData.mPlayer.GameMark, 2)) {
			yield return MGameSys.DoStartCoroutine(aSangoAvatar.SetNPCID(109));
		} else if (GMark.Is(GManData.mPlayer.GameMark, 4)) {
			yield return MGameSys.DoStartCoroutine(aSangoAvatar.SetNPCID(312));
		}
		MGameSys.DoStartCoroutine(aSangoAvatar.PlayAnim(eSangoAnim.Talk1));
	}
	public void Show() {
		gameObject.SetActive(true);
	}
	void CloseUIEvent() {
		// The panel is hidden at once. Destroying it is left to the welcome manager's coroutine.
		gameObject.SetActive(false);
		MGameSys.DoStartCoroutine(TWelcomeManager.Self.mUI.FreeLoginAwardUI());
	}
	void StampEvent() {
		int aStampCount = 0;
		// The count is capped at seven. A value of 3 shows the markers for days 1 to 3 and hides
		// days 4 to 7. A value of 10 shows all seven.
		if (GManData.mLogitAward < mMaxStampCount) {
			aStampCount = GManData.mLogitAward;
		} else {
			aStampCount = mMaxStampCount;
		}
		for (int i = 0; i < aStampCount; i++) {
			mStampBtn[i].SetActive(true);
		}
		for (int i = aStampCount; i < mMaxStampCount; i++) {
			mStampBtn[i].SetActive(false);
		}
	}
	void SetTextContent() {
		TextMesh aWord_Title = this.GetComponent<TextMesh>("Word_Title");
		TDynamicTextManager.Self.AddFont(aWord_Title);
		aWord_Title.text = TUITextManager.Self.GetUIText(200693).ToHtmlColor("#000000");
		TextMesh aWord = this.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aWord);
		aWord.text = TUITextManager.Self.GetUIText(200694).ToHtmlColor("#000000").ToNewline(16);
		aWord.anchor = TextAnchor.MiddleLeft;
		aWord.gameObject.LocalPostion(new Vector3(89.60062f, 190.2276f, -298.116f));
		for (int i = 0; i < mMaxStampCount; i++) {
			TextMesh aWord_Day = this.GetComponent<TextMesh>("Day_" + (i + 1) + "/Word_Day");
			TDynamicTextManager.Self.AddFont(aWord_Day);
			// Only the last day, i = 6, is coloured yellow. Day texts use ids 200695 to 200701,
			// and titles use ids 200702 to 200708.
			if (i == mMaxStampCount - 1) {
				aWord_Day.text = TUITextManager.Self.GetUIText(200695 + i).ToHtmlColor("#ffff00");
			} else {
				aWord_Day.text = TUITextManager.Self.GetUIText(200695 + i);
			}
			TextMesh aWord_Title1 = this.GetComponent<TextMesh>("Day_" + (i + 1) + "/Word_Title");
			TDynamicTextManager.Self.AddFont(aWord_Title1);
			if (i == mMaxStampCount - 1) {
				aWord_Title1.text = TUITextManager.Self.GetUIText(200702 + i).ToHtmlColor("#ffff00");
			} else {
				aWord_Title1.text = TUITextManager.Self.GetUIText(200702 + i);
			}
		}
	}
}

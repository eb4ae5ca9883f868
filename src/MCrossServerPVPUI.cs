using UnityEngine;

/// <summary>
/// The cross-server PVP screen: its rule, the player's standing, the cooldown to the next
/// challenge and the fight button.
/// </summary>
public class MCrossServerPVPUI : MBaseUI
{
	/// <summary>
	/// The sign-up rule: 0 joins at once, any other value shows the rule instead.
	/// </summary>
	public static int mRule;

	UILabel mCDTime;
	UILabel mOrder;
	UILabel mNum;

	public static string GetRuleContent()
	{
		return TUITextManager.Self.GetUIText(200731);
	}

	/// <summary>
	/// The player's order with the rule and the prize.
	/// </summary>
	public static string GetOrderText()
	{
		return string.Format(TUITextManager.Self.GetUIText(200730), GManData.mPlayer.DSPVP.PVPOrder, GetRuleContent(), GMsgPVP.mWinnings);
	}

	/// <summary>
	/// Finds the cooldown label as soon as the panel is made: the cooldown is shown each frame
	/// while the panel is active, which it is while its atlases plug back, before Init.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		mCDTime = this.GetComponent<UILabel>("CDTime");
	}

	public override void Init()
	{
		mOrder = this.GetComponent<UILabel>("Order");
		mNum = this.GetComponent<UILabel>("Num");
		this.SetBtn("FightBtn", "Fight", 200009);
	}

	/// <summary>
	/// The order and the challenges left.
	/// </summary>
	public void ShowStanding()
	{
		mOrder.text = GetOrderText();
		mNum.text = TCrossServerPVPTime.GetChallengeNum().ToString();
	}

	/// <summary>
	/// Challenges the player the server matches, once the cooldown is over and while challenges
	/// are left; the fight comes as a battle-record PVP, which puts this screen away.
	/// </summary>
	void Fight()
	{
		if (!TCrossServerPVPTime.mCDTimeIsZero || TCrossServerPVPTime.GetChallengeNum() <= 0)
			return;
		GManData.mPVPKind = (byte)EPVPKind.BattleRecord;
		GMsgPVP.Send_CrossServerPVP_Msg(3);
	}

	/// <summary>
	/// The seconds to the next challenge.
	/// </summary>
	public void SetCDTime(int iSecond)
	{
		mCDTime.text = (iSecond / 60).ToString("00") + ":" + (iSecond % 60).ToString("00");
	}

	/// <summary>
	/// Shows the cross-server PVP screen with the back button to the lobby.
	/// </summary>
	public void ToCrossServerPVP()
	{
		// Opened by its own button, not through the lobby's OpenUI, so it brings out the green
		// bar and puts the right-hand buttons away itself.
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RightTopThreeBtn(false);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

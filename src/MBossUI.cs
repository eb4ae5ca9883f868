using System.Collections;
using UnityEngine;

/// <summary>
/// The world boss screen: the boss's HP, the fight button, and mFireWork celebrating the boss's
/// fall.
/// </summary>
public class MBossUI : MBaseUI
{
	UILabel mHp;

	public override void Init()
	{
		mHp = this.GetComponent<UILabel>("Hp");
		TBossManager.Self.mFireWork = this.FindChild("FireWork").gameObject;
		this.SetBtn("FightBtn", "Fight", 200009);
	}

	/// <summary>
	/// Builds the screen once and shows it over the lobby with the boss's HP; the firework shows
	/// when it is 0.
	/// </summary>
	public static IEnumerator Open()
	{
		yield return MGameSys.DoStartCoroutine(TBossManager.Init());
		MBossUI aUI = TBossManager.Self.mUI;
		aUI.mHp.text = TUITextManager.Self.GetUIText(10176) + " " + GMsgWar.mBossNowHp + "/" + GMsgWar.mBossMaxHp;
		TBossManager.Self.mFireWork.SetActive(GMsgWar.mBossNowHp == 0);
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RightTopThreeBtn(false);
		TMainUIManger.Self.mUI.mNowUI = aUI;
		aUI.Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	void Fight()
	{
		GMsgPVP.Send_WorldBoss_Msg(1);
	}
}

using UnityEngine;

/// <summary>
/// The award list: each award of TFileBonus and the tier the player has claimed.
/// </summary>
public class MAwardUI : MBaseUI
{
	/// <summary>
	/// The award's next tier to claim (the number of its tiers the player has claimed), or -1 when
	/// every tier is claimed.
	/// </summary>
	public static int GetBonusLevel(TFileBonusPrizeDataC iData)
	{
		int aClaimed = 0;
		if (GManData.mPlayer.BonusLVDic != null)
			GManData.mPlayer.BonusLVDic.TryGetValue(iData.ID, out aClaimed);
		return aClaimed < iData.ItemAy.Length ? aClaimed : -1;
	}

	/// <summary>
	/// Shows the award list with the back button to the lobby.
	/// </summary>
	public void ToAward()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}
}

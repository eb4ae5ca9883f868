using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The award list: each award of TFileBonus and the tier the player has claimed.
/// </summary>
public class MAwardUI : MBaseUI
{
	readonly List<MItem> mEntryList = new List<MItem>();

	/// <summary>
	/// An entry for each award, copied from the template Frame/Award; a tap calls GetEvent.
	/// </summary>
	public override void Init()
	{
		GameObject aObj = this.FindChild("Frame/Award").gameObject;
		aObj.SetActive(false);
		for (int i = 0; i < TFileBonus.Self.mData.Count; i++)
		{
			MItem aItem = GBuild.BuildEntry(aObj, "Award_" + TFileBonus.Self.mData.Items(i).ID, i, string.Empty, gameObject, "GetEvent");
			aItem.mID = TFileBonus.Self.mData.Items(i).ID;
			TDynamicTextManager.Self.AddFont(aItem.GetComponent<TextMesh>("Word_State"));
			mEntryList.Add(aItem);
		}
	}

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
	/// Whether iPlayer reaches the award's tier iLevel: each RKind compares one of the player's
	/// stats with the tier's RValue (the ids of kinds 5 and 11 to 14 must pass it), kind 15 is the
	/// lasting mark 2; kind 9 and unknown kinds never count.
	/// </summary>
	public static bool IsReached(TPlayerData iPlayer, TFileBonusPrizeDataC iData, int iLevel)
	{
		long aValue = iData.ItemAy[iLevel].RValue;
		switch (iData.RKind)
		{
		case 1u: return iPlayer.ADay >= aValue;
		case 2u: return iPlayer.CDay >= aValue;
		case 3u: return iPlayer.LV >= aValue;
		case 4u: return iPlayer.KeepData.AddDia >= aValue;
		case 5u: return iPlayer.NFID > aValue;
		case 6u: return iPlayer.KeepData.VIP >= aValue;
		case 7u: return iPlayer.NowFNum >= aValue;
		case 8u: return GManData.SCollectNum(iPlayer) >= aValue;
		case 10u: return iPlayer.Reputation >= aValue;
		case 11u: return iPlayer.NPID > aValue;
		case 12u: return iPlayer.SPID > aValue;
		case 13u:
		case 14u: return iPlayer.HPID > aValue;
		case 15u: return GMark.Is(iPlayer.KeepData.EverMark, 2);
		}
		return false;
	}

	/// <summary>
	/// Shows the award list with the back button to the lobby.
	/// </summary>
	public void ToAward()
	{
		SetList();
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	/// <summary>
	/// Lists each award with its next tier's goal and diamonds, and whether it is reached.
	/// </summary>
	public void SetList()
	{
		for (int i = 0; i < mEntryList.Count; i++)
		{
			TFileBonusPrizeDataC aData = TFileBonus.Self.mData.Items(i);
			int aLV = GetBonusLevel(aData);
			string aName = TUITextManager.Self.GetUIText(aData.NameID);
			mEntryList[i].GetComponent<TextMesh>("Word").text = aLV < 0 ? aName : string.Format(TUITextManager.Self.GetUIText(304100), aName, aData.ItemAy[aLV].RValue, aData.ItemAy[aLV].Dia);
			mEntryList[i].GetComponent<TextMesh>("Word_State").text = TUITextManager.Self.GetUIText(aLV < 0 ? 304103 : IsReached(GManData.mPlayer, aData, aLV) ? 304101 : 304102);
		}
	}

	/// <summary>
	/// An award was tapped: the server gives its tier when it is reached.
	/// </summary>
	void GetEvent(GameObject iObj)
	{
		GMsgGiftBouns.Send_GetBonus_Msg(iObj.GetComponent<MItem>().mID);
	}
}

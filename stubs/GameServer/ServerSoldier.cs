// Part of the game server stand-in: the soldier module. A sale removes the chosen soldiers that
// are in no team and pays 100 money a level for each; a breakdown removes the chosen equipment
// that no soldier wears and pays 50 a level. The places kept in teams and in soldiers' equipment
// move down past the removed ones. A power mix removes the chosen sub soldiers that are in no team
// and raises the main soldier's level by its kind's LV (Data/PowerMix) for each, paying nothing.
// Each answers the money paid and the player's whole data.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	const int cSellMoney = 100;
	const int cDecomposeMoney = 50;
	TFileTable<TPowerMix> mMixTable;

	void AddSoldier()
	{
		mMixTable = new TFileTable<TPowerMix>("PowerMix", r => r.ID);
		Add(EClient2Act.Soldier, GMsgSoldier.cSellSoldier, Rec_SellSoldier);
		Add(EClient2Act.Soldier, GMsgSoldier.cDecomposeTool, Rec_DecomposeTool);
		Add(EClient2Act.Soldier, GMsgSoldier.cPowerMix, Rec_PowerMix);
	}

	void Rec_SellSoldier(TServerClient iClient, ref TNetMsg iMsg)
	{
		TServerPlayer aPlayer = iClient.mPlayer;
		if (aPlayer == null)
			return;
		List<int> aGone = ReadSerials(ref iMsg, aPlayer.mData.ItemAy.Length, s => !MSoldierListUI.InTeam(aPlayer.mData, s));
		int aMoney = aGone.Sum(s => cSellMoney * aPlayer.mData.ItemAy[s - 1].Lv);
		RemoveSoldiers(aPlayer, aGone);
		Answer(iClient, GMsgSoldier.cSellSoldier, aMoney);
	}

	void Rec_PowerMix(TServerClient iClient, ref TNetMsg iMsg)
	{
		TServerPlayer aPlayer = iClient.mPlayer;
		if (aPlayer == null)
			return;
		List<int> aList = ReadSerials(ref iMsg, aPlayer.mData.ItemAy.Length, s => true);
		List<int> aGone = aList.Skip(1).Where(s => !MSoldierListUI.InTeam(aPlayer.mData, s)).ToList();
		if (aList.Count > 0)
			aPlayer.mData.ItemAy[aList[0] - 1].Lv += (byte)(aGone.Count * mMixTable.FindData(aPlayer.mData.ItemAy[aList[0] - 1].ID).LV);
		RemoveSoldiers(aPlayer, aGone);
		Answer(iClient, GMsgSoldier.cPowerMix, 0);
	}

	static void RemoveSoldiers(TServerPlayer iPlayer, List<int> iGone)
	{
		iPlayer.mData.ItemAy = Without(iPlayer.mData.ItemAy, iGone);
		foreach (TTeamDataType2 aTeam in iPlayer.mData.TeamDataAy)
			Remap(aTeam.DataAy, iGone);
		Remap(iPlayer.mData.PvPTeam, iGone);
		Remap(iPlayer.mData.PvPTeam2, iGone);
		Remap(iPlayer.mData.PvPTeam3, iGone);
		Remap(iPlayer.mData.DBattleTeam, iGone);
	}

	void Rec_DecomposeTool(TServerClient iClient, ref TNetMsg iMsg)
	{
		TServerPlayer aPlayer = iClient.mPlayer;
		if (aPlayer == null)
			return;
		List<int> aGone = ReadSerials(ref iMsg, aPlayer.mData.EItemAy.Length, s => !MToolListUI.IsWorn(aPlayer.mData, s));
		int aMoney = aGone.Sum(s => cDecomposeMoney * aPlayer.mData.EItemAy[s - 1].Lv);
		aPlayer.mData.EItemAy = Without(aPlayer.mData.EItemAy, aGone);
		foreach (TSaveItem aItem in aPlayer.mData.ItemAy)
			Remap(aItem.EquipAy, aGone);
		Answer(iClient, GMsgSoldier.cDecomposeTool, aMoney);
	}

	void Answer(TServerClient iClient, byte iMsg, int iMoney)
	{
		iClient.mPlayer.mData.Money += iMoney;
		TPacket.Clear();
		TPacket.PushInt(iMoney);
		TPacket.PushJson(iClient.mPlayer.mData);
		iClient.Send(EClient2Act.Soldier, iMsg);
	}

	/// <summary>
	/// The serials asked for, each once, that lie in 1..iCount and that iCan allows.
	/// </summary>
	static List<int> ReadSerials(ref TNetMsg iMsg, int iCount, Func<int, bool> iCan)
	{
		List<int> aList = new List<int>();
		for (int i = iMsg.GetMsgToByte(); i > 0; i--)
		{
			int aSerial = (int)iMsg.GetMsgToDWord();
			if (aSerial >= 1 && aSerial <= iCount && !aList.Contains(aSerial) && iCan(aSerial))
				aList.Add(aSerial);
		}
		return aList;
	}

	static T[] Without<T>(T[] iAy, List<int> iGone)
	{
		return iAy.Where((a, i) => !iGone.Contains(i + 1)).ToArray();
	}

	/// <summary>
	/// Moves each place kept in iAy down by the removed places before it.
	/// </summary>
	static void Remap(ushort[] iAy, List<int> iGone)
	{
		if (iAy == null)
			return;
		for (int i = 0; i < iAy.Length; i++)
		{
			int aPlace = iAy[i];
			iAy[i] = (ushort)(aPlace - iGone.Count(g => g < aPlace));
		}
	}
}

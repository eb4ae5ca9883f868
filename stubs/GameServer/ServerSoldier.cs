// Part of the game server stand-in: the soldier module. A sale removes the chosen soldiers that
// are in no team and pays 100 money a level for each; a breakdown removes the chosen equipment
// that no soldier wears and pays 50 a level. The places kept in teams and in soldiers' equipment
// move down past the removed ones. Both answer the money paid and the player's whole data.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	const int cSellMoney = 100;
	const int cDecomposeMoney = 50;

	void AddSoldier()
	{
		Add(EClient2Act.Soldier, GMsgSoldier.cSellSoldier, Rec_SellSoldier);
		Add(EClient2Act.Soldier, GMsgSoldier.cDecomposeTool, Rec_DecomposeTool);
	}

	void Rec_SellSoldier(TServerClient iClient, ref TNetMsg iMsg)
	{
		TServerPlayer aPlayer = iClient.mPlayer;
		if (aPlayer == null)
			return;
		List<int> aGone = ReadSerials(ref iMsg, aPlayer.mData.ItemAy.Length, s => !MSoldierListUI.InTeam(aPlayer.mData, s));
		int aMoney = aGone.Sum(s => cSellMoney * aPlayer.mData.ItemAy[s - 1].Lv);
		aPlayer.mData.ItemAy = Without(aPlayer.mData.ItemAy, aGone);
		foreach (TTeamDataType2 aTeam in aPlayer.mData.TeamDataAy)
			Remap(aTeam.DataAy, aGone);
		Remap(aPlayer.mData.PvPTeam, aGone);
		Remap(aPlayer.mData.PvPTeam2, aGone);
		Remap(aPlayer.mData.PvPTeam3, aGone);
		Remap(aPlayer.mData.DBattleTeam, aGone);
		Answer(iClient, GMsgSoldier.cSellSoldier, aMoney);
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

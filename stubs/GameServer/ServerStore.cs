// Part of the game server stand-in: the store module. A gacha draw charges the kind's cost
// (refused when the player is short), draws soldiers from the monster table or equipment from
// the equipment table at random, gives them to the player, sends the player's data and then the
// draw.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	readonly Random mDrawRandom = new Random();
	TFileTable<TFileMonsterDataC> mMonsterTable;
	TFileTable<TFileEquipDataC> mEquipTable;

	void AddStore()
	{
		Add(EClient2Act.Store, GMsgStore.cCapsuleToy, Rec_CapsuleToy);
		mMonsterTable = new TFileTable<TFileMonsterDataC>("Monster", r => r.ID);
		mEquipTable = new TFileTable<TFileEquipDataC>("Equip", r => r.ID);
	}

	static bool Pay(ref uint ioMoney, uint iCost)
	{
		if (ioMoney < iCost)
			return false;
		ioMoney -= iCost;
		return true;
	}

	/// <summary>
	/// Charges the draw kind's cost; gives how many it draws and whether they are equipment. Edicts
	/// for the rare draws (1, ten 9), friend points (2, ten 5), silver (3, ten 6), diamonds for the
	/// rare tens (4, 7), the diamond draw (10) and the card packs (11 to 30); the money god (25)
	/// is free and its ten (8) takes diamonds, both within the day's count. Ten-draws of the
	/// machines with a featured one draw eleven.
	/// </summary>
	static bool PayDraw(ref TPlayerData ioData, byte iKind, out int oCount, out bool oEquip)
	{
		oCount = 1;
		oEquip = false;
		switch (iKind)
		{
			case 1: return Pay(ref ioData.Edicts, 1);
			case 9: oCount = 10; return Pay(ref ioData.Edicts, 10);
			case 2: return Pay(ref ioData.FShip, 100);
			case 5: oCount = 11; return Pay(ref ioData.FShip, 1000);
			case 3: return Pay(ref ioData.SMoney, 1000);
			case 6: oCount = 11; return Pay(ref ioData.SMoney, 10000);
			case 4:
			case 7: oCount = 11; return Pay(ref ioData.KeepData.Diamond, 250);
			case 10: return Pay(ref ioData.KeepData.Diamond, 150);
			case 25:
				oEquip = true;
				if (ioData.GDNum2 >= GManData.GetMoneyGodCount())
					return false;
				ioData.GDNum2++;
				return true;
			case 8:
				oEquip = true;
				oCount = 10;
				if (GManData.GetMoneyGodCount() - ioData.GDNum2 < 10 || !Pay(ref ioData.KeepData.Diamond, 90))
					return false;
				ioData.GDNum2 += 10;
				return true;
			default:
				return iKind >= 11 && iKind <= 30 && Pay(ref ioData.KeepData.Diamond, 50);
		}
	}

	void Rec_CapsuleToy(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer == null)
			return;
		TPlayerData aData = iClient.mPlayer.mData;
		int aCount;
		bool aEquip;
		if (!PayDraw(ref aData, iMsg.GetMsgToByte(), out aCount, out aEquip))
		{
			TPacket.Clear();
			TPacket.PushByte(0);
			iClient.Send(EClient2Act.Store, GMsgStore.cCapsuleToy);
			return;
		}
		List<TSaveItem> aItemList = new List<TSaveItem>(aData.ItemAy ?? new TSaveItem[0]);
		List<TSaveEItem> aEItemList = new List<TSaveEItem>(aData.EItemAy ?? new TSaveEItem[0]);
		int[] aIDAy = new int[aCount];
		for (int i = 0; i < aCount; i++)
		{
			if (aEquip)
			{
				aIDAy[i] = mEquipTable.Items(mDrawRandom.Next(mEquipTable.Count)).ID;
				aEItemList.Add(new TSaveEItem { ID = aIDAy[i], Lv = 1 });
			}
			else
			{
				aIDAy[i] = mMonsterTable.Items(mDrawRandom.Next(mMonsterTable.Count)).ID;
				aItemList.Add(new TSaveItem(true) { ID = aIDAy[i] });
			}
		}
		aData.ItemAy = aItemList.ToArray();
		aData.EItemAy = aEItemList.ToArray();
		iClient.mPlayer.mData = aData;
		SendPlayerData(iClient, 0);

		TPacket.Clear();
		TPacket.PushByte(1);
		TPacket.PushByte(aEquip ? (byte)1 : (byte)0);
		TPacket.PushByte((byte)aCount);
		foreach (int aID in aIDAy)
		{
			TPacket.PushInt(aEquip ? 0 : aID);
			TPacket.PushInt(aEquip ? aID : 0);
			TPacket.PushByte(0);
			TPacket.PushByte(0);
			TPacket.PushInt(0);
			TPacket.PushByte(1);
		}
		iClient.Send(EClient2Act.Store, GMsgStore.cCapsuleToy);
	}
}

// Part of the game server stand-in: the gift module. Claiming an award's tier checks the award
// list's rule on the player's data, gives the tier's diamonds and moves the award to its next
// tier; the answer is the result and the player's data.
using System.Collections.Generic;

public partial class GameServer
{
	TFileTable<TFileBonusPrizeDataC> mBonusTable;

	void AddGift()
	{
		mBonusTable = new TFileTable<TFileBonusPrizeDataC>("Bonus", r => r.ID);
		Add(EClient2Act.GiftBouns, GMsgGiftBouns.cGetBonus, Rec_GetBonus);
	}

	void Rec_GetBonus(TServerClient iClient, ref TNetMsg iMsg)
	{
		if (iClient.mPlayer == null)
			return;
		TFileBonusPrizeDataC aRow = mBonusTable.FindData(iMsg.GetMsgToInt());
		TPlayerData aData = iClient.mPlayer.mData;
		int aLV = aRow == null ? 0 : aData.BonusLVDic.GetValueOrDefault(aRow.ID);
		bool aReached = aRow != null && aLV < aRow.ItemAy.Length && MAwardUI.IsReached(aData, aRow, aLV);
		if (aReached)
		{
			aData.KeepData.Diamond += aRow.ItemAy[aLV].Dia;
			aData.BonusLVDic[aRow.ID] = aLV + 1;
			iClient.mPlayer.mData = aData;
		}
		TPacket.Clear();
		TPacket.PushByte(aReached ? (byte)1 : (byte)0);
		TPacket.PushJson(aData);
		iClient.Send(EClient2Act.GiftBouns, GMsgGiftBouns.cGetBonus);
	}
}

// Part of the game server stand-in: the store module's energy items and secret store. Using an
// item gives its energy; a purchase takes its diamonds (refused when the player is short or at
// the day's limit) and gives the goods; each answer carries the player's data.
public partial class GameServer
{
	void AddShop()
	{
		Add(EClient2Act.Store, GMsgStore.cAddSTA, Rec_AddSTA);
		Add(EClient2Act.Store, GMsgStore.cStoreBuy, Rec_StoreBuy);
	}

	void Rec_AddSTA(TServerClient iClient, ref TNetMsg iMsg)
	{
		byte aKind = iMsg.GetMsgToByte();
		int[] aItemAy = iClient.mPlayer.mData.UGEAy;
		bool aOk = aKind < aItemAy.Length && aItemAy[aKind] > 0;
		if (aOk)
		{
			aItemAy[aKind]--;
			iClient.mPlayer.mData.Energy += new int[] { 10, 30, 60 }[aKind];
		}
		TPacket.Clear();
		TPacket.PushByte(aOk ? (byte)1 : (byte)2);
		TPacket.PushByte(aKind);
		iClient.Send(EClient2Act.Store, GMsgStore.cAddSTA);
	}

	/// <summary>
	/// Kinds: 1 an energy refill, 3 five soldier rooms, 4 five equipment rooms, 6 a PVP reset
	/// (the war reset that follows counts it). Result 1 bought, 2 not enough diamonds, 3 the
	/// limit is reached.
	/// </summary>
	void Rec_StoreBuy(TServerClient iClient, ref TNetMsg iMsg)
	{
		byte aKind = iMsg.GetMsgToByte();
		TPlayerData aData = iClient.mPlayer.mData;
		int aPrice = 0;
		bool aLimit = false;
		switch (aKind)
		{
			case 1: aPrice = GManData.BuyEnergyNeedDiamond(); aLimit = aData.BEC >= GManData.BuyEnergeLimitCount(); break;
			case 3: aPrice = GManData.SLatticeNeedDimand(); aLimit = aData.KeepData.BuyBoxNum >= CSystem.sItemBuyLimit; break;
			case 4: aPrice = GManData.ELatticeNeedDimand(); aLimit = aData.KeepData.BuyEBoxNum >= CSystem.sEItemBuyLimit; break;
			case 6: aPrice = GManData.PVPResetNeedDimond(); aLimit = aData.NPNum >= GManData.PVPResetCount(); break;
		}
		byte aResult = aLimit ? (byte)3 : aData.KeepData.Diamond < aPrice ? (byte)2 : (byte)1;
		if (aResult == 1)
		{
			aData.KeepData.Diamond -= (uint)aPrice;
			switch (aKind)
			{
				case 1: aData.Energy = aData.MaxEnergy; aData.BEC++; break;
				case 3: aData.KeepData.BuyBoxNum++; break;
				case 4: aData.KeepData.BuyEBoxNum++; break;
			}
			iClient.mPlayer.mData = aData;
		}
		TPacket.Clear();
		TPacket.PushByte(aResult);
		TPacket.PushByte(aKind);
		TPacket.PushJson(iClient.mPlayer.mData);
		iClient.Send(EClient2Act.Store, GMsgStore.cStoreBuy);
	}
}

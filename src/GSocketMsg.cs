/*
 * Routes each arriving message to its receive handler. Init fills a table keyed by module and
 * message byte, and Add stores each entry. GSocket.Update calls Dispatch for every whole message
 * it unpacks; Dispatch looks up the key and runs the handler. Init has to run before any message
 * arrives, or Dispatch finds no handler, logs that and does nothing. GSocket sets and clears
 * sIsConnect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands each arriving message to the Rec_ handler registered for its module and message bytes.
/// </summary>
public static class GSocketMsg
{
	/// <summary>
	/// The message is passed by ref so a handler can hand it on to another reader and reading
	/// carries on from the same place, as the login answer does with the friend requests.
	/// </summary>
	public delegate void TOnNetMsg(ref TNetMsg iMsg);

	/// <summary>
	/// True while the socket is connected.
	/// </summary>
	public static bool sIsConnect;

	static readonly Dictionary<int, TOnNetMsg> sHandlerDic = new Dictionary<int, TOnNetMsg>();

	public static void Init()
	{
		// Clearing first means a repeated Init rebuilds only the entries below.
		sHandlerDic.Clear();
		Add(EClient2Act.Login, GMsgLogin.cLogin, GMsgLogin.Rec_Login_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendMod, GMsgWar.Rec_IntoNormalWar_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.GetBonus, GMsgWar.Rec_GetWarBonus_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendSiege, GMsgWar.Rec_IntoSiegeWar_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.Reset, GMsgWar.Rec_ResetWar_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendModHE, GMsgWar.Rec_IntoYYWar_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.SendSiegeP, GMsgWar.Rec_IntoSiegePVP_Msg);
		Add(EClient2Act.War, (byte)eNetWarMsg.Boss, GMsgWar.Rec_IntoBoss_Msg);
		// The auto war's answer has the same layout as the normal war's, so it is read by the same
		// handler.
		Add(EClient2Act.War, (byte)eNetWarMsg.SendModAuto, GMsgWar.Rec_IntoNormalWar_Msg);
		Add(EClient2Act.PVP, GMsgPVP.cCrossServerPVP, GMsgPVP.Rec_CrossServerPVP_Msg);
		Add(EClient2Act.Common, GMsgCommon.cGetPlayerData, GMsgCommon.Rec_GetPlayerData_Msg);
		Add(EClient2Act.Store, GMsgStore.cAddSTA, GMsgStore.Rec_AddSTA_Msg);
		Add(EClient2Act.Store, GMsgStore.cStoreBuy, GMsgStore.Rec_StoreBuy_Msg);
		Add(EClient2Act.Store, GMsgStore.cCapsuleToy, GMsgStore.Rec_CapsuleToy_Msg);
		Add(EClient2Act.PVP, GMsgPVP.cPVP, GMsgPVP.Rec_PVP_Msg);
		Add(EClient2Act.GiftBouns, GMsgGiftBouns.cPVPBonus, GMsgGiftBouns.Rec_PVPBonus_Msg);
		Add(EClient2Act.Chat, GMsgChat.cChat, GMsgChat.Rec_Chat_Msg);
		Add(EClient2Act.GiftBouns, GMsgGiftBouns.cGetBonus, GMsgGiftBouns.Rec_GetBonus_Msg);
		Add(EClient2Act.Friend, GMsgFriend.cSearchManData, GMsgFriend.Rec_SearchManData_Msg);
		Add(EClient2Act.Friend, GMsgFriend.cAddFriend, GMsgFriend.Rec_AddFriend_Msg);
		Add(EClient2Act.Soldier, GMsgSoldier.cSellSoldier, GMsgSoldier.Rec_SellSoldier_Msg);
		Add(EClient2Act.Soldier, GMsgSoldier.cDecomposeTool, GMsgSoldier.Rec_DecomposeTool_Msg);
		Add(EClient2Act.Soldier, GMsgSoldier.cPowerMix, GMsgSoldier.Rec_PowerMix_Msg);
	}

	public static void Add(EClient2Act iAct, byte iMsg, TOnNetMsg iHandler)
	{
		// The module fills the high byte and the message the low byte: module 3, message 2 gives
		// key 3 * 256 + 2 = 770. Adding the same pair again replaces the earlier handler.
		sHandlerDic[((int)iAct << 8) | iMsg] = iHandler;
	}

	public static void Dispatch(ref TNetMsg iMsg)
	{
		TOnNetMsg aHandler;
		if (!sHandlerDic.TryGetValue((iMsg.Act << 8) | iMsg.Msg, out aHandler))
		{
			Debug.Log("GSocketMsg: no handler for " + iMsg.Act + "/" + iMsg.Msg);
			return;
		}
		// A handler that throws is logged here instead, so the rest of the messages in this
		// frame's loop still get dispatched.
		try
		{
			aHandler(ref iMsg);
		}
		catch (System.Exception aEx)
		{
			Debug.LogException(aEx);
		}
	}
}

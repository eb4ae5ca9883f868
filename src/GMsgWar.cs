/*
 * Builds client-to-server war requests and handles the server's replies for normal, YY, siege, PvP
 * and boss stages, and for stage rewards and resets. Send_ methods run whatever local checks they
 * have, such as energy, element rule, box space or leadership. When they go to the server they
 * call TConnectManager.Self.Open(true), push fields with TPacket in a fixed order and send them
 * under EClient2Act.War with an eNetWarMsg code. Every Rec_ handler calls Open(false) first, then
 * reads reply bytes in exactly the order the server wrote them. Parsed replies go into the public
 * static fields, so each new reply overwrites the previous one. With CSystem.sStandaloneFlag set,
 * normal-war entry, siege entry and the bonus request skip the network and act locally.
 */
using System;
using UnityEngine;

//  Server端處理關卡
public class GMsgWar
{
    /// <summary>
    /// Stage data from a successful normal or YY entry reply (kind 1); each such reply replaces it.
    /// </summary>
    public static TMissonResultType mData;
    /// <summary>
    /// Set only by a successful siege entry reply (result 1) in Rec_IntoSiegeWar_Msg.
    /// </summary>
    public static TMissonResultType mSiegeWarData;
    /// <summary>
    /// Reward of the last cleared stage, filled by bonus reply types 1, 3 and 4, or built locally
    /// in standalone mode.
    /// </summary>
    public static TMissonResultSave mBonusData;
    /// <summary>
    /// Siege-style reward, filled by bonus reply types 2 and 5.
    /// </summary>
    public static TPMissonResult mSiegeBonusData;

    /// <summary>
    /// Turned on by any successful bonus reply; nothing in this class turns it back off.
    /// </summary>
    public static bool mIsGetBonus;
    public static string mEnemyName;
    public static string mLeftName;
    public static string mRightName;
    /// <summary>
    /// Both team arrays are set to null at the start of each PvP or boss reply and assigned only
    /// after every field of a success reply has been read, so a failed or skipped reply leaves them
    /// null.
    /// </summary>
    public static TPushFightHum[] mPlayerTeam;
    public static TPushFightHum[] mEnemyTeam;
    /// <summary>
    /// True when the outcome byte of a PvP or boss entry reply is nonzero.
    /// </summary>
    public static bool mPvPResult;
    /// <summary>
    /// Boss HP pair, refreshed by boss reply results 1 and 3.
    /// </summary>
    public static int mBossNowHp;
    public static int mBossMaxHp;
    public static int mBossDefense; // 衝Boss關使用,改成可配置
    /// <summary>
    /// Single byte read right after the defense value in a boss entry reply.
    /// </summary>
    public static byte mBossSkill;
    /// <summary>
    /// Set true by bonus reply type 5; nothing in these handlers clears it.
    /// </summary>
    public static bool mQuickRaid;

    ///請求進入關卡
    public static void Send_IntoNormalWarAuto_Msg(int iWarID, byte iTimes)
    {
        // Only multi-run requests go out here; a run count of 0 or 1 returns without sending
        // anything.
        if (iTimes <= 1)
        {
            return;
        }

        // Energy cost scales with the run count: a stage costing 6 run 3 times needs 18, so a
        // player with 15 energy gets the energy message, is sent to the lobby and has the
        // auto-clear counter reset to 0.
        if ((TFileWar.Self.mWar.FindData(iWarID).ENG * iTimes) > GManData.mPlayer.Energy)
        {
            Debug.Log("能量不足");
            // STABtnEvent is passed as the button callback of the energy message.
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
            TMainUIManger.Self.mUI.ToLobby();
            PuzzleConst.PvEAutoClearStage = 0;
            return;
        }

        // A false CheckBoxNum result aborts before Open(true), so no packet is sent and the
        // connect state is untouched.
        if (TMainUIManger.Self.mUI.CheckBoxNum() == false)
        {
            return;
        }

        // Note the sense: a true result from CheckPowerLeader is what stops the request.
        if (TMainUIManger.Self.mUI.CheckPowerLeader())
        {
            return;
        }

        Debug.Log("UseEnergy:" + TFileWar.Self.mWar.FindData(iWarID).ENG * iTimes);

        // This Open(true) is matched by the Open(false) that each Rec_ handler makes when a reply
        // arrives.
        TConnectManager.Self.Open(true);

        Debug.Log("Send_IntoNormalWar_Msg");

        GSocket.Clear();
        // Payload layout the server reads: int stage ID, byte run count, byte friend slot.
        TPacket.PushInt(iWarID);
        TPacket.PushByte(iTimes);
        // A helper ManID of 0 means no helper, so 0 is sent; otherwise the helper's index from
        // FindFriendIdx is sent, narrowed to a byte.
        if (GManData.mHelpFriendSoldier.Friend.ManID != 0)
        {
            TPacket.PushByte((byte)GManData.FindFriendIdx(GManData.mHelpFriendSoldier.Friend.ManID));
        }
        else
        {
            TPacket.PushByte(0);
        }
        // The multi-run request uses SendModAuto, while the single run below uses SendMod.
        GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.SendModAuto);
    }

    public static void Send_IntoNormalWar_Msg(int iWarID, bool BuyClear = false)
    {
        // Unless this is a paid clear, the stage's element rule from CheckEleChange must pass
        // first; failing it returns to the lobby and clears the auto-clear counter.
        if ((!BuyClear && !CheckEleChange(iWarID)))
        {
            TMainUIManger.Self.mUI.ToLobby();
            PuzzleConst.PvEAutoClearStage = 0;
            return;
        }

        // Single-run energy check: the stage's ENG must not exceed the player's current energy.
        if (TFileWar.Self.mWar.FindData(iWarID).ENG > GManData.mPlayer.Energy)
        {
            Debug.Log("能量不足");
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
            TMainUIManger.Self.mUI.ToLobby();
            PuzzleConst.PvEAutoClearStage = 0;
            return;
        }

        if (iWarID > 20000)
        {
            if (TFileWar.Self.mWar.FindData(iWarID).ENG > GManData.mPlayer.Energy)
            {
                Debug.Log("能量不足");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
                TMainUIManger.Self.mUI.ToLobby();
                PuzzleConst.PvEAutoClearStage = 0;
                return;
            }
        }

        if (TMainUIManger.Self.mUI.CheckBoxNum() == false)
        {
            return;
        }

        if (TMainUIManger.Self.mUI.CheckPowerLeader())
        {
            return;
        }

        Debug.Log("UseEnergy:" + TFileWar.Self.mWar.FindData(iWarID).ENG);

        // Standalone mode deducts the cost on the client and enters the game directly; no server
        // reply arrives to set mData.
        if (CSystem.sStandaloneFlag)
        {
            GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(iWarID).ENG;
            MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
        }
        else
        {
            TConnectManager.Self.Open(true);

            Debug.Log("Send_IntoNormalWar_Msg");

            GSocket.Clear();
            // Layout: int stage ID, byte friend slot (0 when no helper), byte paid-clear flag (1
            // or 0).
            TPacket.PushInt(iWarID);

            if (GManData.mHelpFriendSoldier.Friend.ManID != 0)
            {
                TPacket.PushByte((byte)GManData.FindFriendIdx(GManData.mHelpFriendSoldier.Friend.ManID));
            }
            else
            {
                TPacket.PushByte(0);
            }

            if (BuyClear)
            {
                TPacket.PushByte(1);
            }
            else
            {
                TPacket.PushByte(0);
            }

            GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.SendMod);
        }
    }

    /// <summary>
    /// Returns false and shows a message when the stage's ELE setting disagrees with
    /// PuzzleConst.IsEleChange: ELE 1 forbids the switch being on, ELE 2 requires it. ELE 0 and any
    /// other value always pass. Callers skip this check for paid clears.
    /// </summary>
    public static bool CheckEleChange(int iWarID)
    {
        // The row is taken from the bonus-time table keyed by the stage ID, not from the war
        // table.
        TFileMissonBonusTimeC WarBonusTimeData = TFileMBonusTime.Self.mData.FindData(iWarID);

        if (WarBonusTimeData.ELE != 0)
        {
            if (WarBonusTimeData.ELE == 1)
            {
                if (PuzzleConst.IsEleChange == true)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200675), string.Empty, null);
                    return false;
                }
            }
            else if (WarBonusTimeData.ELE == 2)
            {
                if (PuzzleConst.IsEleChange == false)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200676), string.Empty, null);
                    return false;
                }
            }
        }

        return true;
    }

    //  進入關卡回應
    public static void Rec_IntoNormalWar_Msg(ref TNetMsg iMsg)
    {
        // The connect state is closed first so it is released whatever the reply kind, including
        // kinds the switch does not handle.
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_IntoNormalWar_Msg");

        // Reply kind: 1 entry granted with stage data, 2 an error code follows, 3 VIP clear status
        // and cooldown follow.
        byte kind = iMsg.GetMsgToByte();

        switch (kind)
        {
            case 1:

                // 正常進入關卡
                mData = iMsg.GetMsgToJsonType<TMissonResultType>();
                // The stage payload is stored in mData before the scene switch coroutine starts.
                MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
                break;

            case 2:
                ///錯誤訊息:
                byte error_Id = iMsg.GetMsgToByte();
                // Every error also stops the auto-clear sequence by resetting its counter
                // afterwards.
                IntoNormalWarResult(error_Id);
                PuzzleConst.PvEAutoClearStage = 0;
                break;

            case 3:
                ///Vip掃蕩判定

                byte VipClearStage = iMsg.GetMsgToByte();

                // Only the value 1 enables the VIP paid clear; any other byte disables it.
                if (VipClearStage == 1)
                {
                    PuzzleConst.VipBuyClearStage = true;
                }
                else
                {
                    PuzzleConst.VipBuyClearStage = false;
                }

                GManData.mPlayer.VipClearStageCD = iMsg.GetMsgToByte();
                // The cooldown byte is in minutes and becomes an absolute Time.time deadline in
                // seconds: a CD of 5 read at Time.time 120 gives 420.
                PuzzleConst.ClearStageTime = Time.time + (GManData.mPlayer.VipClearStageCD * 60);

                break;
        }
    }

    /// <summary>
    /// Maps an entry error code to a UI message, sometimes also re-requesting player data or
    /// returning to the lobby. Codes 0, 4, 6 and 7 share one message; code 1 and any unlisted code
    /// share the generic one.
    /// </summary>
    private static void IntoNormalWarResult(int iKind)
    {
        switch (iKind)
        {
            case 0:
            case 4:
            case 6:
            case 7:
                Debug.Log("不能進入");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200102), string.Empty, null);
                break;

            case 1:
                Debug.Log("錯誤訊息:" + iKind);
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), string.Empty, null);
                break;

            case 2:
                Debug.Log("能量不足");
                // Code 2 re-requests energy, then diamond data with the energy money kind, before
                // the lobby and the energy message are shown.
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Energy);
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                TMainUIManger.Self.mUI.ToLobby();
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
                break;

            case 3:
                Debug.Log("武將擁有數達上限");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200091), string.Empty, null);
                // Besides the message, the soldier box is opened.
                TMainUIManger.Self.mUI.ShowSoldierBox();
                break;

            case 5:
                Debug.Log("無此好友");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200107), string.Empty, null);
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Friend);
                break;

            case 8: // 添加時間檢測
                Debug.Log("進入時間錯誤");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200101), string.Empty, null);
                // Codes 8, 9 and 10 each re-request diamond data with the energy money kind and
                // then return to the lobby.
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                TMainUIManger.Self.mUI.ToLobby();
                break;

            case 9: // 添加遊玩次數檢核
                Debug.Log("遊玩次數超過上限");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200130), string.Empty, null);
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                TMainUIManger.Self.mUI.ToLobby();
                break;

            case 10:
                Debug.Log("統御力不足");
                // Here the message box gets ToTeamBuildForPowerLeader as its button callback
                // instead of null.
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200131), string.Empty, TMainUIManger.Self.mUI.ToTeamBuildForPowerLeader);
                GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                TMainUIManger.Self.mUI.ToLobby();
                break;

            case 11:
                Debug.Log("CD時間未到");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200594), string.Empty, null);
                break;

            case 12:
                Debug.Log("掃蕩資格不符");
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200595), string.Empty, null);
                break;

            default:
                Debug.Log("錯誤訊息:" + iKind);
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), string.Empty, null);
                break;
        }
    }

    /// 請求關卡獎勵
    public static void Send_GetWarBonus_Msg(int iWarID)
    {
        // Standalone mode fakes a reward: fixed WID, money and EXP, and a ten-slot item array of
        // which only the first three get random entries, each also added to the player's items;
        // the stage is then marked cleared and the lobby loaded.
        if (CSystem.sStandaloneFlag)
        {
            mBonusData = default(TMissonResultSave);
            mBonusData.WID = 101;
            mBonusData.MN = 100;
            mBonusData.EXP = 100;
            mBonusData.ITAy = new TMissonResultItem[10];
            for (int i = 0; i < 3; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so IDs fall in 1 to 39
                // and levels in 1 to 9.
                mBonusData.ITAy[i].ID = (ushort)UnityEngine.Random.Range(1, 40);
                mBonusData.ITAy[i].LV = (byte)UnityEngine.Random.Range(1, 10);
                GManData.AddItem(new TSaveItem(true){ID = mBonusData.ITAy[i].ID, Lv = mBonusData.ITAy[i].LV, });
            }
            TFileWar.Self.Clearance();
            // The lobby is loaded right here, with no server round trip in standalone mode.
            MGameSys.DoStartCoroutine(MMapChanSys.Self.ToLobby());
        }
        else
        {
            TConnectManager.Self.Open(true);

            Debug.Log("Send_GetWarBonus_Msg");

            GSocket.Clear();
            // The only payload is the stage ID.
            TPacket.PushInt(iWarID);

            GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.GetBonus);
        }
    }

    //  關卡獎勵回應
    public static void Rec_GetWarBonus_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_GetWarBonus_Msg");

        // Result 1 carries a reward whose layout depends on the next byte; any other result is
        // handled as a failure in the else branch.
        byte result = iMsg.GetMsgToByte();

        if (result == 1)
        {
            mIsGetBonus = true;

            byte warType = iMsg.GetMsgToByte();

            switch (warType)
            {
                // Type 1 is a normal reward: the stage is cleared, then energy is charged by WID
                // range and money data re-requested.
                case 1:
                    mBonusData = iMsg.GetMsgToJsonType<TMissonResultSave>();

                    Debug.Log("Money:" + mBonusData.MN);
                    Debug.Log("exp:" + mBonusData.EXP);
                    Debug.Log("Money:" + mBonusData.WID);

                    TFileWar.Self.Clearance();

                    // WID ranges choose the cost source: 20000 to 29999 looks up the WID itself in
                    // TFileWar, below 20000 and above 40000 use TFileWar.sNowWarID, and 30000 to
                    // 39999 looks up TFileYYWar.
                    if (mBonusData.WID >= 20000 && mBonusData.WID < 30000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(mBonusData.WID).ENG;
                    }
                    else if (mBonusData.WID < 20000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).ENG;
                    }
                    else if (mBonusData.WID >= 30000 && mBonusData.WID < 40000)
                    {
                        GManData.mPlayer.Energy -= TFileYYWar.Self.mWar.FindData(mBonusData.WID).ENG;
                    }
                    else if (mBonusData.WID > 40000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).ENG;
                    }

                    // Energy is clamped at 0 after the deduction.
                    if (GManData.mPlayer.Energy < 0)
                    {
                        GManData.mPlayer.Energy = 0;
                    }

                    GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Money, true);

                    break;

                case 2:
                    mSiegeBonusData = iMsg.GetMsgToJsonType<TPMissonResult>();

                    // NPID2 only grows: it is raised to the reward's WID when that is higher, so
                    // clearing an earlier siege stage keeps the highest value.
                    if (GManData.mPlayer.NPID2 < mSiegeBonusData.WID)
                    {
                        GManData.mPlayer.NPID2 = (ushort)mSiegeBonusData.WID;
                    }

                    TFileWar.Self.SpecilClearance();

                    GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Money, true);

                    break;

                case 3: // 添加援軍
                    mBonusData = iMsg.GetMsgToJsonType<TMissonResultSave>();

                    Debug.Log("Money:" + mBonusData.MN);
                    Debug.Log("exp:" + mBonusData.EXP);
                    Debug.Log("Money:" + mBonusData.WID);

                    // The YY stage row supplies the money cost NMN used when the helper is paid
                    // for in money.
                    TFileYYWarDataC FileYYWarDataC = TFileYYWar.Self.mWar.FindData(mBonusData.WID);

                    // A helper ManID below 4 is charged in money, clamped at 0; any other ManID
                    // costs diamonds from BuyYYHelpNeedDimond and increments YHSPNum.
                    if (GManData.mHelpFriendSoldier.Friend.ManID < 4)
                    {
                        GManData.mPlayer.Money -= FileYYWarDataC.NMN;
                        if (GManData.mPlayer.Money < 0)
                        {
                            GManData.mPlayer.Money = 0;
                        }
                    }
                    else
                    {
                        uint needDiamond = (uint)GManData.BuyYYHelpNeedDimond();
                        // Diamonds are subtracted only when strictly greater than the cost,
                        // otherwise set to 0, so the balance cannot drop below zero.
                        if (GManData.mPlayer.KeepData.Diamond > needDiamond)
                        {
                            GManData.mPlayer.KeepData.Diamond -= needDiamond;
                        }
                        else
                        {
                            GManData.mPlayer.KeepData.Diamond = 0;
                        }
                        GManData.mPlayer.YHSPNum++;
                    }

                    // Energy is charged with the same WID ranges as type 1, then clamped at 0.
                    if (mBonusData.WID >= 20000 && mBonusData.WID < 30000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(mBonusData.WID).ENG;
                    }
                    else if (mBonusData.WID < 20000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).ENG;
                    }
                    else if (mBonusData.WID >= 30000 && mBonusData.WID < 40000)
                    {
                        GManData.mPlayer.Energy -= TFileYYWar.Self.mWar.FindData(mBonusData.WID).ENG;
                    }
                    else if (mBonusData.WID > 40000)
                    {
                        GManData.mPlayer.Energy -= TFileWar.Self.mWar.FindData(TFileWar.sNowWarID).ENG;
                    }

                    if (GManData.mPlayer.Energy < 0)
                    {
                        GManData.mPlayer.Energy = 0;
                    }

                    GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Money, true);
                    break;

                case 4:
                    // Type 4 is a multi-run clear: the run count byte comes before the reward
                    // JSON, and the client applies energy, EXP, money and run counts itself.
                    byte counting = iMsg.GetMsgToByte();

                    mBonusData = iMsg.GetMsgToJsonType<TMissonResultSave>();

                    Debug.Log("Money:" + mBonusData.MN);
                    Debug.Log("exp:" + mBonusData.EXP);
                    Debug.Log("Money:" + mBonusData.WID);

                    int EnergyNeed = TFileWar.Self.mWar.FindData(mBonusData.WID).ENG;

                    // Cost is ENG times runs: ENG 6 with 3 runs costs 18, so 20 energy leaves 2,
                    // while 18 or less leaves 0.
                    if ((GManData.mPlayer.Energy - (EnergyNeed * counting)) > 0)
                    {
                        GManData.mPlayer.Energy -= (ushort)(EnergyNeed * counting);
                    }
                    else
                    {
                        GManData.mPlayer.Energy = 0;
                    }

                    int aLevel = GManData.mPlayer.LV;

                    // The EXP needed at the current level decides between adding and levelling:
                    // with 500 needed, 450 held and 100 gained, 550 is not below 500, so LV rises
                    // by one and EXP becomes 50. At most one level is added per reply.
                    if (TPlayerStateAddData.Self.GetData(aLevel).EXP > (mBonusData.EXP + GManData.mPlayer.EXP))
                    {
                        GManData.mPlayer.EXP += (uint)mBonusData.EXP;
                    }
                    else
                    {
                        GManData.mPlayer.LV += 1;
                        GManData.mPlayer.EXP = (uint)((mBonusData.EXP + GManData.mPlayer.EXP) - TPlayerStateAddData.Self.GetData(aLevel).EXP);
                    }

                    // The money reward is added with no cap.
                    GManData.mPlayer.Money += mBonusData.MN;

                    TFileMissonBonusTimeC WarBonusTimeData = TFileMBonusTime.Self.mData.FindData(TFileWar.sNowWarID);
                    // UseIDX is 1-based, hence the minus one when indexing BPSAy; the run count is
                    // added to that slot's Count.
                    GManData.mPlayer.BPSAy[WarBonusTimeData.UseIDX - 1].Count += (byte)counting;

                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200589), string.Empty, null);
                    // After the reward message, SetWarList runs as a coroutine and
                    // WarConfirmToFriendHelp is called on the confirm screen.
                    MGameSys.DoStartCoroutine(TSecondWarManager.Self.mUI.SetWarList());
                    TWarConfirmManager.Self.mUI.WarConfirmToFriendHelp();
                    break;

                case 5:
                    // Type 5 marks a quick raid, sets NPID from the push-war row's NID for the
                    // reward WID, hides the team-build UI and asks the main UI to go back with
                    // OpenClearRewardUI.
                    mQuickRaid = true;
                    mSiegeBonusData = iMsg.GetMsgToJsonType<TPMissonResult>();

                    GManData.mPlayer.NPID = (ushort)TFilePushWar.Self.mData.FindData(mSiegeBonusData.WID).NID;

                    TPVPTeamBuildManager.Self.mUI.UnShow();
                    TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "OpenClearRewardUI");

                    // The log reads MaterialAy indices 0 to 4, so this reward must carry at least
                    // five material entries.
                    Debug.Log("銀幣" + mSiegeBonusData.SMN + ",名聲" + mSiegeBonusData.Reputation + ",鑽石" + mSiegeBonusData.Diamond + ",白寶石" + mSiegeBonusData.MaterialAy[0] + ",紅寶石" + mSiegeBonusData.MaterialAy[1] + ",藍寶石" + mSiegeBonusData.MaterialAy[2] + ",黃寶石" + mSiegeBonusData.MaterialAy[3] + ",紫寶石" + mSiegeBonusData.MaterialAy[4] + "NPID:" + GManData.mPlayer.NPID);
                    break;
            }

            Debug.Log("GetBonus" + warType);
        }
        else
        {
            // On failure the Battle game mark decides the recovery, and only outside the lobby: if
            // the mark is unset it is set and Send_NewPlayerTeachFin_Msg sent; if it is already
            // set, the lobby is loaded.
            if (GMark.Is(GManData.mPlayer.GameMark, (byte)eGameMark.Battle) == false)
            {
                if (MMapChanSys.Self.mScene != EScene.Lobby)
                {
                    GMark.Is(ref GManData.mPlayer.GameMark, (byte)eGameMark.Battle, true);
                    GMsgCommon.Send_NewPlayerTeachFin_Msg();
                }
            }
            else
            {
                if (MMapChanSys.Self.mScene != EScene.Lobby)
                {
                    MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToLobby());
                }
            }
            Debug.Log("error:" + result);
        }
    }

    //  請求進入攻城關卡
    public static void Send_IntoSiegeWar_Msg(int iWarID, bool BuyClear = false)
    {
        // Only box space is checked here; siege entry does no energy, element or leadership check.
        if (TMainUIManger.Self.mUI.CheckBoxNum() == false)
        {
            return;
        }

        if (CSystem.sStandaloneFlag)
        {
            MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
        }
        else
        {
            TConnectManager.Self.Open(true);
            // The target siege stage is recorded in TFileWar.sNowSpecilWarID before sending, so it
            // is already set when the reply arrives.
            TFileWar.sNowSpecilWarID = iWarID;
            Debug.Log("Send_IntoSiegeWar_Msg" + iWarID);

            GSocket.Clear();
            TPacket.PushInt(iWarID);

            // The friend slot comes from MFriendSelect: an index of 0 or more picks a row of
            // sPVPShowData and sends that friend's list index; a negative index sends 0.
            if (MFriendSelect.sFriendSelectedIdx >= 0)
            {
                TFriendPVPTeamInfoData FriendData = MFriendSelect.sPVPShowData[MFriendSelect.sFriendSelectedIdx];
                TPacket.PushByte((byte)GManData.FindFriendIdx(FriendData.Friend.ManID));
            }
            else
            {
                TPacket.PushByte(0);
            }

            if (BuyClear)
            {
                TPacket.PushByte(1);
            }
            else
            {
                TPacket.PushByte(0);
            }

            GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.SendSiege);
        }
    }

    //  攻城關卡回應
    public static void Rec_IntoSiegeWar_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_IntoSiegeWar_Msg");

        byte result = iMsg.GetMsgToByte();

        // Result 1 stores the stage data, 2 carries an error code, 3 reports the friend auto-play
        // state.
        if (result == 1)
        {
            mSiegeWarData = iMsg.GetMsgToJsonType<TMissonResultType>();

            if (TPVPTeamBuildManager.Self != null)
            {
                // If no team-build manager exists, the data is still stored but no game start is
                // triggered here.
                TPVPTeamBuildManager.Self.mUI.ToGameProcess();
            }
        }
        else if (result == 2)
        {
            byte error_Id = iMsg.GetMsgToByte();

            switch (error_Id)
            {
                case 3:
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200107), string.Empty);
                    GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.AtkSpeConq);
                    break;

                case 9:
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200354), string.Empty);
                    // Error 9 also stops siege auto play and starts MNpcManager.Init when no NPC
                    // manager instance exists.
                    if (PuzzleConst.SiegePvEAuto)
                    {
                        PuzzleConst.SiegePvEAuto = false;
                        if (MNpcManager.Self == null)
                        {
                            MGameSys.DoStartCoroutine(MNpcManager.Init());
                        }
                    }
                    break;

                case 10:
                    Debug.Log("請手動完成一次");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200679), string.Empty, null);
                    break;

                case 11:
                    Debug.Log("物品空間不足");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200681), string.Empty, null);
                    break;

                case 12:
                    Debug.Log("等級需到達100級");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200678), string.Empty, null);
                    break;

                case 13:
                    Debug.Log("停止掃蕩空間不足");
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200682), string.Empty, null);
                    break;

                default:
                    Debug.Log("ErrorID:" + error_Id);
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), string.Empty, null);
                    break;
            }

        }
        else if (result == 3)
        {
            byte type = iMsg.GetMsgToByte();

            if (type == 1)
            {
                PuzzleConst.SiegePvEAutoWithFriend = true;

                // Type 1 turns friend auto play on and overwrites the diamond balance with the
                // DWord that follows; any other type turns it off and shows a message.
                GManData.mPlayer.KeepData.Diamond = iMsg.GetMsgToDWord();
            }
            else
            {
                PuzzleConst.SiegePvEAutoWithFriend = false;

                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200439), string.Empty, null);
            }
        }
    }
    //  請求重置關卡
    public static void Send_ResetWar_Msg(byte iKind)
    {
        TConnectManager.Self.Open(true);

        GSocket.Clear();
        // Only the reset kind byte is sent.
        TPacket.PushByte(iKind);

        GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.Reset);
    }

    //  重置關卡回應
    public static void Rec_ResetWar_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        // Both bytes are read for every reply; on success the second byte also selects the
        // outcome.
        byte result = iMsg.GetMsgToByte();
        byte error_Id = iMsg.GetMsgToByte();

        if (result == 1)
        {
            if (error_Id == 1)
            {
                // Result 1 with code 1 sets NPID to 40001 and switches the lobby map to Castle;
                // other codes only log.
                GManData.mPlayer.NPID = 40001;
                MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Castle));
            }
            else
            {
                Debug.Log("還未開放");
            }
        }
        else if (result == 2)
        {
            // Failure codes 1 to 3 each show their own message; any other code shows nothing.
            if (error_Id == 1)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200104), string.Empty);
            }
            else if (error_Id == 2)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200105), string.Empty);
            }
            else if (error_Id == 3)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200106), string.Empty);
            }
        }
    }

    ///請求進入YY關卡
    public static void Send_IntoYYWar_Msg(int iWarID, bool BuyClear = false)
    {
        // Checks run in a different order from Send_IntoNormalWar_Msg: energy from TFileYYWar
        // comes first, then the element rule (skipped for paid clears), box space and leadership.
        if (TFileYYWar.Self.mWar.FindData(iWarID).ENG > GManData.mPlayer.Energy)
        {
            Debug.Log("能量不足");
            MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
            TMainUIManger.Self.mUI.ToLobby();
            PuzzleConst.PvEAutoClearStage = 0;
            return;
        }

        if ((!BuyClear && !CheckEleChange(iWarID)))
        {
            TMainUIManger.Self.mUI.ToLobby();
            PuzzleConst.PvEAutoClearStage = 0;
            return;
        }

        if (TMainUIManger.Self.mUI.CheckBoxNum() == false)
        {
            return;
        }

        if (TMainUIManger.Self.mUI.CheckPowerLeader())
        {
            return;
        }

        Debug.Log("UseEnergy:" + TFileYYWar.Self.mWar.FindData(iWarID).ENG);

        TConnectManager.Self.Open(true);

        Debug.Log("Send_IntoYYWar_Msg");

        GSocket.Clear();
        TPacket.PushInt(iWarID);
        // This request sends the helper's ManID itself narrowed to a byte, not a friend-list
        // index, followed by the paid-clear flag.
        TPacket.PushByte((byte)GManData.mHelpFriendSoldier.Friend.ManID);

        if (BuyClear)
        {
            TPacket.PushByte(1);
        }
        else
        {
            TPacket.PushByte(0);
        }

        GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.SendModHE);

    }

    //  進入YY關卡回應
    public static void Rec_IntoYYWar_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_IntoNormalWar_Msg");

        // Same reply kinds as Rec_IntoNormalWar_Msg, but error codes are decoded inline with the
        // YY-stage message table.
        byte kind = iMsg.GetMsgToByte();

        switch (kind)
        {
            case 1:

                // 正常進入關卡
                mData = iMsg.GetMsgToJsonType<TMissonResultType>();
                MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
                break;

            case 2:

                ///錯誤訊息:
                byte error_Id = iMsg.GetMsgToByte();

                switch (error_Id)
                {
                    case 0:
                        Debug.Log("不能進入");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200102), string.Empty, null);
                        break;

                    case 1:
                        Debug.Log("錯誤訊息:" + error_Id);
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), string.Empty, null);
                        break;

                    case 2:
                        Debug.Log("能量不足");
                        GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Energy);
                        GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                        TMainUIManger.Self.mUI.ToLobby();
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200100), string.Empty, TMainUIManger.Self.mUI.STABtnEvent);
                        break;

                    case 3:
                        Debug.Log("金錢不足");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200116), string.Empty, null);
                        break;

                    case 4:
                        Debug.Log("Vip 不足");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200185), string.Empty, null);
                        break;

                    case 5:
                        Debug.Log("無此援軍");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200186), string.Empty, null);
                        GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Friend);
                        break;

                    case 6:
                        Debug.Log("聲望不足");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200187), string.Empty, null);
                        break;

                    case 7:
                        Debug.Log("精英援軍使用次數達上限");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200188), string.Empty, null);
                        break;

                    case 8:
                        Debug.Log("寶石不足使用精英援軍");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200189), string.Empty, null);
                        GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerData.Dimond, (byte)eMoneyKind.Energy, true);
                        TMainUIManger.Self.mUI.ToLobby();
                        break;

                    case 9:
                        Debug.Log("武將擁有數達上限");
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200091), string.Empty, null);
                        TMainUIManger.Self.mUI.ShowSoldierBox();
                        break;

                    default:
                        Debug.Log("錯誤訊息:" + error_Id);
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), string.Empty, null);
                        break;
                }

                // Whatever the error code, auto clear is stopped by resetting its counter.
                PuzzleConst.PvEAutoClearStage = 0;
                break;

            case 3:

                ///Vip掃蕩判定
                byte VipClearStage = iMsg.GetMsgToByte();

                if (VipClearStage == 1)
                {
                    PuzzleConst.VipBuyClearStage = true;
                }
                else
                {
                    PuzzleConst.VipBuyClearStage = false;
                }

                GManData.mPlayer.VipClearStageCD = iMsg.GetMsgToByte();
                // Same minutes-to-seconds cooldown deadline as in the normal-war reply.
                PuzzleConst.ClearStageTime = Time.time + (GManData.mPlayer.VipClearStageCD * 60);

                break;
        }
    }

    //  請求進入攻城關卡
    public static void Send_IntoSiegePVP(int iPlayerID)
    {
        TConnectManager.Self.Open(true);

        Debug.Log("Send_IntoSiegePVP");

        GSocket.Clear();
        // The payload is just the target player's ID.
        TPacket.PushInt(iPlayerID);

        GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.SendSiegeP);
    }

    //  攻城pvp關卡回應
    public static void Rec_IntoSiegePVP_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_IntoSiegePVP_Msg");

        byte Result = iMsg.GetMsgToByte();

        // Teams are cleared before parsing so a failed or skipped reply cannot leave an older
        // fight's teams behind.
        mPlayerTeam = null;
        mEnemyTeam = null;

        switch (Result)
        {
            case 1:
                try
                {
                    // With the view-fight setting off, the break leaves the whole switch before
                    // any further bytes are read, so for these two kinds no fight starts and the
                    // teams stay null.
                    if (!TGameSettingManager.Self.GetSettings().bViewPVPFight)
                    {
                        //保留原本行為，若為清單PVP或查詢PVP，自動執行鬥歐
                        if (GManData.mPVPKind == (byte)EPVPKind.SList || GManData.mPVPKind == (byte)EPVPKind.BattleRecord)
                        {
                            //不回應MsgPlayBackOK，就進不了鬥歐
                            break;
                        }
                    }

                    // Read order must match the server: outcome byte, three int seeds, player team
                    // JSON, then enemy team JSON.
                    mPvPResult = iMsg.GetMsgToByte() != 0;

                    int seed1 = iMsg.GetMsgToInt();
                    int seed2 = iMsg.GetMsgToInt();
                    int seed3 = iMsg.GetMsgToInt();

                    TPushFightHum[] PlayerInitData, EnemyInitData;
                    PlayerInitData = iMsg.GetMsgToJsonType<TPushFightHum[]>(false);
                    EnemyInitData = iMsg.GetMsgToJsonType<TPushFightHum[]>(false);

                    // Seeds are applied only after both teams parse, and the teams are assigned
                    // last, so a parse exception leaves the random seeds unchanged and the teams
                    // null.
                    GRandSeed.SetRandSeed(seed1, seed2, seed3);

                    mPlayerTeam = PlayerInitData;
                    mEnemyTeam = EnemyInitData;

                    // Mode and the PvP flag are set before the scene switch coroutine starts.
                    MMapChanSys.Self.mMode = ePuzzleMode.PvP;
                    GManData.bIsPVPFight = true;

                    // The UI that started the fight is hidden according to mPVPKind; any other
                    // kind hides nothing.
                    if (GManData.mPVPKind == (byte)EPVPKind.MsgTitle || GManData.mPVPKind == (byte)EPVPKind.SList || GManData.mPVPKind == (byte)EPVPKind.FindEnemy)
                    {
                        TPVPManager.Self.mUI.UnShowPVPUI();
                    }
                    else if (GManData.mPVPKind == (byte)EPVPKind.FriendList)
                    {
                        TFriendListManager.Self.mUI.UnShow();
                    }
                    else if (GManData.mPVPKind == (byte)EPVPKind.BattleRecord || GManData.mPVPKind == (byte)EPVPKind.MyBattleRecord)
                    {
                        TCrossServerPVPManager.Self.mUI.UnShow();
                    }

                    MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged; the connect state is already closed and no scene
                    // switch happens.
                    Debug.Log("Rec_IntoSiegePVP Error:" + ex);
                }

                break;

            case 2:
                // Error codes are only logged; no message box is shown.
                byte error_id = iMsg.GetMsgToByte();

                switch (error_id)
                {
                    case 1:
                        Debug.Log("行動力不足");
                        break;

                    case 2:
                        Debug.Log("對方不存在");
                        break;

                    case 3:
                        Debug.Log("Server忙祿中");
                        break;
                }

                break;

        }


    }


    //  進入BOSS關卡回應
    public static void Rec_IntoBoss_Msg(ref TNetMsg iMsg)
    {
        TConnectManager.Self.Open(false);

        Debug.Log("Rec_IntoBoss_Msg");

        byte Result = iMsg.GetMsgToByte();
        mPlayerTeam = null;
        mEnemyTeam = null;

        switch (Result)
        {
            case 1:
                try
                {
                    // Same layout as the PvP reply up to the two teams, followed by four boss
                    // values: current HP, max HP, defense and the skill byte.
                    mPvPResult = iMsg.GetMsgToByte() != 0;

                    int seed1 = iMsg.GetMsgToInt();
                    int seed2 = iMsg.GetMsgToInt();
                    int seed3 = iMsg.GetMsgToInt();

                    TPushFightHum[] PlayerInitData, EnemyInitData;
                    PlayerInitData = iMsg.GetMsgToJsonType<TPushFightHum[]>(false);
                    EnemyInitData = iMsg.GetMsgToJsonType<TPushFightHum[]>(false);

                    mBossNowHp = iMsg.GetMsgToInt();
                    mBossMaxHp = iMsg.GetMsgToInt();
                    mBossDefense = iMsg.GetMsgToInt();
                    mBossSkill = iMsg.GetMsgToByte();

                    GRandSeed.SetRandSeed(seed1, seed2, seed3);

                    mPlayerTeam = PlayerInitData;
                    mEnemyTeam = EnemyInitData;

                    // Mode is set to Boss; unlike the PvP reply, GManData.bIsPVPFight is not
                    // touched.
                    MMapChanSys.Self.mMode = ePuzzleMode.Boss;

                    if (TBossManager.Self != null)
                    {
                        TBossManager.Self.mUI.UnShow();

                        // Fireworks are turned off only at the Normal quality level, and only when
                        // the object exists and is active.
                        if (QualitySettings.GetQualityLevel() == (int)EQualityMode.Normal)
                        {
                            if ((TBossManager.Self.mFireWork != null) && TBossManager.Self.mFireWork.activeSelf)
                                TBossManager.Self.mFireWork.SetActive(false);
                        }
                    }

                    MGameSys.Self.StartCoroutine(MMapChanSys.Self.ToGame());
                }
                catch (Exception ex)
                {
                    Debug.Log("Rec_IntoSiegePVP Error:" + ex);
                }
                break;

            case 2:
                // Result 2 shows the generic text together with a second text.
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200065), TUITextManager.Self.GetUIText(200088));
                break;

            // The boss's HP for the boss screen.
            case 3:
                // Only the HP pair is refreshed here; defense and skill keep their last values.
                mBossNowHp = iMsg.GetMsgToInt();
                mBossMaxHp = iMsg.GetMsgToInt();
                MGameSys.DoStartCoroutine(MBossUI.Open());
                break;

            default:
                // Unknown results are logged only.
                Debug.Log("錯誤資訊" + Result);
                break;

        }
    }

    /// <summary>
    /// Sends one byte: the selected friend's list index from MFriendSelect, or 0 when the selected
    /// index is negative.
    /// </summary>
    public static void Send_QuickRaid_Msg()
    {
        TConnectManager.Self.Open(true);

        Debug.Log("Send_QuickRaid_Msg");

        GSocket.Clear();

        if (MFriendSelect.sFriendSelectedIdx >= 0)
        {
            TFriendPVPTeamInfoData FriendData = MFriendSelect.sPVPShowData[MFriendSelect.sFriendSelectedIdx];
            TPacket.PushByte((byte)GManData.FindFriendIdx(FriendData.Friend.ManID));
        }
        else
        {
            TPacket.PushByte(0);
        }

        GSocket.SendMsg((byte)EClient2Act.War, (byte)eNetWarMsg.QuickRaid);
    }
}

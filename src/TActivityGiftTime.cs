/// <summary>
/// Runs a per-frame award countdown and shows it on the main menu and the novice-teaching UI.
/// GetAwardMode picks the mode. OnLine counts mSecond down by frame time. Evaluate shows zero.
/// LimitActivity advances mActTime, measured in hours, and counts down to 12:00 or 20:00 inside two
/// activity windows. From minute 5 to 29 of hour 21 on the server clock, if the PVP flag is open,
/// CheckDSPVPMsg posts one-time system chat countdowns, each guarded by a bit in a static mark
/// byte. All state is static, so it is shared across instances. The constructor only clears the PVP
/// open flag.
/// </summary>
public class TActivityGiftTime
{
    public TActivityGiftTime()
    {
        GMsgPVP.mDSPVPIsOpen = false;
    }
    public void Update()
    {
        //若還沒連上
        if (false == GSocketMsg.sIsConnect)
        {
            return;
        }
        if (GetAwardMode() == eAwardMode.OnLine)
        {
            if (mSecond > 0.0f)
            {
                bTimeZero = false;
                mSecond -= UnityEngine.Time.deltaTime;
            }
            // Clamps overshoot. For example, mSecond 0.01 with deltaTime 0.02 becomes -0.01, which
            // is reset to 0 and sets bTimeZero.
            if (mSecond <= 0.0f)
            {
                mSecond = 0.0f;
                bTimeZero = true;
            }
            SetActivityTime(mSecond);
            ShowActivityBtn();
        }
        //拿到是否測評任務
        else if (GetAwardMode() == eAwardMode.Evaluate)
        {
            bTimeZero = true;
            SetActivityTime(0.0f);
            ShowActivityBtn();
        }
        //活動任務
        else if (GetAwardMode() == eAwardMode.LimitActivity)
        {
            // mActTime is a fractional hour (11.75 means 11:45). The windows are 11.5–13 and
            // 19.5–21.
            if ((mActTime >= 11.5f && mActTime <= 13f) ||
                (mActTime >= 19.5f && mActTime <= 21f))
            {
                if (mActTime >= 11.5f && mActTime <= 12f)
                {
                    // Example: mActTime 11.75 gives (12 - 11.75) * 3600 = 900 seconds, shown as
                    // 15:00. From 12 to 13 or 20 to 21 the time shows zero and bTimeZero is set.
                    mActSec = (12 - mActTime) * 3600;
                    bTimeZero = false;
                }
                else if (mActTime >= 19.5f && mActTime <= 20f)
                {
                    mActSec = (20 - mActTime) * 3600;
                    bTimeZero = false;
                }
                else
                {
                    mActSec = 0.0f;
                    bTimeZero = true;
                }
                SetActivityTime(mActSec);
                ShowActivityBtn();
            }
            else if (GManData.mSeverTime.DotNETDateTime.Hour == 21 &&
                    (GManData.mSeverTime.DotNETDateTime.Minute >= 5 && GManData.mSeverTime.DotNETDateTime.Minute < 30))
            {
                bTimeZero = true;
                SetActivityTime(0.0f);
                ShowActivityBtn();
                //DS勝殺
                if (GMsgPVP.mDSPVPIsOpen)
                {
                    CheckDSPVPMsg();
                }
            }
            else
            {
                // Both paths only show the button. No time is set here, so the display keeps its
                // last value.
                if (DefineCenter.sWorldBossTest == true)
                {
                    ShowActivityBtn();
                }
                else
                {
                    ShowActivityBtn();
                }
            }
            // Advances in every LimitActivity sub-branch. deltaTime is in seconds, so dividing by
            // 3600 keeps the hour unit.
            mActTime += UnityEngine.Time.deltaTime / 3600;
        }
    }
    //設定UI上秒數
    private void SetActivityTime(double iSecond)
    {
        // Splits seconds into bytes. For example, 125.7 gives second (byte)5.7 = 5 and minute
        // (byte)2.095 = 2.
        byte tBSecond = (byte)(iSecond % 60);
        byte tBMinute = (byte)(iSecond / 60);
        // Each UI is updated only if it exists, is active and has its target widget.
        if (TMainUIManger.Self != null && TMainUIManger.Self.mUI != null && TMainUIManger.Self.mUI.gameObject.activeSelf == true &&
            TMainUIManger.Self.mUI.mActivityGiftBtnEvent != null)
        {
            TMainUIManger.Self.mUI.SetActivityGiftTime(tBMinute, tBSecond);
        }
        if (TNoviceTeachManager.Self != null && TNoviceTeachManager.Self.mUI != null &&
            TNoviceTeachManager.Self.mUI.gameObject.activeSelf == true && TNoviceTeachManager.Self.mUI.mTeachText != null)
        {
            TNoviceTeachManager.Self.mUI.SetAwardText(tBMinute, tBSecond);
        }
    }
    //顯示是是活動按鈕
    private void ShowActivityBtn()
    {
        // The gift button is shown only while the main UI is active and its PVP button is visible.
        if (TMainUIManger.Self != null && TMainUIManger.Self.mUI != null && TMainUIManger.Self.mUI.gameObject.activeSelf == true &&
            TMainUIManger.Self.mUI.mPVPBtnEvent.gameObject.activeSelf == true)
        {
            TMainUIManger.Self.mUI.ShowActivityGiftBtn();
        }
    }
    //判斷要拿活動還是任務
    public static eAwardMode GetAwardMode()
    {
        //有禮物
        if (GManData.mPlayer.KeepData.LoginGiftMark != 0)
        {
            return eAwardMode.OnLine;
        }
        //若沒有測評獎勵
        if (GMark.Is(GManData.mPlayer.KeepData.EverMark, 3) == false)
        {
            return eAwardMode.Evaluate;
        }
        //拿到的地方是限時任務
        return eAwardMode.LimitActivity;
    }
    //檢查是否於DS勝殺中
    private void CheckDSPVPMsg()
    {
        //字串
        string tSendString = string.Empty;
        //切換時間
        switch (GManData.mSeverTime.DotNETDateTime.Minute)
        {
            // Minutes 16 and 17 only request player data with argument 4. tSendString stays empty,
            // so no chat is posted.
            case 16:
            case 17:
                if (GMark.Is(mDSPVPStartMsgMark, 0) == false)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 0, true);
                    GMsgCommon.Send_GetPlayerData_Msg(4);
                }
                break;
            case 18:
                if (GMark.Is(mDSPVPStartMsgMark, 1) == false)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 1, true);
                    tSendString = TUITextManager.Self.GetUIText(220222);
                    // Text 220222 is formatted with 2 at minute 18 and with 1 at minute 19.
                    tSendString = string.Format(tSendString, 2);
                }
                break;
            case 19:
                if (GMark.Is(mDSPVPStartMsgMark, 2) == false)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 2, true);
                    tSendString = TUITextManager.Self.GetUIText(220222);
                    tSendString = string.Format(tSendString, 1);
                }
                else if (GMark.Is(mDSPVPStartMsgMark, 3) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second >= 50 && GManData.mSeverTime.DotNETDateTime.Second <= 54)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 3, true);
                    tSendString = TUITextManager.Self.GetUIText(220228);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPStartMsgMark, 4) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second >= 55 && GManData.mSeverTime.DotNETDateTime.Second <= 56)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 4, true);
                    tSendString = TUITextManager.Self.GetUIText(220228);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPStartMsgMark, 5) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 57)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 5, true);
                    tSendString = TUITextManager.Self.GetUIText(220228);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPStartMsgMark, 6) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 58)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 6, true);
                    tSendString = TUITextManager.Self.GetUIText(220228);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPStartMsgMark, 7) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 59)
                {
                    GMark.Is(ref mDSPVPStartMsgMark, 7, true);
                    tSendString = TUITextManager.Self.GetUIText(220228);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                break;
            case 28:
                // The end sequence mirrors the start: at minute 28 it only requests data, and
                // minute 29 uses texts 220225 and 220229 with bits 0–6 of mDSPVPEndMsgMark.
                if (GMark.Is(mDSPVPEndMsgMark, 0) == false)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 0, true);
                    GMsgCommon.Send_GetPlayerData_Msg(4);
                }
                break;
            case 29:
                if (GMark.Is(mDSPVPEndMsgMark, 1) == false)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 1, true);
                    tSendString = TUITextManager.Self.GetUIText(220225);
                    tSendString = string.Format(tSendString, 1);
                }
                else if (GMark.Is(mDSPVPEndMsgMark, 2) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second >= 50 && GManData.mSeverTime.DotNETDateTime.Second <= 54)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 2, true);
                    tSendString = TUITextManager.Self.GetUIText(220229);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPEndMsgMark, 3) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second >= 55 && GManData.mSeverTime.DotNETDateTime.Second <= 56)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 3, true);
                    tSendString = TUITextManager.Self.GetUIText(220229);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPEndMsgMark, 4) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 57)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 4, true);
                    tSendString = TUITextManager.Self.GetUIText(220229);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPEndMsgMark, 5) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 58)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 5, true);
                    tSendString = TUITextManager.Self.GetUIText(220229);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                else if (GMark.Is(mDSPVPEndMsgMark, 6) == false &&
                    GManData.mSeverTime.DotNETDateTime.Second == 59)
                {
                    GMark.Is(ref mDSPVPEndMsgMark, 6, true);
                    tSendString = TUITextManager.Self.GetUIText(220229);
                    tSendString = string.Format(tSendString, 60 - GManData.mSeverTime.DotNETDateTime.Second);
                }
                break;
        }
        //代表需要顯是訊息
        if (tSendString != string.Empty)
        {
            TChatData tAddChat = new TChatData(eChatChannel.System, string.Empty, tSendString, string.Empty, 0, 0, 0, 0);
            GMsgChat.Add_TChatData(tAddChat);
            //要求DP計量
            GMsgCommon.Send_GetPlayerData_Msg(4);
        }
    }
    //現在時間
    public static double mSecond = 0;
    public static bool bTimeZero;
    public static float mActSec;
    public static float mActTime;
    public static bool bSetContentFinish;
    /// <summary>
    /// Bit flags for sent start messages (bits 0–7, all eight bits of the byte) and end messages
    /// (bits 0–6). Nothing shown here clears them.
    /// </summary>
    public static byte mDSPVPStartMsgMark;
    public static byte mDSPVPEndMsgMark;
}

/*
 * Shows a popup offering to add as a friend the player whose data sits in the static sMonsterData.
 * Init binds the child text meshes by path, fills the fixed labels from the UI text table, routes
 * both buttons to this object by method name and creates a holder for the monster picture.
 * SetContent must run after Init and after sMonsterData is set, since it fills the name,
 * friendship points and level and starts loading the picture. Both buttons hide the panel and set
 * the clear-reward flag, but only OK sends the add-friend message.
 */
using UnityEngine;

public class MAddFriendUI : MBaseUI
{
    /// <summary>
    /// Shared by every instance and read without a null check by SetContent and OkBtnEvent, so it
    /// must be assigned before either runs.
    /// </summary>
    public static TFMonsterInfoData sMonsterData;

    UIButtonMessage mOkBtnEvent;
    UIButtonMessage mCancelBtnEvent;
    TextMesh mPlayerName;
    GameObject mMonsterPic;
    TextMesh mTitle;
    TextMesh mPoint;
    TextMesh mNowPoint;
    TextMesh mRankNum;
    TextMesh mTime;
    TextMesh mNowFPointNum;

    public void Init()
    {
        gameObject.LocalPostion(new Vector3(23.75682f, -25.7188f, -24f));

        mTime = this.GetComponent<TextMesh>("Word_Time");
        TDynamicTextManager.Self.AddFont(mTime);
        // The cooldown label is a fixed "5" placed before a UI text entry and is not read from any
        // timer.
        string aCDTime = "5";
        mTime.text = aCDTime + TUITextManager.Self.GetUIText(200030);

        mRankNum = this.GetComponent<TextMesh>("Word_Rank_Num");
        TDynamicTextManager.Self.AddFont(mRankNum);

        mTitle = this.GetComponent<TextMesh>("Word_Title");
        TDynamicTextManager.Self.AddFont(mTitle);
        mTitle.text = TUITextManager.Self.GetUIText(200024).ToHtmlColor("#000000");

        TextMesh aWord_1 = this.GetComponent<TextMesh>("Word_1");
        TDynamicTextManager.Self.AddFont(aWord_1);
        aWord_1.text = TUITextManager.Self.GetUIText(200025);

        TextMesh aWord_2 = this.GetComponent<TextMesh>("Word_2");
        TDynamicTextManager.Self.AddFont(aWord_2);
        aWord_2.text = TUITextManager.Self.GetUIText(200026).ToHtmlColor("#990000");

        TextMesh aWord_Login = this.GetComponent<TextMesh>("Word_Login");
        TDynamicTextManager.Self.AddFont(aWord_Login);
        aWord_Login.text = TUITextManager.Self.GetUIText(200029);

        mPoint = this.GetComponent<TextMesh>("Word_Point_1");
        TDynamicTextManager.Self.AddFont(mPoint);
        mPoint.text = TUITextManager.Self.GetUIText(200027);

        mNowPoint = this.GetComponent<TextMesh>("Word_Point_2");
        TDynamicTextManager.Self.AddFont(mNowPoint);
        mNowPoint.text = TUITextManager.Self.GetUIText(200028);

        mNowFPointNum = this.GetComponent<TextMesh>("Word_Point_2_Num");
        TDynamicTextManager.Self.AddFont(mNowFPointNum);

        string aTotalFship = "9999";
        // Friendship shows as the player's FShip over a fixed total, so FShip 120 gives "120 /
        // 9999"; SetContent rewrites it in the same format.
        mNowFPointNum.text = GManData.mPlayer.FShip + " / " + aTotalFship;

        TextMesh aOkWord = this.GetComponent<TextMesh>("OkBtn/Word");
        TDynamicTextManager.Self.AddFont(aOkWord);
        aOkWord.text = TUITextManager.Self.GetUIText(200014);

        TextMesh aCancelWord = this.GetComponent<TextMesh>("CancelBtn/Word");
        TDynamicTextManager.Self.AddFont(aCancelWord);
        aCancelWord.text = TUITextManager.Self.GetUIText(200173);

        TextMesh aRank = this.GetComponent<TextMesh>("Word_Rank");
        TDynamicTextManager.Self.AddFont(aRank);
        aRank.text = (TUITextManager.Self.GetUIText(200162)+ ":").ToHtmlColor("#66ffff");

        // The button sends functionName to target on click, so these strings must match the
        // private handlers OkBtnEvent and CancelBtnEvent below; renaming a handler breaks its
        // button.
        mOkBtnEvent = this.AddComponent<UIButtonMessage>("OkBtn");
        mOkBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mOkBtnEvent.target = gameObject;
        mOkBtnEvent.functionName = "OkBtnEvent";
        mOkBtnEvent.LocalPostion(new Vector3(82.55354f, -208.933f, 0));
        mOkBtnEvent.GetComponent<UIButtonOffset>().enabled = false;

        mCancelBtnEvent = this.AddComponent<UIButtonMessage>("CancelBtn");
        mCancelBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mCancelBtnEvent.target = gameObject;
        mCancelBtnEvent.functionName = "CancelBtnEvent";
        mCancelBtnEvent.LocalPostion(new Vector3(-131.6438f, -208.933f, 0));
        mCancelBtnEvent.GetComponent<UIButtonOffset>().enabled = false;

        mPlayerName = this.GetComponent<TextMesh>("Word_PlayerName");
        TDynamicTextManager.Self.AddFont(mPlayerName);

        // An empty child placed at the picture spot; SetContent hands it to the picture manager,
        // which fills it.
        mMonsterPic = new GameObject("MonsterPic");
        this.AddChild(mMonsterPic);
        mMonsterPic.LocalScale(Vector3.one);
        mMonsterPic.LocalPostion(new Vector3(-208.9691f, 86.31555f, 1f));
    }

    public void Free()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Call after sMonsterData is set and after Init; it can be called again to refresh the panel
    /// for another friend.
    /// </summary>
    public void SetContent()
    {
        mPlayerName.text = sMonsterData.Friend.Name;
        mNowFPointNum.text = GManData.mPlayer.FShip + " / 9999";
        mRankNum.text = sMonsterData.Friend.LV.ToString().ToHtmlColor("#66ffff");

        // Loading runs as a coroutine on the game system, so the texts are set at once and the
        // picture may arrive later.
        MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mMonsterPic, sMonsterData.FMonster.ID, false, true, sMonsterData.FMonster.LV));
    }

    void OkBtnEvent()
    {
        // Sends the request with the friend's ManID and 1, then closes exactly as Cancel does.
        GMsgFriend.Send_AddFriend_Msg(sMonsterData.Friend.ManID, 1);
        ToClearReward();
    }

    void CancelBtnEvent()
    {
        ToClearReward();
    }

    /// <summary>
    /// Hides rather than destroys the panel, so it can be shown again or released by Free;
    /// mIsAddFriend is set whichever button was pressed.
    /// </summary>
    void ToClearReward()
    {
        gameObject.SetActive(false);
        TClearRewardManager.Self.mUI.mIsAddFriend = true;
    }

}

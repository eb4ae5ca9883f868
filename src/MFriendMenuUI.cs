/*
 * Friends menu screen. Init caches the self-info label and the scroll view and binds the search
 * button to FriendMenuToFriendSearch. ToFriendMenu makes it the current UI, registers
 * FriendMenuToGameMenu as the back action and writes the friend count and a computed rank into the
 * self-info text. Going back frees this menu's manager and returns to the game menu. Going to
 * search only hides this screen and leaves it loaded.
 */
using UnityEngine;
using System;

public class MFriendMenuUI : MBaseUI
{
    private UIGrid mGrid;
    private UIDraggablePanel mDragPanel;
    private UIPanel mPanel;
    private bool mDragTrigger = false;
    private Vector3 mSetUpCheckPoint;
    private GameObject mFriendInvitation;
    private UILocalize mLanguageConvert;

    private TextMesh mMySelfInfo;

    public void Init()
    {
        UIButtonMessage aSearchFriendBtn;

        mPanel = this.GetComponent<UIPanel>("Frame");

        aSearchFriendBtn = this.AddComponent<UIButtonMessage>("Frame/SearchBtn");
        aSearchFriendBtn.target = gameObject;
        aSearchFriendBtn.functionName = "FriendMenuToFriendSearch";

        this.GetComponent<UIDragObject>("Frame").enabled = false;
        mLanguageConvert = this.GetComponent<UILocalize>("Frame/SearchBtn/Brush");
        mMySelfInfo = this.GetComponent<TextMesh>("Frame/Scroll View/Label");
        mDragPanel = this.GetComponent<UIDraggablePanel>("Frame/Scroll View");
    }
    public void Free()
    {
        Destroy(gameObject);
    }
    public void ToFriendMenu()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn("FriendMenuToGameMenu", gameObject, TUITextManager.Self.GetUIText(200008));
        ShowYourselfATop((uint)GManData.mPlayer.mFriendData.Length);
    }

    /// <summary>
    /// iMaxNum is shown as the friend count; the caller passes the length of the friend array.
    /// </summary>
    public void ShowYourselfATop(uint iMaxNum)
    {
        // Stays 100 unless the top friend rate found below is higher than the player's own rate.
        uint aOwnRank = 100;
        uint aTopRate = 100;
        // This scans for the highest friend win rate, starting from 100, so rates below 100 never
        // change aTopRate.
        for (int i = 0; i < GManData.mPlayer.mFriendData.Length; ++i)
            if (GManData.mPlayer.mFriendData[i].WinRate >= aTopRate)
                aTopRate = GManData.mPlayer.mFriendData[i].WinRate;

        // Example: a top friend rate of 120 against a player rate of 90 gives rank 121. If no
        // friend reaches 100, aTopRate stays 100, and a player rate under 100 gives 101.
        if (aTopRate > GManData.mPlayer.WinRate)
            aOwnRank = aTopRate + 1;
        mMySelfInfo.text = string.Format(TUITextManager.Self.GetUIText(200080), iMaxNum, aOwnRank);
    }

    public void FriendMenuToGameMenu()
    {
        MGameSys.DoStartCoroutine(TFriendMenuManager.Free());

        TMainUIManger.Self.mUI.mGameMenuGameObject.transform.localPosition += new Vector3(0, 0, 0);
        TMainUIManger.Self.mUI.mCardMasterButton.enabled = true;
        TMainUIManger.Self.mUI.ReBackLRMan();
        TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.mGameMenuGameObject, "GameMenuToMain");
    }

    public void FriendMenuToFriendSearch()
    {
        UnShow();

        // Cleared before the search screen opens, so no earlier result counts as arrived.
        GMsgFriend.Self.mbFriendSearchResultArrive = false;

        TFriendSearchManager.Self.mUI.ToFriendSearch();
    }

}

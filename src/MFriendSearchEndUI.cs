/*
 * Popup that shows one friend search result and offers to add that player. Init fills the fixed
 * captions, keeps the name, level and ID labels, wires OK and Cancel, and creates a "Rival" child
 * that holds a monster picture. ToFriendSearchEnd draws that picture from MData when its ID is
 * non-zero, then shows the popup with a black frame behind it. OK sends an add-friend request for
 * mManID. Both buttons hide the popup and the frame. mManID and MData are public, and this class
 * only reads them, so they must be set before OK or ToFriendSearchEnd runs.
 */
using UnityEngine;
using System.Collections;

public class MFriendSearchEndUI : MBaseUI
{
    public TextMesh mLvNum;
    public TextMesh mManIDText;
    public TextMesh mName;
    public TFMonsterData MData;
    /// <summary>
    /// Static, so every Init call replaces it with a new "Rival" object.
    /// </summary>
    public static GameObject mRivalPic;
    public uint mManID;


    public void Init()
    {
        // 抓出基本資訊的UI
        mName = this.GetComponent<TextMesh>("Frame/Word_PlayerName");
        TDynamicTextManager.Self.AddFont(mName);

        // The ID number label is destroyed rather than filled; the separate Word_ID label kept in
        // mManIDText stays.
        TextMesh tempTextMesh = this.GetComponent<TextMesh>("Word_ID_Num");
        Object.Destroy(tempTextMesh.gameObject);

        // 等級數字
        mLvNum = this.GetComponent<TextMesh>("Frame/Word_Rank_Num");
        TDynamicTextManager.Self.AddFont(mLvNum);

        // 名牌
        tempTextMesh = this.GetComponent<TextMesh>("Title_Word");
        tempTextMesh.text = TUITextManager.Self.GetUIText(200191).ToHtmlColor("#000000");
        TDynamicTextManager.Self.AddFont(tempTextMesh);

        // 玩家id
        mManIDText = this.GetComponent<TextMesh>("Word_ID");
        TDynamicTextManager.Self.AddFont(mManIDText);

        // 等級
        tempTextMesh = this.GetComponent<TextMesh>("Frame/Word_Rank");
        tempTextMesh.text = (TUITextManager.Self.GetUIText(200162) + ":").ToHtmlColor("#66ffff");
        TDynamicTextManager.Self.AddFont(tempTextMesh);

        tempTextMesh = this.GetComponent<TextMesh>("Word");
        tempTextMesh.text = TUITextManager.Self.GetUIText(200192).ToHtmlColor("#990000");
        TDynamicTextManager.Self.AddFont(tempTextMesh);

        UIButtonMessage aFriend;

        tempTextMesh = this.GetComponent<TextMesh>("CancelBtn/Word");
        tempTextMesh.text = TUITextManager.Self.GetUIText(10);
        TDynamicTextManager.Self.AddFont(tempTextMesh);

        tempTextMesh = this.GetComponent<TextMesh>("OkBtn/Word");
        tempTextMesh.text = TUITextManager.Self.GetUIText(200014);
        TDynamicTextManager.Self.AddFont(tempTextMesh);

        // The friend label and its number get fonts registered but start hidden, and nothing here
        // shows them again.
        tempTextMesh = this.GetComponent<TextMesh>("Frame/Word_Friend");
        TDynamicTextManager.Self.AddFont(tempTextMesh);
        tempTextMesh.gameObject.SetActive(false);
        tempTextMesh = this.GetComponent<TextMesh>("Frame/Word_Firend_Num");
        TDynamicTextManager.Self.AddFont(tempTextMesh);
        tempTextMesh.gameObject.SetActive(false);

        aFriend = this.AddComponent<UIButtonMessage>("OkBtn");
        aFriend.trigger = UIButtonMessage.Trigger.OnClick;
        aFriend.target = gameObject;
        aFriend.functionName = "OkBtnEvent";
        // Both buttons get fixed local positions, and their UIButtonOffset is turned off.
        aFriend.LocalPostion(new Vector3(113.3688f, -154.8079f, 0));
        aFriend.GetComponent<UIButtonOffset>().enabled = false;

        UIButtonMessage aco;
        aco = this.AddComponent<UIButtonMessage>("CancelBtn");
        aco.trigger = UIButtonMessage.Trigger.OnClick;
        aco.target = gameObject;
        aco.functionName = "CancelBtnEvent";
        aco.LocalPostion(new Vector3(-107.9996f, -154.8079f, 0));
        aco.GetComponent<UIButtonOffset>().enabled = false;

        mRivalPic = new GameObject("Rival");
        this.FindChild("Frame").gameObject.transform.AddChild(mRivalPic);
        mRivalPic.LocalScale(Vector3.one);
        mRivalPic.LocalPostion(new Vector3(-202.0f, -8, 0.0f));

        // Starts zeroed, and its ID of 0 makes ToFriendSearchEnd skip the picture until real data
        // is assigned.
        MData = new TFMonsterData(0, 0, 0, 0, 0, 0, 0, 0, 0);
    }
    /*
     * UI釋放
     */
    public void Free()
    {
        Object.Destroy(gameObject);
    }
    /*
     * 換場轉動畫
     */
    public IEnumerator ToFriendSearchEnd()
    {
        // The picture is also skipped when no TSoldierPicManager exists; the popup is shown in
        // either case.
        if (MData.ID != 0 && TSoldierPicManager.Self != null)
        {
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mRivalPic, MData.ID, false, true, MData.LV));
        }

        Show();

        // The frame shown and placed here is hidden again by both OkBtnEvent and CancelBtnEvent.
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);
        TMainUIManger.Self.mUI.mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, -144.5728f));

    }

    public void OkBtnEvent()
    {
        // Sends the request for mManID before hiding the popup.
        GMsgFriend.Send_AddFriend_Msg(mManID, 0);

        UnShow();

        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
    }

    public void CancelBtnEvent()
    {
        UnShow();

        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
    }
}

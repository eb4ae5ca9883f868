/*
 * Friend search screen with one text input. Init caches the labels, caps the input at 20
 * characters with MyValidate as its per-character filter, and binds the search button to
 * SendSearchBtnEvent. On every frame, Update strips illegal characters from the input and draws it
 * into a separate TextMesh, adding a blinking cursor while the input is selected. ToFriendSearch
 * registers a back action and a right button bound to chginputkind, which switches all captions
 * and clears the input. SendSearchBtnEvent checks the entry and sends the search message.
 */
using UnityEngine;

// 搜尋玩家暱稱介面
/// <summary>
/// Search screen; mInputkind 1 searches by numeric ID and 2 by nickname, and chginputkind
/// switches between them.
/// </summary>
public class MFriendSearchUI : MBaseUI
{
    private string mInputKindName;
    private TextMesh mYourIDWord;
    private UIButtonMessage SearchBtn;
    private byte mInputkind = 1;
    public UIInput mInput;
    public TextMesh mInputText;
    /// <summary>
    /// Cursor phase accumulator; Update keeps it roughly between -0.5 and 0.5.
    /// </summary>
    private float mCursorBlinkTime;
    private TextMesh mTitleWord;
    private TextMesh mWord_1;
    private TextMesh mSearchWord;
    private GameObject MoreSearchBtn;

    public void Init()
    {
        mYourIDWord = this.GetComponent<TextMesh>("Frame/Word_YourID");
        mYourIDWord.text = GManData.mPlayer.ManID.ToString().ToHtmlColor("#990000");
        TDynamicTextManager.Self.AddFont(mYourIDWord);

        mInput = this.GetComponent<UIInput>("Frame/Input");
        mInput.maxChars = 20;
        mInput.validator = MyValidate;
        mInputText = mInput.GetComponent<TextMesh>("Word");
        mInputText.text = string.Empty;
        TDynamicTextManager.Self.AddFont(mInputText);

        SearchBtn = this.AddComponent<UIButtonMessage>("Frame/SearchBtn");
        SearchBtn.target = gameObject;
        SearchBtn.functionName = "SendSearchBtnEvent";
        TextMesh tempBtnWord = this.GetComponent<TextMesh>("Frame/SearchBtn/Word");
        tempBtnWord.text = TUITextManager.Self.GetUIText(10184);
        TDynamicTextManager.Self.AddFont(tempBtnWord);

        mTitleWord = this.GetComponent<TextMesh>("Frame/Title_Word");
        mTitleWord.text = TUITextManager.Self.GetUIText(200037).ToHtmlColor("#000000");
        TDynamicTextManager.Self.AddFont(mTitleWord);

        mWord_1 = this.GetComponent<TextMesh>("Frame/Word_1");
        mWord_1.text = TUITextManager.Self.GetUIText(200038);
        TDynamicTextManager.Self.AddFont(mWord_1);

        mSearchWord = this.GetComponent<TextMesh>("Frame/Word_2");
        mSearchWord.text = TUITextManager.Self.GetUIText(200039);
        TDynamicTextManager.Self.AddFont(mSearchWord);

        // Looked up through gameObject rather than by the "Frame/SearchBtn" path used above, and
        // hidden at once.
        MoreSearchBtn = gameObject.FindChild("SearchBtn").gameObject;
        MoreSearchBtn.SetActive(false);

        GameObject aInputLabelObj = new GameObject("InputLabel");
        aInputLabelObj.transform.parent = mInput.transform;
        UILabel aInputLabel = aInputLabelObj.AddComponent<UILabel>();
        aInputLabel.LocalScale(new Vector3(50, 50, 1));
        aInputLabel.LocalPostion(new Vector3(10000.0f, 10000.0f, 0.0f));

        // Caption for the right button in ID mode; chginputkind replaces it with text 10270 in
        // name mode.
        mInputKindName = TUITextManager.Self.GetUIText(10269);

        mCursorBlinkTime = 0;

    }

    private void Update()
    {
        if (mInput == null)
        {
            return;
        }

        if (mInputText == null)
        {
            return;
        }

        // The filtered text is written back to the input, so SendSearchBtnEvent reads the cleaned
        // value.
        string temp = string.Empty + mInput.text.FilterIllegal();

        mInput.text = temp;

        mCursorBlinkTime += Time.deltaTime;

        // Example: the timer reaches 0.52, drops to -0.48, and keeps the cursor hidden until it
        // climbs back to 0, so the cursor is visible for about half of each second.
        if (mCursorBlinkTime > 0.5f)
        {
            mCursorBlinkTime--;
        }

        // The leading space and the trailing bar exist only in the displayed copy, never in
        // mInput.text.
        if (mInput.selected && mCursorBlinkTime >= 0)
        {
            temp = " " + temp + "|";
        }

        mInputText.text = temp.ToHtmlColor("#000000");

    }
    /*
     * UI釋放
     */
    public void Free()
    {
        Destroy(gameObject);
    }
    /*
     * 換場by動畫
     */
    public void ToFriendSearch()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        // The right button calls chginputkind and carries the current mode caption.
        TMainUIManger.Self.BackBtn("FriendSearchToFriendMenu", gameObject, TUITextManager.Self.GetUIText(10179), "chginputkind", gameObject, mInputKindName, 0);
    }

    /*
     * 換場by動畫
     */
    public void FriendSearchToFriendMenu()
    {
        TFriendMenuManager.Self.mUI.gameObject.SetActive(true);

        UnShow();

        TMainUIManger.Self.mUI.RetrunBack(TFriendMenuManager.Self.mUI.gameObject, "ToFriendMenu");
    }

    /*
     * 按下玩家確定鍵的時候
     * 會讀取使用者輸入的暱稱跟ID
     * 用ID搜尋暱稱
     * 或是用暱稱搜尋Id
     */
    public void SendSearchBtnEvent()
    {
        // Empty input does nothing.
        if (mInput.text != string.Empty)
        {
            string aOwnName = GManData.mPlayer.Name;
            string aInput = mInput.text;
            string aName = string.Empty;
            int aID = 0;

            if (mInputkind == 1)
            {
                // Non-numeric input, or digits too large for int (up to 20 characters are
                // allowed), fail TryParse and return silently without a message.
                if (!int.TryParse(aInput, out aID))
                {
                    return;
                }
            }
            else
            {
                aName = aInput;
            }

            // Stops a search for the player's own name or own ID and shows message 200075 instead.
            if (aName == aOwnName || aID == GManData.mPlayer.ManID)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200075), string.Empty, null);
                return;
            }
            /*
             * 送封包給server
             * by暱稱 or iD
             */
            GMsgFriend.Send_SearchManData_Msg(mInputkind, aID, aName);
        }
    }
    /*
     * 切換輸入暱稱或ID
     */
    public void chginputkind()
    {
        // Every caption switches together, and the "your ID" label shows the player's name in name
        // mode.
        if (mInputkind == 1)
        {
            mInputkind = 2;
            mInputKindName = TUITextManager.Self.GetUIText(10270);

            mYourIDWord.text = GManData.mPlayer.Name.ToHtmlColor("#990000");
            mTitleWord.text = TUITextManager.Self.GetUIText(200368).ToHtmlColor("#000000");
            mWord_1.text = TUITextManager.Self.GetUIText(200367);
            mSearchWord.text = TUITextManager.Self.GetUIText(200369);
        }
        else
        {
            mInputkind = 1;
            mInputKindName = TUITextManager.Self.GetUIText(10269);

            mYourIDWord.text = GManData.mPlayer.ManID.ToString().ToHtmlColor("#990000");
            mTitleWord.text = TUITextManager.Self.GetUIText(200037).ToHtmlColor("#000000");
            mWord_1.text = TUITextManager.Self.GetUIText(200038);
            mSearchWord.text = TUITextManager.Self.GetUIText(200039);
        }

        // Clearing the input stops text typed under one mode's filter from carrying over into the
        // other mode.
        mInput.text = string.Empty;

        // The right button is registered again so its caption follows the new mInputKindName.
        TMainUIManger.Self.mUI.SetRightBtn(gameObject, "chginputkind", mInputKindName, 0);
    }

    /// <summary>
    /// Returning '\0' rejects the character. ID mode accepts only '0' to '9', name mode accepts
    /// everything, and any other mode value rejects all characters.
    /// </summary>
    public char MyValidate(string text, char ch)
    {
        if (mInputkind == 2)
        {
            return ch;
        }
        else if (mInputkind == 1)
        {
            if (ch >= '0' && ch <= '9')
            {
                return ch;
            }
        }

        return '\0';
    }
}

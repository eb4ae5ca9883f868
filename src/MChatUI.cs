/*
 * Runs a Unity chat window with world, system, private and group channels. Static lists collect
 * incoming messages through the static Add methods even while no window exists. The world, system
 * and private Set...Msg methods copy only the entries past their mPre counter into fixed pools of
 * bubble objects that Init builds once, using start and end indices that wrap around each pool,
 * and the matching Set...MsgPos method stacks the bubbles with the newest at the bottom. Switching
 * channels hides the other pools before drawing the chosen one. Private chat keeps up to three
 * partner-name buttons, and the private messages and a capped lock list are saved to and loaded
 * from XML files named per player. Init must run before any other instance method, since every
 * pool, button and label is created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MChatUI : MonoBehaviour
{
    // 聊天資料List
    public static List<TChatData> mWorldDataList;
    /// <summary>
    /// The message lists are static and created on first use by Init or an Add method, so they
    /// outlive any one window; each Add method drops the list's first entry before adding once the
    /// list holds as many entries as its cap field below.
    /// </summary>
    public static List<TChatData> mSystemDataList;
    public static List<TChatData> mPrivateDataList;
    public static List<TChatData> mGroupDataList;
    /// <summary>
    /// Partner names the player has locked; AddLockFriend limits it to mMaxLockCount entries, and
    /// SaveDataToXml and LoadDataFromXml store it per player next to the private messages.
    /// </summary>
    public static List<TLockData> mLockFriendList;
    /// <summary>
    /// Sizes the three parallel name-button arrays that Init allocates; OpenPrivateChatUI,
    /// SetNameBtnText and ShowNameBtn loop up to this count.
    /// </summary>
    private const byte mMaxNameBtnCount = 3;                    // 秘密NAME的數量
    private const byte cChannelCount = 4;
    /// <summary>
    /// Each cap both limits a static list in its Add method and sizes that channel's bubble pool in
    /// Init, so list and pool sizes match only while the value is not changed after Init;
    /// mGroupMaxCount plays the same part for AddGroupData and the group rows.
    /// </summary>
    public static int mMaxWorldChatCount = 100;                 // 儲存聊天對話的數量
    public static int mMaxSysChatCount = 50;
    public static int mMaxPriChatCount = 50;
    public static int mGroupMaxCount = 30;
    private string mWorldChannelText;                           // 世界頻道
    private string mPrivateChannelText;                         // 私人頻道
    private string mSystemChannelText;                          // 系統頻道
    private string mGroupChannelText;                           // 小隊頻道
    private GameObject mSecretTalkObj;                          // 密頻選單
    private TextMesh mTitleName;                                // 密頻名稱
    /// <summary>
    /// Both file names get the player's ManID as a prefix in SaveDataToXml and LoadDataFromXml, so
    /// a ManID of 123 gives 123ChatPrivateData.xml.
    /// </summary>
    private static string mXmlPath = @"ChatPrivateData.xml";
    private static string mLockXmlPath = @"LockData.xml";
    private UIButtonMessage mBackBtnEvent;                      // 離開按鈕
    private UIButtonMessage mSendBtnEvent;                      // 送出按鈕
    private UIButtonMessage mFriendTalkObjBtnEvent;             // 點我聊天BTN
    private UIButtonMessage mWorldBtnEvent;                     // 世界頻道按鈕
    private UIButtonMessage mPrivateBtnEvent;                   // 私人頻道按鈕
    private UIButtonMessage mSystemBtnEvent;                    // 系統頻道按鈕
    private UIButtonMessage mGroupBtnEvent;                     // 小隊頻道按鈕
    /// <summary>
    /// Partner-name buttons of the private channel; index 0 is the scene's FriendBtn and the others
    /// are built from it in BuildNameBtn.
    /// </summary>
    private UIButtonMessage[] mNameBtnEventAy;                  // 密頻NAME按鈕
    private TextMesh[] mNameBtnTextAy;                          // 密頻NAME文字
    /// <summary>
    /// Per name button, mFuntionName holds the full partner name, mID the partner's ManID and
    /// mIsBool a flag that SetNameBtnText and OpenPrivateChatUI test when choosing which button to
    /// overwrite; the button text only holds a shortened name.
    /// </summary>
    private MItem[] mNameBtnMItemAy;
    public static int mMaxLockCount = 15;                       // 最大鎖定數量
    private UILabel mChannelName;                               // Channel名稱
    public UIInput mInput;                                      // 輸入框            
    public TextMesh mInputText;                                 // 輸入框文字
    private UIPanel mPanel;                                     // 聊天主框
    private UIDraggablePanel mWorldDragPanel;                   // 世界頻道拉動框
    // 目前頻道
    public eChatChannel mNowChannel;
    // 秘密
    UIButtonMessage[] mFriendNameBtnEventAy;

    // 世界頻道
    private ChatObjData[] mWorldMsgAy;
    // 系統頻道
    private ChatObjData[] mSystemMsgAy;
    private UIDraggablePanel mSystemDragPanel;
    // 私人頻道
    private ChatObjData[] mPrivateMsgAy;
    private UIDraggablePanel mPrivateDragPanel;
    // 聯盟頻道
    public ChatObjData[] mGroupMsgAy;
    private UIDraggablePanel mGroupDragPanel;
    /// <summary>
    /// Distinct partner names collected by SetPrivateNameCount from unread private entries; it
    /// starts empty and grows one slot at a time through ReSizePrivateNameAy.
    /// </summary>
    private string[] mPrivateNameAy;
    /// <summary>
    /// Holds the last private message built by SendBtnEvent, handed out through GetTmpChatData.
    /// </summary>
    private TChatData mTmpChatData;
    // 已經加到第幾個
    public static int mPreWorldMsgCount;
    /// <summary>
    /// The system and private counterparts of mPreWorldMsgCount, lowered the same way by
    /// AddSystemMsgData and AddPrivateMsgData and used as the starting index by SetSystemMsg and
    /// SetPrivateMsg.
    /// </summary>
    public static int mPreSystemMsgCount;
    public static int mPrePrivateMsgCount;
    /// <summary>
    /// Number of group rows filled so far; AddGroupPlayer fills from this index on, and
    /// DeleteGroupPlayer lowers it after moving the last filled row into the freed one.
    /// </summary>
    public int mGroupPlayerCount;
    private GameObject[] mGroupHeadPicObj;
    /// <summary>
    /// Set by HaveNewMsg to whether any private entry is still unread (bLook false).
    /// </summary>
    public static bool bNewPrivateMsg;
    public static int mNowSystemMsgCount;
    /// <summary>
    /// Count of bubbles for the current partner, worked out in SetPrivateMsgPos and used by Update
    /// for the private scroll range check.
    /// </summary>
    private int mNowPrivateMsgCount;
    /// <summary>
    /// One marker object shared by the world, system and private frames; each Pos method moves it
    /// under its own frame and puts it at the height of the top bubble.
    /// </summary>
    private GameObject mDragLimit;
    /// <summary>
    /// Sprite of each world bubble's plus button, by slot; the header buttons change its sprite,
    /// and HandleFriendEvent reads that sprite to choose between a friend request and a lock.
    /// </summary>
    private UISlicedSprite[] mPlusIcon;
    /// <summary>
    /// ManID of the current private partner, set by the bubble and row click handlers, NameBtnEvent
    /// and LookNewMsg; PlusFriendBtnEvent sends the friend request to it.
    /// </summary>
    private uint mManID;
    /// <summary>
    /// The main UI's open screen, title and back-button target and method, saved by
    /// OpenSodierInfoListEvent and put back, then cleared, by ToOriginalUIandChatUI.
    /// </summary>
    private MBaseUI mOriginalUI;
    private string mOriTitle;
    private GameObject mOriginalBackTarget;
    private string mOriginalBackFunction;
    private GameObject mMainUiBtn;
    private GameObject mMainUiSystem;
    private uint mMyManID;
    private float mCursorBlinkTime;
    /// <summary>
    /// Start and end slot of each bubble ring; end begins at -1 so the first advance lands on slot
    /// 0, and start only moves forward when end catches up with a slot that is already in use.
    /// </summary>
    private int mWorldMsgStart = 0;
    private int mWorldMsgEnd = -1;
    private int mSystemMsgStart = 0;
    private int mSystemMsgEnd = -1;
    private int mPrivateMsgAyStart = 0;
    private int mPrivateMsgAyEnd = -1;
    public TFMonsterData mTFMonsterData;
    private TFileMonsterDataC mData;
    public static TChatData mLastPrivateData;
    /// <summary>
    /// Partner name of the private view; SetPrivateMsgPos places only bubbles whose PlayerName
    /// equals it, and while it is empty SendBtnEvent sends no private text.
    /// </summary>
    private string mPrivateTargetName = string.Empty;
    /// <summary>
    /// Full name of the last partner opened, so PrivateBtnEvent and LookNewMsg can reopen that
    /// conversation.
    /// </summary>
    private string mLastBtnName = string.Empty;
    private static string mMyName;
    /// <summary>
    /// Width limit, as measured by GetStringLength, for typed and sent text; mWordNum below is the
    /// width of the tail shown in the input line, while mInput itself keeps up to mLimitWordNum.
    /// </summary>
    private int mLimitWordNum = 87;
    private int mWordNum = 32;
    /// <summary>
    /// True while DeleteGroupPlayer moves rows, so AddGroupPlayer waits and retries rather than
    /// filling rows at the same time.
    /// </summary>
    private bool bWaitDeleteGroupPlayer;
    private int GMHeadPicID = 10023;
    /// <summary>
    /// Builds the whole window once: it copies the world Frame into group, system and private
    /// frames, turns the scene's FriendTalk bubble into the world template and slot 0, builds every
    /// pool from that template, wires the buttons and input line, and opens on the world channel.
    /// </summary>
    public void Init()
    {
        // 取得聊天字串
        if (mWorldDataList == null)
            mWorldDataList = new List<TChatData>();
        if (mSystemDataList == null)
            mSystemDataList = new List<TChatData>();
        if (mPrivateDataList == null)
            mPrivateDataList = new List<TChatData>();
        if (mGroupDataList == null)
            mGroupDataList = new List<TChatData>();
        if (mLockFriendList == null)
            mLockFriendList = new List<TLockData>();
        // The three name-button arrays are filled by BuildNameBtn; mPrivateNameAy starts empty so
        // SetPrivateNameCount can grow it.
        mNameBtnEventAy = new UIButtonMessage[mMaxNameBtnCount];
        mNameBtnTextAy = new TextMesh[mMaxNameBtnCount];
        mNameBtnMItemAy = new MItem[mMaxNameBtnCount];
        mFriendNameBtnEventAy = new UIButtonMessage[mMaxNameBtnCount];
        mPrivateNameAy = new string[0];
        mTmpChatData = new TChatData();
        mNowChannel = eChatChannel.World;
        bWaitDeleteGroupPlayer = false;
        // Static copy of the player's name; SetSystemMsg and LoadDataFromXml compare speakers with
        // it, and SendBtnEvent sends it as the world-channel target.
        mMyName = GManData.mPlayer.Name;
        // 聊天視窗背景建立
        BoxCollider tBackGroup = gameObject.AddComponent<BoxCollider>("Bg");
        tBackGroup.center = new Vector3(0.0f, 0.0f, 0.0f);
        tBackGroup.size = new Vector3(707.7001f, 1082.867f, 1.0f);
        // 聊天物件建立區
        mPanel = gameObject.GetComponent<UIPanel>("Frame");
        // The world, group, system and private frames all sit at this same local position, so
        // switching channels comes down to which bubbles are active.
        mPanel.LocalPostion(new Vector3(-1.985701f, 257f, -42.33794f));
        mPanel.clipRange = new Vector4(0.0f, -295.0334f , 650f, 690.0f);
        // 世界頻道視窗
        // 抓聊天視窗
        mWorldDragPanel = gameObject.GetComponent<UIDraggablePanel>("Frame");

        // 聯盟頻道視窗
        // 複製一份世界頻達拉動框
        mGroupDragPanel = GBuild.BuildGameObject(mWorldDragPanel.gameObject).GetComponent<UIDraggablePanel>();
        mGroupDragPanel.transform.parent = gameObject.transform;
        mGroupDragPanel.LocalScale(Vector3.one);
        mGroupDragPanel.LocalPostion(new Vector3(-1.985701f, 257f, -42.33794f));
        mGroupDragPanel.name = "GroupFrame";
        // 刪掉複製過來的聊天泡泡
        Destroy(mGroupDragPanel.FindChild("FriendTalk").gameObject);
        Destroy(mGroupDragPanel.FindChild("MyTalk").gameObject);
        Destroy(mGroupDragPanel.FindChild("SystemTalk").gameObject);

        // 系統頻道視窗
        mSystemDragPanel = GBuild.BuildGameObject(this.FindChild("Frame").gameObject).GetComponent<UIDraggablePanel>();
        mSystemDragPanel.transform.parent = transform;
        mSystemDragPanel.LocalPostion(new Vector3(-1.985701f, 257f, -42.33794f));
        mSystemDragPanel.LocalScale(Vector3.one);
        mSystemDragPanel.name = "SystemFrame";
        // 刪掉複製過來的聊天泡泡
        Destroy(mSystemDragPanel.FindChild("FriendTalk").gameObject);
        Destroy(mSystemDragPanel.FindChild("MyTalk").gameObject);
        Destroy(mSystemDragPanel.FindChild("SystemTalk").gameObject);
        // 私人頻道視窗
        // 複製一份世界頻達拉動框
        mPrivateDragPanel = GBuild.BuildGameObject(this.FindChild("Frame").gameObject).GetComponent<UIDraggablePanel>();
        mPrivateDragPanel.transform.parent = transform;
        mPrivateDragPanel.LocalPostion(new Vector3(-1.985701f, 257f, -42.33794f));
        mPrivateDragPanel.LocalScale(Vector3.one);
        mPrivateDragPanel.name = "PrivateFrame";
        // 刪掉複製過來的聊天泡泡
        Destroy(mPrivateDragPanel.FindChild("FriendTalk").gameObject);
        Destroy(mPrivateDragPanel.FindChild("MyTalk").gameObject);
        Destroy(mPrivateDragPanel.FindChild("SystemTalk").gameObject);

        mWorldMsgAy = new ChatObjData[mMaxWorldChatCount];
        // 先把原始世界聊天泡泡抓出來
        mWorldMsgAy[0].ChatObj = this.FindChild("Frame/FriendTalk").gameObject;
        mWorldMsgAy[0].ChatObj.SetActive(false);
        mWorldMsgAy[0].ChatObj.name = 0.ToString();
        // 設定泡泡的大小
        BoxCollider tWorldBackGroup = mWorldMsgAy[0].ChatObj.GetComponent<BoxCollider>();
        tWorldBackGroup.center = new Vector3(0.0f, -50.0f, 0.0f);
        tWorldBackGroup.size = new Vector3(632f, 140f, 1.0f );

        // 點名字按鈕
        mWorldMsgAy[0].PrivateChatEvent = mWorldMsgAy[0].ChatObj.AddComponent<UIEventListener>();
        // 點圖示事件
        mWorldMsgAy[0].HandleFriendEvent = mWorldMsgAy[0].ChatObj.AddComponent<UIEventListener>("PlusBtn");
        mWorldMsgAy[0].HandleFriendEvent.gameObject.SetActive(false);

        // 說話的人的名稱
        mWorldMsgAy[0].Speaker = mWorldMsgAy[0].ChatObj.GetComponent<TextMesh>("Word_Name");
        TDynamicTextManager.Self.AddFont(mWorldMsgAy[0].Speaker);
        // 說話文字
        mWorldMsgAy[0].ChatStr = mWorldMsgAy[0].ChatObj.GetComponent<TextMesh>("Word_Talk");
        TDynamicTextManager.Self.AddFont(mWorldMsgAy[0].ChatStr);
        mWorldMsgAy[0].ChatStr.text = string.Empty;
        // 說話的泡泡
        mWorldMsgAy[0].Background = mWorldMsgAy[0].ChatObj.GetComponent<UISlicedSprite>("TalkFrame");

        // 說話區塊
        BoxCollider tBack = mWorldMsgAy[0].ChatObj.AddComponent<BoxCollider>("Word_Talk");
        tBack.center = new Vector3(25f, -20f, 0f);
        tBack.size = new Vector3(100f, 70f, 0f);
        tBack.enabled = false;
        mWorldMsgAy[0].PrivateChatEventSys = mWorldMsgAy[0].ChatObj.AddComponent<UIEventListener>("Word_Talk");

        // 複製泡泡出來 共mMaxWorldChatCount個
        for (int i = 1; i < mMaxWorldChatCount; i++)
        {
            // Starts at 1 because slot 0 is the template; with the default count this builds 99
            // bubbles under mPanel.
            mWorldMsgAy[i].ChatObj = GBuild.BuildGameObject(mWorldMsgAy[0].ChatObj);
            // 把泡泡加到聊天視窗下
            mPanel.AddChild(mWorldMsgAy[i].ChatObj);
            mWorldMsgAy[i].ChatObj.LocalScale(Vector3.one);
            mWorldMsgAy[i].ChatObj.name = i.ToString();
            // 右鍵按下後的事件
            mWorldMsgAy[i].PrivateChatEvent = mWorldMsgAy[i].ChatObj.GetComponent<UIEventListener>();
            // 加好友事件
            mWorldMsgAy[i].HandleFriendEvent = mWorldMsgAy[i].ChatObj.GetComponent<UIEventListener>("PlusBtn");
            // 對話者姓名
            mWorldMsgAy[i].Speaker = mWorldMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Name");
            TDynamicTextManager.Self.AddFont(mWorldMsgAy[i].Speaker);
            // 對話文字
            mWorldMsgAy[i].ChatStr = mWorldMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Talk");
            TDynamicTextManager.Self.AddFont(mWorldMsgAy[i].ChatStr);
            // 對話背景
            mWorldMsgAy[i].Background = mWorldMsgAy[i].ChatObj.GetComponent<UISlicedSprite>("TalkFrame");
            mWorldMsgAy[i].bNull = true;
        }

        mPlusIcon = new UISlicedSprite[mMaxWorldChatCount];
        // 加號圖示設定
        for (int i = 0; i < mMaxWorldChatCount; i++)
        {
            // Covers every slot including 0, since the template's plus icon was not set up before
            // cloning.
            mPlusIcon[i] = mWorldMsgAy[i].ChatObj.GetComponent<UISlicedSprite>("PlusBtn/Pic");
            mPlusIcon[i].LocalPostion(new Vector3(15.5184f, -15.03467f, -15f));
            mPlusIcon[i].depth = 17;
            mWorldMsgAy[i].bNull = true;
        }


        mSystemMsgAy = new ChatObjData[mMaxSysChatCount];
        for (int i = 0; i < mMaxSysChatCount; i++)
        {
            // System, private and group bubbles are all built from the world template, then
            // resized and attached to their own drag panel.
            mSystemMsgAy[i].ChatObj = GBuild.BuildGameObject(mWorldMsgAy[0].ChatObj);
            mSystemDragPanel.AddChild(mSystemMsgAy[i].ChatObj);
            mSystemMsgAy[i].ChatObj.SetActive(false);
            mSystemMsgAy[i].ChatObj.name = i.ToString();
            mSystemMsgAy[i].ChatObj.LocalScale(Vector3.one);
            // 設定泡泡的大小
            BoxCollider tSystemBackGroup = mSystemMsgAy[i].ChatObj.GetComponent<BoxCollider>();
            tSystemBackGroup.center = new Vector3(0.0f, -50.0f, 0.0f);
            tSystemBackGroup.size = new Vector3(632f, 140f, 1.0f);
            // 說話的人的名稱
            mSystemMsgAy[i].Speaker = mSystemMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Name");
            TDynamicTextManager.Self.AddFont(mSystemMsgAy[i].Speaker);
            mSystemMsgAy[i].Speaker.text = string.Empty;
            // 說話文字
            mSystemMsgAy[i].ChatStr = mSystemMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Talk");
            TDynamicTextManager.Self.AddFont(mSystemMsgAy[i].ChatStr);
            mSystemMsgAy[i].ChatStr.text = string.Empty;
            // 說話的泡泡
            mSystemMsgAy[i].Background = mSystemMsgAy[i].ChatObj.GetComponent<UISlicedSprite>("TalkFrame");
            mSystemMsgAy[i].bNull = true;

            mSystemMsgAy[i].ChatObj.GetComponent<BoxCollider>("Word_Talk").enabled = false;
            mSystemMsgAy[i].PrivateChatEventSys = mSystemMsgAy[i].ChatObj.GetComponent<UIEventListener>("Word_Talk");
            mSystemMsgAy[i].PrivateChatEventSys.onClick = PrivateChatEventSys;
            mSystemMsgAy[i].PrivateChatEvent = mSystemMsgAy[i].ChatObj.GetComponent<UIEventListener>();
            // Ties the bubble's drag contents to the system panel, so dragging it scrolls the
            // system frame.
            mSystemMsgAy[i].ChatObj.GetComponent<UIDragPanelContents>().draggablePanel = mSystemDragPanel;
        }

        mPrivateMsgAy = new ChatObjData[mMaxPriChatCount];
        // 私人頻道
        for (int i = 0; i < mMaxPriChatCount; i++)
        {
            mPrivateMsgAy[i].ChatObj = GBuild.BuildGameObject(mWorldMsgAy[0].ChatObj);
            mPrivateDragPanel.AddChild(mPrivateMsgAy[i].ChatObj);
            mPrivateMsgAy[i].ChatObj.SetActive(false);
            mPrivateMsgAy[i].ChatObj.name = i.ToString();
            mPrivateMsgAy[i].ChatObj.LocalScale(Vector3.one);
            // 設定泡泡的大小
            BoxCollider tPrivateBackGroup = mPrivateMsgAy[i].ChatObj.GetComponent<BoxCollider>();
            tPrivateBackGroup.center = new Vector3(0.0f, -50.0f, 0.0f);
            tPrivateBackGroup.size = new Vector3(632f, 140f, 1.0f);
            // 說話的人的名稱
            mPrivateMsgAy[i].Speaker = mPrivateMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Name");
            TDynamicTextManager.Self.AddFont(mPrivateMsgAy[i].Speaker);
            mPrivateMsgAy[i].Speaker.text = string.Empty;
            // 說話文字
            mPrivateMsgAy[i].ChatStr = mPrivateMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Talk");
            TDynamicTextManager.Self.AddFont(mPrivateMsgAy[i].ChatStr);
            mPrivateMsgAy[i].ChatStr.text = string.Empty;
            // 說話的泡泡
            mPrivateMsgAy[i].Background = mPrivateMsgAy[i].ChatObj.GetComponent<UISlicedSprite>("TalkFrame");
            mPrivateMsgAy[i].bNull = true;
            mPrivateMsgAy[i].ChatObj.GetComponent<BoxCollider>("Word_Talk").enabled = false;
            mPrivateMsgAy[i].PrivateChatEventSys = mPrivateMsgAy[i].ChatObj.GetComponent<UIEventListener>("Word_Talk");
            mPrivateMsgAy[i].PrivateChatEventSys.onClick = PrivateChatEventSys;
            mPrivateMsgAy[i].ChatObj.GetComponent<UIDragPanelContents>().draggablePanel = mPrivateDragPanel;
        }

        // 聯盟頻道
        mGroupMsgAy = new ChatObjData[mGroupMaxCount];
        mGroupHeadPicObj = new GameObject[mGroupMaxCount];
        for (int i = 0; i < mGroupMaxCount; i++)
        {
            mGroupMsgAy[i].ChatObj = GBuild.BuildGameObject(mWorldMsgAy[0].ChatObj);
            mGroupDragPanel.AddChild(mGroupMsgAy[i].ChatObj);
            mGroupMsgAy[i].ChatObj.SetActive(false);
            mGroupMsgAy[i].ChatObj.name = i.ToString();
            mGroupMsgAy[i].ChatObj.LocalScale(Vector3.one);
            // 設定泡泡的大小
            BoxCollider tGroupBackGroup = mGroupMsgAy[i].ChatObj.GetComponent<BoxCollider>();
            tGroupBackGroup.center = new Vector3(-110f, -65f, 0.0f);
            tGroupBackGroup.size = new Vector3(632f, 70f, 1.0f);
            // 說話的人的名稱
            mGroupMsgAy[i].Speaker = mGroupMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Name");
            // Group rows keep only the Word_Talk text, which shows the member name; the speaker
            // label, bubble sprite, plus button and the text's own collider are removed, and the
            // row's root listener becomes the click target.
            Destroy(mGroupMsgAy[i].Speaker.gameObject);
            // 說話文字
            mGroupMsgAy[i].ChatStr = mGroupMsgAy[i].ChatObj.GetComponent<TextMesh>("Word_Talk");
            TDynamicTextManager.Self.AddFont(mGroupMsgAy[i].ChatStr);
            mGroupMsgAy[i].ChatStr.text = string.Empty;
            Destroy(mGroupMsgAy[i].ChatStr.GetComponent<BoxCollider>());
            // 說話的泡泡
            mGroupMsgAy[i].Background = mGroupMsgAy[i].ChatObj.GetComponent<UISlicedSprite>("TalkFrame");
            Destroy(mGroupMsgAy[i].Background.gameObject);
            // 按鈕
            Destroy(mGroupMsgAy[i].ChatObj.FindChild("PlusBtn").gameObject);
            mGroupMsgAy[i].bNull = true;
            // Rows are stacked 70 units apart from the top: slot 0 at y 61.88, slot 1 at -8.12,
            // slot 2 at -78.12.
            mGroupMsgAy[i].ChatObj.LocalPostion(new Vector3(109.0145f, 61.87653f-70 * i, 0f));
            mGroupMsgAy[i].PrivateChatEventSys = mGroupMsgAy[i].ChatObj.GetComponent<UIEventListener>();
            // Clicking a row opens a private chat with that member through PrivateChatEventGroup,
            // which reads the slot from the row's name.
            mGroupMsgAy[i].PrivateChatEventSys.onClick = PrivateChatEventGroup;
            mGroupMsgAy[i].ChatObj.GetComponent<UIDragPanelContents>().draggablePanel = mGroupDragPanel;
            mGroupMsgAy[i].ChatStr.gameObject.AddComponent<UILabel>();
            mGroupMsgAy[i].Kind = eChatChannel.Group;

            // Empty holder for the member's head picture, filled through SetMonterPic by
            // AddGroupPlayer and DeleteGroupPlayer.
            mGroupHeadPicObj[i] = new GameObject("HeadPic");
            // 設定父子關係
            mGroupHeadPicObj[i].transform.parent = mGroupMsgAy[i].ChatObj.transform;
            mGroupHeadPicObj[i].LocalScale(new Vector3(0.65f, 0.65f, 0.65f));
            mGroupHeadPicObj[i].LocalPostion(new Vector3(-313f, -70f, 0f));
        }

        // 設定頻道按鈕的文字
        mWorldChannelText = TUITextManager.Self.GetUIText(10185);
        // The channel labels must be read before BuildChannelBtn, which copies them onto the
        // channel buttons.
        mPrivateChannelText = TUITextManager.Self.GetUIText(10186);
        mSystemChannelText = TUITextManager.Self.GetUIText(10187);
        mGroupChannelText = TUITextManager.Self.GetUIText(10188);

        // Removed only after the three frames were copied, since each copy's own bubbles were
        // destroyed by name above.
        Destroy(this.FindChild("Frame/MyTalk").gameObject);
        Destroy(this.FindChild("Frame/SystemTalk").gameObject);


        // Bar holding the partner title and the name buttons; hidden until a private chat opens.
        mSecretTalkObj = this.FindChild("SecretChat").gameObject;
        mSecretTalkObj.SetActive(false);

        UISlicedSprite tBackGround = this.GetComponent<UISlicedSprite>("SecretChat/FriendBtn/Background");
        tBackGround.gameObject.LocalScale(new Vector3(150f, 80f, 1f));
        // 密頻名稱
        mTitleName = this.GetComponent<TextMesh>("SecretChat/Word_Name");
        TDynamicTextManager.Self.AddFont(mTitleName);
        mTitleName.gameObject.LocalPostion(new Vector3(-23.60782f, 268.909f, -133.2195f));
        mTitleName.text = string.Empty;
        // 與字
        TextMesh tTextWord = this.GetComponent<TextMesh>("SecretChat/Word_With");
        TDynamicTextManager.Self.AddFont(tTextWord);
        tTextWord.gameObject.LocalPostion(new Vector3(-158.6792f, 268.909f, -133.2195f));
        tTextWord.text = TUITextManager.Self.GetUIText(200691).ToHtmlColor("#000000");
        // tx頻道
        TextMesh tTalkWord = this.GetComponent<TextMesh>("SecretChat/Word_Chating");
        TDynamicTextManager.Self.AddFont(tTalkWord);
        tTalkWord.gameObject.LocalPostion(new Vector3(119.2549f, 268.909f, -133.2195f));
        tTalkWord.text = TUITextManager.Self.GetUIText(200692).ToHtmlColor("#000000");

        // 設定UI按鈕事件
        mBackBtnEvent = gameObject.AddComponent<UIButtonMessage>("Up/BackBtn");
        mBackBtnEvent.functionName = "BackBtnEvent";
        mBackBtnEvent.target = this.gameObject;
        mBackBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mBackBtnEvent.GetComponent<UILabel>("Word").text = TUITextManager.Self.GetUIText(5);

        mSendBtnEvent = gameObject.AddComponent<UIButtonMessage>("Up/EnterBtn");
        mSendBtnEvent.functionName = "SendBtnEvent";
        mSendBtnEvent.target = this.gameObject;
        mSendBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mSendBtnEvent.GetComponent<TextMesh>("Word").text = TUITextManager.Self.GetUIText(200672);

        // 設定頻道按鈕
        BuildChannelBtn();
        // 設定秘密清單
        BuildNameBtn();
        // 輸入框
        BuildInputWordObj();
        // 設定UP 3個按鈕
        BuildUpThreeBtnEvent();

        // Title label; each channel switch sets its text and copies the color of that channel
        // button's label.
        mChannelName = this.GetComponent<UILabel>("Up/Word_Title");
        mChannelName.text = mWorldChannelText;
        mChannelName.color = new Color(0.373f, 1f, 1f, 1f);
        mNowChannel = eChatChannel.World;
        // 預設開在世界頻道
        mSecretTalkObj.SetActive(false);
        ShowChannelBtn(true);
        ShowPrivateChannelMsg(false);

        // mNowChannel was just set to World, so the world branch runs and the window opens on the
        // world pool.
        if (mNowChannel == eChatChannel.World)
        {
            MGameSys.DoStartCoroutine(SetWorldMsg());
            SetWorldMsgPos();
        }
        else if (mNowChannel == eChatChannel.System)
        {
            SetSystemMsg();
            SetSystemMsgPos();
        }
        // Lobby bottom bar and system bar, hidden while soldier info opened from a system message
        // is shown and shown again by ToOriginalUIandChatUI.
        mMainUiBtn = TMainUIManger.Self.mUI.FindChild("MainUi_Down").gameObject;
        mMainUiSystem = TMainUIManger.Self.mUI.FindChild("MainUi_System").gameObject;
        mMyManID = GManData.mPlayer.ManID;
        mCursorBlinkTime = 0f;
        this.FindChild("Up").localPosition = new Vector3(0f, 0f, -150f);
    }

    /// <summary>
    /// 釋放資料
    /// </summary>
    public void Free()
    {
        // Destroying the object makes Unity call OnDestroy, which writes the private messages and
        // lock list to XML.
        Destroy( this.gameObject );
    }

    void OnDestroy()
    {
        SaveDataToXml();
    }

    /// <summary>
    /// 設定左邊頻道按鈕事件
    /// </summary>
    private void BuildChannelBtn()
    {
        // 世界按鈕
        mWorldBtnEvent = gameObject.AddComponent<UIButtonMessage>("Down/WorldBtn");
        mWorldBtnEvent.functionName = "WorldBtnEvent";
        mWorldBtnEvent.target = this.gameObject;
        mWorldBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mWorldBtnEvent.GetComponent<UIButtonOffset>().enabled = false;

        mWorldBtnEvent.GetComponent<UILabel>("Word").text = mWorldChannelText;

        // 私聊按鈕
        mPrivateBtnEvent = gameObject.AddComponent<UIButtonMessage>("Down/SecretBtn");
        mPrivateBtnEvent.functionName = "PrivateBtnEvent";
        mPrivateBtnEvent.target = this.gameObject;
        mPrivateBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mPrivateBtnEvent.GetComponent<UILabel>("Word").text = mPrivateChannelText;

        // 系統按鈕
        mSystemBtnEvent = gameObject.AddComponent<UIButtonMessage>("Down/SystemBtn");
        mSystemBtnEvent.functionName = "SystemBtnEvent";
        mSystemBtnEvent.target = this.gameObject;
        mSystemBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mSystemBtnEvent.GetComponent<UILabel>("Word").text = mSystemChannelText;

        // 小隊按鈕
        mGroupBtnEvent = gameObject.AddComponent<UIButtonMessage>("Down/GroupBtn");
        mGroupBtnEvent.functionName = "GroupBtnEvent";
        mGroupBtnEvent.target = this.gameObject;
        mGroupBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        mGroupBtnEvent.GetComponent<UILabel>("Word").text = mGroupChannelText;
    }
    
    /// <summary>
    /// 秘密名單設定
    /// </summary>
    private void BuildNameBtn()
    {
        // Sets up the first name button from the scene's FriendBtn, then builds the other two from
        // it.
        BoxCollider tCollider = this.GetComponent<BoxCollider>("SecretChat/FriendBtn");
        tCollider.size = new Vector3(150f, 75f, 1f);
        mNameBtnEventAy[0] = gameObject.AddComponent<UIButtonMessage>("SecretChat/FriendBtn");
        // 設位置
        mNameBtnEventAy[0].gameObject.LocalPostion(new Vector3(-78.70605f, -433.0333f, -124.4426f));
        mNameBtnEventAy[0].functionName = "NameBtnEvent";
        mNameBtnEventAy[0].target = this.gameObject;
        mNameBtnEventAy[0].trigger = UIButtonMessage.Trigger.OnClick;
        mNameBtnEventAy[0].GetComponent<UIButtonOffset>().enabled = false;
        mNameBtnEventAy[0].gameObject.SetActive(false);
        // 設定文字
        mNameBtnTextAy[0] = mNameBtnEventAy[0].gameObject.GetComponent<TextMesh>("Word");
        TDynamicTextManager.Self.AddFont(mNameBtnTextAy[0]);
        mNameBtnTextAy[0].text = string.Empty;
        mNameBtnTextAy[0].gameObject.LocalPostion(new Vector3(3.860481f, 1.198709f, -11.29145f));
        mNameBtnTextAy[0].anchor = TextAnchor.MiddleCenter;
        // 把名稱清空回傳
        mNameBtnMItemAy[0] = mNameBtnEventAy[0].gameObject.AddComponent<MItem>();
        mNameBtnMItemAy[0].mFuntionName = string.Empty;
        mNameBtnMItemAy[0].mIsBool = true;
        for (int i = 1; i < mMaxNameBtnCount; i++)
        {
            // Buttons 1 and 2 are placed at x -78.71 + 145.04 × i, so at 66.34 and 211.38, under
            // the private bar.
            mNameBtnEventAy[i] = GBuild.BuildGameObject(mNameBtnEventAy[0].gameObject).GetComponent<UIButtonMessage>();
            //按鈕生成 
            mSecretTalkObj.AddChild(mNameBtnEventAy[i].gameObject);
            mNameBtnEventAy[i].LocalScale(Vector3.one);
            // 設定文字
            mNameBtnTextAy[i] = mNameBtnEventAy[i].gameObject.GetComponent<TextMesh>("Word");
            TDynamicTextManager.Self.AddFont(mNameBtnTextAy[i]);
            // 加入Item動態欄位
            mNameBtnMItemAy[i] = mNameBtnEventAy[i].gameObject.GetComponent<MItem>();
            // 設位置
            mNameBtnEventAy[i].gameObject.LocalPostion(new Vector3(-78.70605f + 145.04149f * i, -433.0333f, -124.4426f));
        }
    }

    /// <summary>
    /// 生成新增打字的物件
    /// </summary>
    private void BuildInputWordObj()
    {
        // true為隱藏手機輸入框
        TouchScreenKeyboard.hideInput = false;
        // The input line is a new InputWord object under Up that holds the UIInput, its collider
        // and the visible TextMesh; Update copies mInput.text into mInputText every frame.
        GameObject tParentInput = new GameObject("InputWord");
        tParentInput.transform.parent = this.FindChild("Up");
        tParentInput.LocalPostion(new Vector3(-57.9469f, 354.5721f, -46.25679f));
        tParentInput.LocalScale(Vector3.one);
        // 打字欄位
        mInputText = this.GetComponent<TextMesh>("Up/Word_PlayerTitle");
        TDynamicTextManager.Self.AddFont(mInputText);
        mInputText.fontSize = 32;
        mInputText.characterSize = 7f;
        tParentInput.AddChild(mInputText.gameObject);
        mInputText.text = string.Empty;
        mInputText.gameObject.LocalPostion(new Vector3(-243.6837f, 0.0f, 36.88261f));
        mInputText.gameObject.LocalScale(Vector3.one);
        TDynamicTextManager.Self.AddFont(mInputText);
        // 輸入框
        mInput = tParentInput.AddComponent<UIInput>();
        // 輸入框大小 位置
        BoxCollider tCol = tParentInput.AddComponent<BoxCollider>();
        tCol.size = new Vector3(500.0181f, 55.35001f, 1f);
        // 底線
        GameObject tMarkObj = new GameObject("InputLabel");
        // The label gets the back button's font and a one-line, 500-wide setup, and is then moved
        // to 10000, 10000, far outside the panel.
        tMarkObj.transform.parent = this.FindChild("Up/InputWord");
        UILabel tMarkLabel = tMarkObj.AddComponent<UILabel>();
        tMarkObj.LocalPostion(new Vector3(-245.6862f, 0.0f, 36.88261f));
        tMarkObj.LocalScale(new Vector3(50.0f, 50.00f, 1f));
        tMarkLabel.font = this.GetComponent<UILabel>("Up/BackBtn/Word").font;
        tMarkLabel.lineWidth = 500;
        tMarkLabel.maxLineCount = 1;
        tMarkLabel.pivot = UIWidget.Pivot.Left;
        tMarkLabel.LocalPostion(new Vector3(10000f, 10000f, 0f));
    }

    /// <summary>
    /// Up 3個按鈕事件
    /// </summary>
    private void BuildUpThreeBtnEvent()
    {
        // Three header buttons: plus and lock only change the plus icons on world bubbles, and
        // unlock opens the unlock window.
        UIButtonMessage PlusFriendBtnEvent = gameObject.AddComponent<UIButtonMessage>("Up/PlusBtn");
        PlusFriendBtnEvent.functionName = "PlusFriendBtnEvent";
        PlusFriendBtnEvent.target = this.gameObject;
        PlusFriendBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;

        UIButtonMessage LockFriendBtnEvent = gameObject.AddComponent<UIButtonMessage>("Up/LockBtn");
        LockFriendBtnEvent.functionName = "LockFriendBtnEvent";
        LockFriendBtnEvent.target = this.gameObject;
        LockFriendBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;

        UIButtonMessage UnlockFriendBtnEvent = gameObject.AddComponent<UIButtonMessage>("Up/UnlockBtn");
        UnlockFriendBtnEvent.functionName = "UnlockFriendBtnEvent";
        UnlockFriendBtnEvent.target = this.gameObject;
        UnlockFriendBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
    }

    /// <summary>
    /// 全體加好友按鈕
    /// </summary>
    private void PlusFriendBtnEvent()
    {
        // In the world channel this puts the friend icon on every other player's bubble, so a
        // later click on that icon sends the request; in the private channel it sends the request
        // at once to mManID, once a partner is set.
        if (mWorldDataList == null)
            mWorldDataList = new List<TChatData>();
        if (mNowChannel == eChatChannel.World)
        {
            for (int i = 0; i < mWorldDataList.Count; i++)
            {
                // Walks list indices but reads pool slots by the same index, skipping bubbles with
                // the GMHeadPicID picture and the player's own messages, which SetWorldMsg marks
                // as Kind World.
                if (mWorldMsgAy[i].HeadPicID != GMHeadPicID && mWorldMsgAy[i].Kind == eChatChannel.OtherPeople)
                {
                    mPlusIcon[i].spriteName = "ChatIcon_0001";
                }
            }
        }
        else if (mNowChannel == eChatChannel.Private && (mPrivateTargetName != string.Empty) && mManID != 0)
        {
            GMsgFriend.Send_AddFriend_Msg(mManID, 0);
        }
    }

    /// <summary>
    /// 全體鎖定按鈕
    /// </summary>
    private void LockFriendBtnEvent()
    {
        if (mWorldDataList == null)
            mWorldDataList = new List<TChatData>();
        // Same selection as PlusFriendBtnEvent but with the lock icon, so a click on it makes
        // HandleFriendEvent add the speaker to the lock list.
        if (mNowChannel == eChatChannel.World)
        {
            for (int i = 0; i < mWorldDataList.Count; i++)
            {
                if (mWorldMsgAy[i].HeadPicID != GMHeadPicID && mWorldMsgAy[i].Kind == eChatChannel.OtherPeople )
                {
                    mPlusIcon[i].spriteName = "ChatIcon_0002";
                }
            }
        }
    }

    /// <summary>
    /// 全體解鎖按鈕
    /// </summary>
    private void UnlockFriendBtnEvent()
    {
        if (mLockFriendList == null)
            mLockFriendList = new List<TLockData>();
        // Opens the unlock window only when some name is locked, setting page 0 and calling
        // SetLockName first.
        if (mLockFriendList.Count > 0)
        {
            TChatMgr.Self.mChatUnlockUI.mNowPage = 0;
            TChatMgr.Self.mChatUnlockUI.SetLockName();
            TChatMgr.Self.mChatUnlockUI.ToUnlockUI();
        }
    }

    /// <summary>
    /// 秘密+1鈕與 Lock鎖定鈕事件
    /// </summary>
    private void HandleFriendEvent(GameObject iObj)
    {
        // Called from a PlusBtn, so the slot is its parent bubble's name parsed as an int; a ManID
        // of 0 or the GMHeadPicID picture ends the click.
        uint tManID = mWorldMsgAy[int.Parse(iObj.transform.parent.gameObject.name)].ManID;
        string tName = mWorldMsgAy[int.Parse(iObj.transform.parent.gameObject.name)].Speaker.text;
        if (tManID == 0)
            return;

        if (mWorldMsgAy[iObj.transform.parent.gameObject.name.ToInt()].HeadPicID == GMHeadPicID)
            return;

        // 按下+1鈕
        if (iObj.GetComponent<UISlicedSprite>("Pic").spriteName == "ChatIcon_0001")
        {
            // The sprite name picks the action: ChatIcon_0001, set by PlusFriendBtnEvent, sends a
            // friend request, and ChatIcon_0002, set by LockFriendBtnEvent, locks the speaker.
            GMsgFriend.Send_AddFriend_Msg(tManID, 0);
        }
        // 按下鎖鈕
        else if (iObj.GetComponent<UISlicedSprite>("Pic").spriteName == "ChatIcon_0002")
        {
            // Lock checks run in order: already locked, list full, then add; each shows its own UI
            // text, and the success text appears only when AddLockFriend returns true.
            if (ChkLockFriend(tName))
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200277), string.Empty, null);
                return;
            }
            if (LockNameListFull())
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200280), string.Empty, null);
                return;
            }
            if (AddLockFriend(tName))
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200278), string.Empty, null);
            }
        }
    }

    /// <summary>
    /// 檢查是否有此人在鎖定名單裡
    /// </summary>
    public static bool ChkLockFriend(string iName)
    {
        // Static so it can be called without a window; a null list means nobody is locked, and
        // names match by exact string equality.
        bool tIsHaveName = false;
        if (mLockFriendList == null)
            return tIsHaveName;
        for (int i = 0; i < mLockFriendList.Count; i++)
        {
            if (mLockFriendList[i].Name == iName)
            {
                tIsHaveName = true;
                break;
            }
        }

        return tIsHaveName;
    }

    /// <summary>
    /// 將此人加到鎖定名單
    /// </summary>
    private bool AddLockFriend(string iName)
    {
        // Creates the list on first use; otherwise it adds only while fewer than mMaxLockCount
        // names are stored, so with 15 stored it returns false and adds nothing. Duplicates are
        // not checked here; HandleFriendEvent calls ChkLockFriend first.
        bool tIsTrue = false;
        if (mLockFriendList == null)
        {
            mLockFriendList = new List<TLockData>();
            TLockData tLockData = new TLockData(iName);
            mLockFriendList.Add(tLockData);
            tIsTrue = true;
        }
        else if (mLockFriendList.Count < mMaxLockCount)   // 小於最大鎖定人數
        {
            TLockData tLockData = new TLockData(iName);
            mLockFriendList.Add(tLockData);
            tIsTrue = true;
        }
        
        return tIsTrue;
    }

    /// <summary>
    /// 將此人從鎖定名單刪除
    /// </summary>
    public bool DelLockFriend(string iName)
    {
        // Removes only the first entry with the given name and reports whether one was found.
        bool tIsTrue = false;
        for (int i = 0; i < mLockFriendList.Count; i++)
        {
            if (mLockFriendList[i].Name == iName)
            {
                mLockFriendList.RemoveAt(i);
                tIsTrue = true;
                break;
            }
        }
        return tIsTrue;
    }

    /// <summary>
    /// 檢查鎖定名單是否已達最大值
    /// </summary>
    private bool LockNameListFull()
    {
        // Full means exactly mMaxLockCount entries; a null list counts as not full.
        bool tIsTrue = false;
        if (mLockFriendList == null)
            return tIsTrue;
        if (mLockFriendList.Count == mMaxLockCount)     // 等於最大鎖定人數
        {
            tIsTrue = true;
        }

        return tIsTrue;
    }

    /// <summary>
    /// Client設定紀錄
    /// </summary>
    public void SetChatData(TChatData iData)
    {
        // Redraws only when the incoming message belongs to the open channel; messages for other
        // channels wait in their static lists until that channel is opened. In private, an empty
        // first name button means no partner is listed yet, so the speaker's chat is opened
        // instead.
        if (mNowChannel == eChatChannel.World)
        {
            if (iData.Channel == eChatChannel.World)
            {
                MGameSys.DoStartCoroutine(SetWorldMsg());
                SetWorldMsgPos();
            }
        }
        else if (mNowChannel == eChatChannel.Private)
        {
            if (iData.Channel == eChatChannel.Private)
            {
                if (mNameBtnTextAy[0].text == string.Empty)
                {
                    OpenPrivateChatUI(iData.Speaker);
                }
                else
                {
                    SetPrivateMsg();
                    SetPrivateMsgPos();
                }
            }
        }
        else if (mNowChannel == eChatChannel.System)
        {
            if (iData.Channel == eChatChannel.System)
            {
                SetSystemMsg();
                SetSystemMsgPos();
            }
        }
    }

    /// <summary>
    /// 加入世界頻道資料
    /// </summary>
    public static void AddWorldMsgData(TChatData iData)
    {
        // The world list also takes System-channel data, so system notices appear in the world
        // pool as well.
        if (mWorldDataList == null)
            mWorldDataList = new List<TChatData>();
        if (iData.Channel == eChatChannel.World || iData.Channel == eChatChannel.System)
        {
            // At the cap the oldest entry goes first: with the default 100, the 101st message
            // removes entry 0 and mPreWorldMsgCount drops by one.
            if (mWorldDataList.Count >= mMaxWorldChatCount)
            {
                if (mPreWorldMsgCount > 0)
                    mPreWorldMsgCount--;
                mWorldDataList.RemoveAt(0);
            }
            mWorldDataList.Add(iData);
        }
    }

    /// <summary>
    /// 加入系統頻道資料
    /// </summary>
    public static void AddSystemMsgData(TChatData iData)
    {
        if (mSystemDataList == null)
            mSystemDataList = new List<TChatData>();
        // Like AddWorldMsgData with its own cap, but only System-channel data is kept.
        if (iData.Channel == eChatChannel.System)
        {
            if (mSystemDataList.Count >= mMaxSysChatCount)
            {
                if (mPreSystemMsgCount > 0)
                    mPreSystemMsgCount--;
                mSystemDataList.RemoveAt(0);
            }
            mSystemDataList.Add(iData);
        }

    }

    /// <summary>
    /// 加入私頻道資料
    /// </summary>
    public static void AddPrivateMsgData(TChatData iData)
    {
        if (mPrivateDataList == null)
            mPrivateDataList = new List<TChatData>();
        if (iData.Channel == eChatChannel.Private)
        {
            if (mPrivateDataList.Count >= mMaxPriChatCount)
            {
                if (mPrePrivateMsgCount > 0)
                    mPrePrivateMsgCount--;
                mPrivateDataList.RemoveAt(0);
            }
            mPrivateDataList.Add(iData);
            // The newest private entry, read by PrivateBtnEvent and LookNewMsg to open that
            // speaker's chat.
            mLastPrivateData = iData;
        }
    }

    // 設定世界頻道聊天
    private IEnumerator SetWorldMsg()
    {
        // Drains only the entries added since the last call: mPreWorldMsgCount marks how many
        // entries of mWorldDataList are already on bubbles. AddWorldMsgData lowers it by one each
        // time the oldest entry is dropped, so that it keeps pointing at the same first new entry
        // after the list shifts. Each entry is counted as taken, and it and its bubble kept in
        // tData and tEnd, before its picture loads, so a call that starts meanwhile goes on after
        // it and a drop of the oldest entry meanwhile does not move it.
        for (int i = mPreWorldMsgCount; i < mWorldDataList.Count; i = mPreWorldMsgCount)
        {
            mPreWorldMsgCount = i + 1;
            // 確保取到正確的聊天泡泡
            mWorldMsgEnd = (mWorldMsgEnd + 1) % mMaxWorldChatCount;
            int tEnd = mWorldMsgEnd;
            TChatData tData = mWorldDataList[i];
            // 尾巴超過要求時頭尾自動偏移
            if (mWorldMsgEnd == mWorldMsgStart && !mWorldMsgAy[mWorldMsgStart].bNull)
            {
                // When the new end lands on the oldest filled slot, start moves on by one: with
                // 100 slots, start 0 and end 99, the next message makes end 0 and start 1, so slot
                // 0 is overwritten as the newest.
                mWorldMsgStart = (mWorldMsgStart + 1) % mMaxWorldChatCount;
            }
            // 存入要顯示之文字
            if (mWorldDataList[i].ManID == mMyManID)
            {
                // Own messages get the second frame sprite, the player's name and no click
                // actions, and their plus icon is hidden.
                mWorldMsgAy[mWorldMsgEnd].Speaker.text = mMyName;
                mWorldMsgAy[mWorldMsgEnd].Background.spriteName = "TalkFrame_0002";
                mWorldMsgAy[mWorldMsgEnd].Kind = eChatChannel.World;
                mWorldMsgAy[mWorldMsgEnd].ManID = GManData.mPlayer.ManID;
                mWorldMsgAy[mWorldMsgEnd].HandleFriendEvent.onClick = NothingEvent;
                mWorldMsgAy[mWorldMsgEnd].PrivateChatEvent.onClick = NothingEvent;
                mPlusIcon[mWorldMsgEnd].gameObject.SetActive(false);
            }
            else
            {
                // Other speakers get the first frame sprite, the friend/lock and private-chat
                // handlers, and a visible plus icon.
                mWorldMsgAy[mWorldMsgEnd].Speaker.text = mWorldDataList[i].Speaker;
                mWorldMsgAy[mWorldMsgEnd].Background.spriteName = "TalkFrame_0001";
                mWorldMsgAy[mWorldMsgEnd].Kind = eChatChannel.OtherPeople;
                mWorldMsgAy[mWorldMsgEnd].ManID = mWorldDataList[i].ManID;
                mWorldMsgAy[mWorldMsgEnd].HandleFriendEvent.onClick = HandleFriendEvent;
                mWorldMsgAy[mWorldMsgEnd].PrivateChatEvent.onClick = PrivateChatEvent;
                mPlusIcon[mWorldMsgEnd].gameObject.SetActive(true);
            }
            // Text goes through ToNewline with 50 for the EN language setting and 44 otherwise,
            // then is colored black; SetSystemMsg and SetPrivateMsg do the same.
            if (CSystem.cLanguage == "EN")
            {
                mWorldMsgAy[mWorldMsgEnd].ChatStr.text = mWorldDataList[i].ChatStr.ToNewline(50).ToHtmlColor("#000000");
            }
            else
            {
                mWorldMsgAy[mWorldMsgEnd].ChatStr.text = mWorldDataList[i].ChatStr.ToNewline(44).ToHtmlColor("#000000");
            }
            // Fields used by system bubbles are cleared so a reused slot carries nothing over from
            // its previous message.
            mWorldMsgAy[mWorldMsgEnd].Mark = 0;
            mWorldMsgAy[mWorldMsgEnd].ItemID = 0;
            mWorldMsgAy[mWorldMsgEnd].PlayerName = string.Empty;
            mWorldMsgAy[mWorldMsgEnd].Winner = string.Empty;
            mWorldMsgAy[mWorldMsgEnd].bNull = false;
            // Head pictures load only when mMemoryLevel is 1 and TFileMonster has an entry for the
            // picture ID; the slot's HeadPicID is set only on this path.
            if (MGameSys.Self.mMemoryLevel == 1)
            {
                // 增加圖片
                if (TFileMonster.Self != null && TFileMonster.Self.mMonster != null)
                {
                    if (TFileMonster.Self.mMonster.IsHave((ushort)(mWorldDataList[i].HeadPicID)))
                    {
                        if (TSoldierPicManager.Self != null)
                        {
                            // 隱藏背板
                            mWorldMsgAy[mWorldMsgEnd].HandleFriendEvent.FindChild("Background").gameObject.SetActive(false);

                            // This waits for the head picture to load before the loop moves to the
                            // next message. While it waits, more data can arrive.
                            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mWorldMsgAy[mWorldMsgEnd].HandleFriendEvent.gameObject, mWorldDataList[i].HeadPicID));

                            mWorldMsgAy[tEnd].HandleFriendEvent.FindChild("SoldierFrame").localScale = new Vector3(0.65f, 0.65f, 0.65f);
                            mWorldMsgAy[tEnd].HandleFriendEvent.FindChild("SoldierFrame").localPosition = new Vector3(0f, -8f, 75f);

                            // 記錄志願兵編號
                            mWorldMsgAy[tEnd].HeadPicID = tData.HeadPicID;

                            if (mWorldMsgAy[tEnd].HeadPicID == GMHeadPicID)
                                mPlusIcon[tEnd].gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Written through tEnd because, after a picture wait, mWorldMsgEnd may already point
            // at a later slot.
            mWorldMsgAy[tEnd].HandleFriendEvent.gameObject.SetActive(true);
        }
        mPreWorldMsgCount = mWorldDataList.Count;
        // Bubbles filled after a picture loaded are placed here, on the channel they belong to.
        if (mNowChannel == eChatChannel.World)
            SetWorldMsgPos();
    }

    // 設定世界頻道位置
    private void SetWorldMsgPos()
    {
        // Walks back from the newest slot: i counts how many messages are newer, so the newest
        // sits at y -530 and each older one 140 units higher.
        int tEnd = 0;
        for (int i = 0; i < mWorldDataList.Count; i++)
        {
            // Adding the pool size keeps the index non-negative: with 100 slots and mWorldMsgEnd
            // 2, i = 0, 1, 2, 3 give slots 2, 1, 0, 99.
            tEnd = (mWorldMsgEnd - i + mMaxWorldChatCount) % mMaxWorldChatCount;
            if (!mWorldMsgAy[tEnd].bNull)
            {
                mWorldMsgAy[tEnd].ChatObj.LocalPostion(new Vector3(0f, -530f + 140 * i, 0f));
                mWorldMsgAy[tEnd].ChatObj.SetActive(true);
            }
        }

        // 設定拖曳面板的最低位置
        if (mDragLimit == null)
        {
            mDragLimit = new GameObject("DragLimit");

            mDragLimit.transform.parent = this.FindChild("Frame");
            mDragLimit.LocalScale(new Vector3(1f, 20f, 1f));
            mDragLimit.AddComponent<UILabel>();
            // Placed at the top bubble's height: with 3 messages it sits at -530 + 140 × 2 = -250.
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (mWorldDataList.Count - 1), -10f));

        }
        else if (mDragLimit != null)
        {
            mDragLimit.transform.parent = this.FindChild("Frame");
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (mWorldDataList.Count - 1), -10f));
        }

        // Scrolling is on only when more than five world messages have been drawn; with five or
        // fewer the panel stays still.
        if (mPreWorldMsgCount > 5)
            mWorldDragPanel.enabled = true;
        else
            mWorldDragPanel.enabled = false;
    }

    // 設定系統頻道聊天
    private void SetSystemMsg()
    {
        // Draws system entries past mPreSystemMsgCount into the system ring the same way
        // SetWorldMsg does, but with no waits, so the loop finishes within one call.
        for (int i = mPreSystemMsgCount; i < mSystemDataList.Count; i++)
        {
            // 確保取到正確的聊天泡泡
            mSystemMsgEnd = (mSystemMsgEnd + 1) % mMaxSysChatCount;
            // 尾巴超過要求時頭尾自動偏移
            if (mSystemMsgEnd == mSystemMsgStart && !mSystemMsgAy[mSystemMsgStart].bNull)
            {
                mSystemMsgStart = (mSystemMsgStart + 1) % mMaxSysChatCount;
            }

            // 存入要顯示之文字
            mSystemMsgAy[mSystemMsgEnd].Speaker.text = TUITextManager.Self.GetUIText(200671).ToHtmlColor("#B9B9FC");
            // Every system bubble gets the system speaker label and third frame sprite; its click
            // handler and Word_Talk collider are reset to off before this message decides whether
            // to enable them.
            mSystemMsgAy[mSystemMsgEnd].Background.spriteName = "TalkFrame_0003";
            mSystemMsgAy[mSystemMsgEnd].Kind = eChatChannel.System;
            mSystemMsgAy[mSystemMsgEnd].ManID = 0;
            mSystemMsgAy[mSystemMsgEnd].ItemID = 0;
            mSystemMsgAy[mSystemMsgEnd].Mark = 0;
            mSystemMsgAy[mSystemMsgEnd].Winner = string.Empty;
            mSystemMsgAy[mSystemMsgEnd].PrivateChatEvent.onClick = NothingEvent;
            mSystemMsgAy[mSystemMsgEnd].ChatObj.GetComponent<BoxCollider>("Word_Talk").enabled = false;
            if (CSystem.cLanguage == "EN")
            {
                mSystemMsgAy[mSystemMsgEnd].ChatStr.text = mSystemDataList[i].ChatStr.ToNewline(50).ToHtmlColor("#000000");
            }
            else
            {
                mSystemMsgAy[mSystemMsgEnd].ChatStr.text = mSystemDataList[i].ChatStr.ToNewline(44).ToHtmlColor("#000000");
            }
            // An empty Speaker marks a plain notice, which leaves the bubble with no click
            // actions.
            if (mSystemDataList[i].Speaker != string.Empty)
            {
                // When ItemID is found in the monster table, clicking the bubble opens that
                // soldier's info through OpenSodierInfoListEvent, which reads ItemID and Mark from
                // the slot.
                if (TFileMonster.Self.mMonster.IsHave((ushort)mSystemDataList[i].ItemID))
                {
                    mSystemMsgAy[mSystemMsgEnd].ItemID = mSystemDataList[i].ItemID;
                    mSystemMsgAy[mSystemMsgEnd].PrivateChatEvent.onClick = OpenSodierInfoListEvent;
                    mSystemMsgAy[mSystemMsgEnd].Mark = mSystemDataList[i].Mark;
                }
                // For another player's message, Winner keeps the speaker and the Word_Talk
                // collider is turned on, so PrivateChatEventSys can open a private chat with them.
                if (mSystemDataList[i].Speaker != mMyName)
                {
                    mSystemMsgAy[mSystemMsgEnd].Winner = mSystemDataList[i].Speaker;
                    mSystemMsgAy[mSystemMsgEnd].ChatObj.GetComponent<BoxCollider>("Word_Talk").enabled = true;
                    mSystemMsgAy[mSystemMsgEnd].ManID = mSystemDataList[i].ManID;
                }
            }

            mSystemMsgAy[mSystemMsgEnd].bNull = false;
        }
        mPreSystemMsgCount = mSystemDataList.Count;
    }

    // 設定系統頻道位置
    private void SetSystemMsgPos()
    {
        // Same newest-at-bottom stacking as SetWorldMsgPos, over the system ring.
        int tEnd = 0;
        for (int i = 0; i < mSystemDataList.Count; i++)
        {
            tEnd = (mSystemMsgEnd - i + mMaxSysChatCount) % mMaxSysChatCount;
            if (!mSystemMsgAy[tEnd].bNull)
            {
                mSystemMsgAy[tEnd].ChatObj.LocalPostion(new Vector3(0f, -530f + 140 * i, 0f));
                mSystemMsgAy[tEnd].ChatObj.SetActive(true);
            }
        }

        // 設定拖曳面板的最低位置
        if (mDragLimit == null && mSystemMsgAy[mSystemMsgStart].ChatStr.text != string.Empty)
        {
            // Made here only when no earlier call created the marker and the start slot has text;
            // otherwise the existing marker is moved under SystemFrame.
            mDragLimit = new GameObject("DragLimit");

            mDragLimit.transform.parent = this.FindChild("SystemFrame");
            mDragLimit.LocalScale(new Vector3(1f, 20f, 1f));
            mDragLimit.AddComponent<UILabel>();
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (mSystemDataList.Count - 1), -10f));

        }
        else if (mDragLimit != null)
        {
            mDragLimit.transform.parent = this.FindChild("SystemFrame");
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (mSystemDataList.Count - 1), -10f));
        }

        if (mPreSystemMsgCount > 5)
            mSystemDragPanel.enabled = true;
        else
            mSystemDragPanel.enabled = false;
    }

    // 設定私人頻道聊天
    private void SetPrivateMsg()
    {
        // Every new private entry is drawn, whatever the partner; SetPrivateMsgPos later shows
        // only the bubbles of the current partner.
        for (int i = mPrePrivateMsgCount; i < mPrivateDataList.Count; i++)
        {
            // 確保取到正確的聊天泡泡
            mPrivateMsgAyEnd = (mPrivateMsgAyEnd + 1) % mMaxPriChatCount;
            // 尾巴超過要求時頭尾自動偏移
            if (mPrivateMsgAyEnd == mPrivateMsgAyStart && !mPrivateMsgAy[mPrivateMsgAyStart].bNull)
            {
                mPrivateMsgAyStart = (mPrivateMsgAyStart + 1) % mMaxPriChatCount;
            }
            // 存入要顯示之文字
            if (mPrivateDataList[i].ManID == mMyManID)
            {
                // Own messages hide the speaker label and store the recipient (Target) in
                // PlayerName, while others store the speaker, so in both branches PlayerName names
                // the partner.
                mPrivateMsgAy[mPrivateMsgAyEnd].Speaker.text = string.Empty;
                mPrivateMsgAy[mPrivateMsgAyEnd].Speaker.gameObject.SetActive(false);
                mPrivateMsgAy[mPrivateMsgAyEnd].Background.spriteName = "TalkFrame_0002";
                mPrivateMsgAy[mPrivateMsgAyEnd].PlayerName = mPrivateDataList[i].Target;
                mPrivateMsgAy[mPrivateMsgAyEnd].ManID = GManData.mPlayer.ManID;
            }
            else
            {
                mPrivateMsgAy[mPrivateMsgAyEnd].Speaker.text = mPrivateDataList[i].Speaker;
                mPrivateMsgAy[mPrivateMsgAyEnd].Speaker.gameObject.SetActive(true);
                mPrivateMsgAy[mPrivateMsgAyEnd].Background.spriteName = "TalkFrame_0001";
                mPrivateMsgAy[mPrivateMsgAyEnd].PlayerName = mPrivateDataList[i].Speaker;
                mPrivateMsgAy[mPrivateMsgAyEnd].ManID = mPrivateDataList[i].ManID;
            }
            if (CSystem.cLanguage == "EN")
            {
                mPrivateMsgAy[mPrivateMsgAyEnd].ChatStr.text = mPrivateDataList[i].ChatStr.ToNewline(50).ToHtmlColor("#000000");
            }
            else 
            {
                mPrivateMsgAy[mPrivateMsgAyEnd].ChatStr.text = mPrivateDataList[i].ChatStr.ToNewline(44).ToHtmlColor("#000000");
            }
            mPrivateMsgAy[mPrivateMsgAyEnd].bNull = false;
            mPrivateMsgAy[mPrivateMsgAyEnd].ChatObj.GetComponent<BoxCollider>("Word_Talk").enabled = false;
            mPrivateMsgAy[mPrivateMsgAyEnd].Mark = 0;
            mPrivateMsgAy[mPrivateMsgAyEnd].ItemID = 0;
            mPrivateMsgAy[mPrivateMsgAyEnd].Winner = string.Empty;
            mPrivateMsgAy[mPrivateMsgAyEnd].Kind = eChatChannel.Private;
        }
        mPrePrivateMsgCount = mPrivateDataList.Count;
    }

    // 設定私人頻道位置
    private void SetPrivateMsgPos()
    {
        // Two passes over the ring from the oldest slot: the first counts bubbles for
        // mPrivateTargetName, the second places them with the oldest highest.
        int tListEnd = 0;
        for (int i = 0; i < mPrivateDataList.Count; i++)
        {
            if (!mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].bNull && (mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].PlayerName == mPrivateTargetName))
            {
                tListEnd++;
            }
        }
        mNowPrivateMsgCount = tListEnd;

        int tI = 1;               // 計數器
        for (int i = 0; i < mPrivateDataList.Count; i++)
        {
            if (!mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].bNull && (mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].PlayerName == mPrivateTargetName))
            {
                // y is -530 + 140 × (count − order), with order starting at 1: with three matches
                // the first goes to -250, the second to -390 and the newest to -530.
                mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].ChatObj.LocalPostion(new Vector3(0f, -530f + 140 * (tListEnd - tI), 0f));
                mPrivateMsgAy[(mPrivateMsgAyStart + i) % mMaxPriChatCount].ChatObj.SetActive(true);
                // Marks the data entry at the same offset as read, which HaveNewMsg and
                // SetPrivateNameCount check to find unread messages.
                mPrivateDataList[i].bLook = true;
                tI++;
            }
        }

        // 設定拖曳面板的最低位置
        if (mDragLimit == null && mPrivateMsgAy[mPrivateMsgAyStart].ChatStr.text != string.Empty)
        {
            mDragLimit = new GameObject("DragLimit");

            mDragLimit.transform.parent = this.FindChild("PrivateFrame");
            mDragLimit.LocalScale(new Vector3(1f, 20f, 1f));
            mDragLimit.AddComponent<UILabel>();
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (tListEnd - 1), -10f));

        }
        else if (mDragLimit != null)
        {
            mDragLimit.transform.parent = this.FindChild("PrivateFrame");
            mDragLimit.LocalPostion(new Vector3(-259.2575f, -530f + 140 * (tListEnd - 1), -10f));
        }

        // Uses only this partner's bubble count, unlike the world and system checks, which use the
        // drawn-message counter.
        if (tListEnd > 5)
            mPrivateDragPanel.enabled = true;
        else
            mPrivateDragPanel.enabled = false;
    }

    /// <summary>
    /// 顯示世界頻道聊天視窗
    /// </summary>
    private void ShowWorldChannelMsg(bool iShow)
    {
        // Walks pool slots 0 to list count − 1 and toggles only the filled ones;
        // ShowSystemChannelMsg and ShowPrivateChannelMsg do the same for their pools.
        for (int i = 0; i < mWorldDataList.Count; i++)
        {
            if (!mWorldMsgAy[i].bNull)
            {
                mWorldMsgAy[i].ChatObj.SetActive(iShow);
            }
        }
    }

    /// <summary>
    /// 顯示系統頻道聊天視窗
    /// </summary>
    private void ShowSystemChannelMsg(bool iShow)
    {
        for (int i = 0; i < mSystemDataList.Count; i++)
        {
            if (!mSystemMsgAy[i].bNull)
            {
                mSystemMsgAy[i].ChatObj.SetActive(iShow);
            }
        }
    }

    /// <summary>
    /// 顯示私人頻道聊天視窗
    /// </summary>
    private void ShowPrivateChannelMsg(bool iShow)
    {
        for (int i = 0; i < mPrivateDataList.Count; i++)
        {
            if (!mPrivateMsgAy[i].bNull)
            {
                mPrivateMsgAy[i].ChatObj.SetActive(iShow);
            }
        }
    }

    /// <summary>
    /// 加入小隊資料
    /// </summary>
    public static void AddGroupData(TChatData iData)
    {
        // Keeps at most one entry per ManID and at most mGroupMaxCount entries; repeated or extra
        // members are ignored without notice.
        if (mGroupDataList == null)
            mGroupDataList = new List<TChatData>();
        for (int i = 0; i < mGroupDataList.Count; i++)
        {
            if (iData.ManID == mGroupDataList[i].ManID)
                return;
        }
        if (mGroupDataList.Count >= mGroupMaxCount)
            return;

        mGroupDataList.Add(iData);
    }

    /// <summary>
    /// 移掉小隊資料
    /// </summary>
    public static void DelGroupData(uint iManID)
    {
        // Removes only the first entry with that ManID; the rows on screen are updated separately
        // by DeleteGroupPlayer.
        if (mGroupDataList == null)
            mGroupDataList = new List<TChatData>();
        if (mGroupDataList.Count == 0)
            return ;
        for (int i = 0; i < mGroupDataList.Count; i++)
        {
            if (mGroupDataList[i].ManID == iManID)
            {
                mGroupDataList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 新增聯盟玩家時更新List
    /// </summary>
    public IEnumerator AddGroupPlayer()
    {
        // Fills rows from mGroupPlayerCount up to the list count; a null or empty list leaves the
        // rows as they are.
        if (mGroupDataList == null)
            yield break;
        if (mGroupDataList.Count == 0)
            yield break;
        // While a delete coroutine is swapping rows, a new call starts itself again after 2
        // seconds, and this call ends.
        if (bWaitDeleteGroupPlayer)
        {
            yield return new WaitForSeconds(2f);
            MGameSys.DoStartCoroutine(AddGroupPlayer());
            yield break;
        }

        for (int i = mGroupPlayerCount; i < mGroupDataList.Count; i++)
        {
            // 存入要顯示之文字
            mGroupMsgAy[i].ManID = mGroupDataList[i].ManID;
            mGroupMsgAy[i].ChatStr.text = mGroupDataList[i].Target;
            mGroupMsgAy[i].HeadPicID = mGroupDataList[i].HeadPicID;
            // Each row waits for its head picture before it is shown, so rows appear one after
            // another.
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mGroupHeadPicObj[i], mGroupMsgAy[i].HeadPicID));
            mGroupMsgAy[i].ChatObj.SetActive(true);
        }

        mGroupPlayerCount = mGroupDataList.Count;

        yield return true;
    }

    /// <summary>
    /// 減聯盟玩家時更新List
    /// </summary>
    public IEnumerator DeleteGroupPlayer(uint iManID)
    {
        // Removes a member's row by moving the last filled row into its slot, so filled rows stay
        // together from slot 0. With three rows and slot 0 removed, row 2's ManID, name and
        // picture move to slot 0, row 2 is cleared and hidden, and the count drops to 2.
        if (mGroupPlayerCount == 0)
            yield break;
        bWaitDeleteGroupPlayer = true;
        for (int i = 0; i < mGroupPlayerCount; i++)
        {
            if (mGroupMsgAy[i].ManID == iManID)
            {
                if (i != mGroupPlayerCount - 1)   // 如果被刪掉的不是本來資料的最後一個
                {
                    mGroupMsgAy[i].ManID = mGroupMsgAy[mGroupPlayerCount - 1].ManID;
                    mGroupMsgAy[i].ChatStr.text = mGroupMsgAy[mGroupPlayerCount - 1].ChatStr.text;
                    mGroupMsgAy[i].HeadPicID = mGroupMsgAy[mGroupPlayerCount - 1].HeadPicID;
                    yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mGroupHeadPicObj[i], mGroupMsgAy[i].HeadPicID));
                }
                // The last filled row is cleared whether it was the removed one or the one just
                // moved.
                mGroupMsgAy[mGroupPlayerCount-1].ManID = 0;
                mGroupMsgAy[mGroupPlayerCount-1].ChatStr.text = string.Empty;
                mGroupMsgAy[mGroupPlayerCount-1].HeadPicID = 0;
                mGroupMsgAy[mGroupPlayerCount-1].ChatObj.SetActive(false);
                if (mGroupPlayerCount != 0)
                    mGroupPlayerCount--;

                bWaitDeleteGroupPlayer = false;
                yield break;
            }
        }
        // No row matched: the flag is cleared and the count stays as it was.
        bWaitDeleteGroupPlayer = false;
        yield return true;
    }

    /// <summary>
    /// 聯盟聊天頻道顯示
    /// </summary>
    private void ShowGroupMsg(bool iShow)
    {
        // Only the first mGroupPlayerCount rows are toggled; rows past it stay hidden.
        for (int i = 0; i < mGroupPlayerCount; i++)
        {
            mGroupMsgAy[i].ChatObj.SetActive(iShow);
        }
    }
    /// <summary>
    /// 拿取Data
    /// </summary>
    public TChatData GetTmpChatData()
    {
        return mTmpChatData;
    }

    /// <summary>
    /// 限制最大長度
    /// </summary>
    private string ChangeStringLength(string iStr, int iLength)
    {
        // Copies characters, skipping '\0', and checks the width before each one; once it reaches
        // iLength, "..." is appended and copying stops. With iLength 8, "ABCDEFG" becomes
        // "ABCD..." because each capital counts 2. A string that never reaches the limit comes
        // back without dots. OpenPrivateChatUI and SetNameBtnText both shorten names to width 8,
        // so they compare the same shortened forms.
        char[] tXNameAy = iStr.ToCharArray();
        string ts1 = string.Empty;
        for (int i = 0; i < tXNameAy.Length; i++)
        {
            if (tXNameAy[i] != '\0')
            {
                // 如果超過字串最大長度則break
                if (GetStringLength(ts1) >= iLength)
                {
                    ts1 += "...";
                    break;
                }

                ts1 += tXNameAy[i];
            }
        }
        return ts1;
    }

    /// <summary>
    /// 限制最大長度
    /// </summary>
    private string LimitStringLength(string iStr, int iLength)
    {
        // Adds each character and then checks, stopping once the width reaches iLength, so the
        // last character may pass the limit and no dots are added; with iLength 16, a name of nine
        // capitals keeps eight.
        char[] tXNameAy = iStr.ToCharArray();
        string ts1 = string.Empty;
        for (int i = 0; i < tXNameAy.Length; i++)
        {
            ts1 += tXNameAy[i];
            // 如果超過字串最大長度則break
            if (GetStringLength(ts1) >= iLength)
            {
                break;
            }
        }
        return ts1;
    }

    /// <summary>
    /// 取得字串長度
    /// </summary>
    private int GetStringLength(string iStr)
    {
        // Counts 2 for each uppercase letter and takes GetBig5Len of every other character, so
        // "AB" measures 4.
        char[] tXNameAy = iStr.ToCharArray();
        int tReturn = 0;
        for (int i = 0; i < tXNameAy.Length; i++)
        {
            if (char.IsLetter(tXNameAy[i]) && char.IsUpper(tXNameAy[i]))
            {
                tReturn = tReturn + 2;
            }
            else
            {
                tReturn = tReturn + tXNameAy[i].ToString().GetBig5Len();
            }
        }
        return tReturn;
    }

    /// <summary>
    /// 送出後歸零
    /// </summary>
    private void SendBtnEvent()
    {
        // Sends the typed text; text made only of spaces is not sent. World messages carry the
        // player's own name as target; private ones need a partner and are also kept as
        // mTmpChatData. The input is cleared only after Send_Chat_Msg.
        string tChatStr = null;
        tChatStr = mInput.text;
        if (tChatStr == null)
            return;
        string tTmpInput = tChatStr.Replace(" ", string.Empty);
        if (tTmpInput == string.Empty || tTmpInput == null)
            return;
        // 檢查發言內容是否超過長度 超過的話裁切其字串
        tChatStr = LimitStringLength(tChatStr, mLimitWordNum);
        string tTarget = string.Empty;
        eChatChannel tChannel = eChatChannel.World;
        if (mNowChannel == eChatChannel.World)
        {
            tTarget = mMyName;
        }
        else if (mNowChannel == eChatChannel.Private)
        {
            if (mPrivateTargetName == string.Empty)
                return;
            tTarget = mPrivateTargetName;
            mTmpChatData = new TChatData(eChatChannel.Private, mMyName, tChatStr, mPrivateTargetName, mMyManID, 0, 0, 0);
            tChannel = eChatChannel.Private;
        }
        GMsgChat.Send_Chat_Msg(tChatStr, (byte)tChannel, tTarget);

        mInput.text = null;
        mInputText.text = null;
    }

    /// <summary>
    /// 離開按鈕事件
    /// </summary>
    private void BackBtnEvent()
    {
        // Closing hides both the window and the chat root, shows the lobby NPCs again only in the
        // normal lobby state outside a boss map, and lets the main UI and Puzzle check for unread
        // private messages.
        gameObject.SetActive(false);
        MGameSys.Self.mChatRoot.SetActive(false);
        MGameSys.Self.SetInfoBox();
        if (TMainUIManger.Self != null)
        {
            if (TMainUIManger.sLobbyState == ELobbyState.Normal)
            {
                if (MNpcManager.Self != null && MLobbyMap.sNowMapState != eMap.Boss)
                    MNpcManager.Self.Visible(true);     // 顯示Npc們
            }
            TMainUIManger.Self.mUI.CheckNewSecretMsg();
        }

        if (Puzzle.Self != null)
        {
            Puzzle.Self.CheckNewMsg();
        }

        // In the lobby it also sends a player action with StatusIcon.None.
        if (MMapChanSys.Self.mScene == EScene.Lobby)
            GMsgCommon.Send_PlayerAction_Msg(StatusIcon.None);
    }

    /// <summary>
    /// 切換為世界頻道事件
    /// </summary>
    private void WorldBtnEvent()
    {
        // Each channel switch returns early when that channel is already open, so repeated clicks
        // do not redraw.
        if (mNowChannel == eChatChannel.World)
        {
            return;
        }
        mChannelName.text = mWorldChannelText;
        mChannelName.color = this.FindChild("Down/WorldBtn/Word").GetComponent<UILabel>().color;
        mNowChannel = eChatChannel.World;
        mSecretTalkObj.SetActive(false);
        ShowChannelBtn(true);
        ShowPrivateChannelMsg(false);
        ShowSystemChannelMsg(false);
        ShowGroupMsg(false);
        // Draws the world messages that arrived while another channel was open; SetWorldMsg also
        // places them again once its picture waits end.
        MGameSys.DoStartCoroutine(SetWorldMsg());
        SetWorldMsgPos();
    }

    /// <summary>
    /// 切換為系統頻道事件
    /// </summary>
    private void SystemBtnEvent()
    {
        if (mNowChannel == eChatChannel.System)
        {
            return;
        }
        mNowChannel = eChatChannel.System;
        mChannelName.text = mSystemChannelText;
        mChannelName.color = this.FindChild("Down/SystemBtn/Word").GetComponent<UILabel>().color;
        mSecretTalkObj.SetActive(false);
        ShowWorldChannelMsg(false);
        ShowPrivateChannelMsg(false);
        ShowGroupMsg(false);

        // Brings the system pool up to date with messages added while it was closed, then stacks
        // it.
        SetSystemMsg();
        SetSystemMsgPos();
    }

    /// <summary>
    /// 切換為私人頻道事件
    /// </summary>
    private void PrivateBtnEvent()
    {
        if (mNowChannel == eChatChannel.Private)
        {
            return;
        }
        mNowChannel = eChatChannel.Private;
        mChannelName.text = mPrivateChannelText;
        mChannelName.color = this.FindChild("Down/SecretBtn/Word").GetComponent<UILabel>().color;
        ShowWorldChannelMsg(false);
        ShowSystemChannelMsg(false);
        ShowPrivateChannelMsg(false);
        ShowGroupMsg(false);
        // The group, private and system buttons are hidden during private chat; WorldBtnEvent
        // shows them again.
        ShowChannelBtn(false);
        // Chooses whom to open: with unread messages, the last private speaker unless that is the
        // player; else, with no earlier partner, the first name found by SetPrivateNameCount; else
        // the last partner opened.
        if (HaveNewMsg() && mLastPrivateData != null)
        {
            if (mLastPrivateData.Speaker != mMyName)
            {
                mManID = mLastPrivateData.ManID;
                OpenPrivateChatUI(mLastPrivateData.Speaker);
            }
        }
        else if (mLastBtnName == string.Empty)
        {
            SetPrivateNameCount();
            SetNameBtnText();
            if (mNameBtnTextAy[0].text != string.Empty)
            {
                mTitleName.text = LimitStringLength(mNameBtnMItemAy[0].mFuntionName, 16).ToHtmlColor("#000000");
                // 打開密頻選單
                mSecretTalkObj.SetActive(true);
                mPrivateTargetName = mNameBtnMItemAy[0].mFuntionName;
                SetPrivateMsg();
                SetPrivateMsgPos();
                // Marks the first button as viewed, which lets SetNameBtnText overwrite it later.
                mNameBtnMItemAy[0].mIsBool = true;
                if (TMainUIManger.Self != null)
                {
                    TMainUIManger.Self.mUI.CheckNewSecretMsg();
                }
                mLastBtnName = mNameBtnMItemAy[0].mFuntionName;
            }
        }
        else
        {
            OpenPrivateChatUI(mLastBtnName);
        }
    }

    /// <summary>
    /// 切換為小隊頻道事件
    /// </summary>
    private void GroupBtnEvent()
    {
        if (mNowChannel == eChatChannel.Group)
        {
            return;
        }

        mNowChannel = eChatChannel.Group;
        mChannelName.text = mGroupChannelText;
        mChannelName.color = this.FindChild("Down/GroupBtn/Word").GetComponent<UILabel>().color;
        ShowWorldChannelMsg(false);
        ShowSystemChannelMsg(false);
        ShowPrivateChannelMsg(false);
        // Fills rows for members added since the last visit, then resets the scroll before showing
        // the rows.
        MGameSys.DoStartCoroutine(AddGroupPlayer());
        mGroupDragPanel.ResetPosition();
        ShowGroupMsg(true);
    }

    /// <summary>
    /// 秘密名單的NAME事件
    /// </summary>
    private void NameBtnEvent(GameObject iObj)
    {
        // Clicking the current partner's button does nothing; any other button switches the title,
        // hides all private bubbles, rebuilds the button names and draws that partner's bubbles.
        MItem tMItem = iObj.GetComponent<MItem>();
        if (mPrivateTargetName == tMItem.mFuntionName)
        {
            return;
        }
        mTitleName.text = LimitStringLength(tMItem.mFuntionName, 16).ToHtmlColor("#000000");
        // 打開密頻選單
        mSecretTalkObj.SetActive(true);
        mPrivateTargetName = tMItem.mFuntionName;
        ShowPrivateChannelMsg(false);
        SetPrivateNameCount();
        SetNameBtnText();
        SetPrivateMsg();
        SetPrivateMsgPos();
        mLastBtnName = tMItem.mFuntionName;
        tMItem.mIsBool = true;
        if (TMainUIManger.Self != null)
        {
            TMainUIManger.Self.mUI.CheckNewSecretMsg();
        }
        // The partner's ID comes from the button's MItem, so PlusFriendBtnEvent can send to it.
        mManID = (uint)tMItem.mID;
    }

    /// <summary>
    /// 聯盟頻道頭像按鈕
    /// </summary>
    private void PrivateChatEventGroup(GameObject iObj)
    {
        if (iObj == null)
            return;
        // The row name is its slot index and the row text is the member name set by
        // AddGroupPlayer; an emptied row opens nothing.
        string tName = mGroupMsgAy[iObj.name.ToInt()].ChatStr.text;
        if (tName == string.Empty)
            return;
        mManID = mGroupMsgAy[iObj.name.ToInt()].ManID;
        OpenPrivateChatUI(tName);
    }

    /// <summary>
    /// 系統頻道頭像按鈕
    /// </summary>
    private void PrivateChatEventSys(GameObject iObj)
    {
        if (iObj == null)
            return;
        // Called from Word_Talk, so the slot is the parent bubble's name; Winner is empty for
        // plain notices and the player's own messages, and then no chat opens.
        string tName = mSystemMsgAy[int.Parse(iObj.transform.parent.name)].Winner;
        if (tName == string.Empty)
            return;
        mManID = mSystemMsgAy[int.Parse(iObj.transform.parent.name)].ManID;
        OpenPrivateChatUI(tName);
    }

    /// <summary>
    /// 世界頻道頭像按鈕
    /// </summary>
    private void PrivateChatEvent(GameObject iObj)
    {
        // Reads the slot from the bubble's name; a ManID of 0 or the GMHeadPicID picture ends the
        // click before a chat opens.
        if (iObj == null)
            return;

        if (mWorldMsgAy[int.Parse(iObj.name)].ManID == 0)
            return;

        if (mWorldMsgAy[iObj.name.ToInt()].HeadPicID == GMHeadPicID)
            return;

        string tName = mWorldMsgAy[int.Parse(iObj.name)].Speaker.text;
        if (tName != string.Empty || tName != TUITextManager.Self.GetUIText(200671).ToHtmlColor("#B9B9FC"))
        {
            mManID = mWorldMsgAy[int.Parse(iObj.name)].ManID;
            OpenPrivateChatUI(tName);
        }
    }

    /// <summary>
    /// 不做任何事情的虛事件
    /// </summary>
    private void NothingEvent(GameObject iObj)
    {

    }

    /// <summary>
    /// 開啟私人頻道
    /// </summary>
    public void OpenPrivateChatUI(string iPlayerName)
    {
        // Switches to the private channel for one partner and puts the partner on a name button,
        // trying in order: a button already showing the shortened name, an empty button, a button
        // whose mIsBool is false, and finally button 0. The chosen button gets the full name and
        // the current mManID.
        if (iPlayerName == null || iPlayerName == string.Empty)
            return;
        mNowChannel = eChatChannel.Private;
        mChannelName.text = mPrivateChannelText;
        mChannelName.color = this.FindChild("Down/SecretBtn/Word").GetComponent<UILabel>().color;
        mPrivateTargetName = iPlayerName;
        mTitleName.text = LimitStringLength(iPlayerName, 16).ToHtmlColor("#000000");
        ShowWorldChannelMsg(false);
        ShowSystemChannelMsg(false);
        ShowPrivateChannelMsg(false);
        ShowGroupMsg(false);
        bool tFind = false;
        // Button text holds this shortened form, so the match uses it and not the full name.
        string tName = ChangeStringLength(iPlayerName, 8);
        SetPrivateNameCount();
        SetNameBtnText();
        for (int i = 0; i < mMaxNameBtnCount; i++)
        {
            if (mNameBtnTextAy[i].gameObject == null)
            {
                break;
            }
            if (mNameBtnTextAy[i].text == tName)
            {
                SetPrivateMsg();
                SetPrivateMsgPos();
                mNameBtnMItemAy[i].mIsBool = true;
                mNameBtnMItemAy[i].mID = (int)mManID;
                tFind = true;
                break;
            }
        }

        for (int i = 0; i < mMaxNameBtnCount; i++)
        {
            if (mNameBtnTextAy[i].gameObject == null)
            {
                break;
            }
            if (mNameBtnTextAy[i].text == string.Empty && !tFind)
            {
                SetPrivateMsg();
                SetPrivateMsgPos();
                mNameBtnTextAy[i].text = tName;
                mNameBtnMItemAy[i].mFuntionName = iPlayerName;
                mNameBtnMItemAy[i].mIsBool = true;
                mNameBtnMItemAy[i].mID = (int)mManID;
                tFind = true;
                break;
            }
        }

        for (int i = 0; i < mMaxNameBtnCount; i++)
        {
            if (mNameBtnTextAy[i].gameObject == null)
            {
                break;
            }
            if (!mNameBtnMItemAy[i].mIsBool && !tFind)
            {
                SetPrivateMsg();
                SetPrivateMsgPos();
                mNameBtnTextAy[i].text = tName;
                mNameBtnMItemAy[i].mFuntionName = iPlayerName;
                mNameBtnMItemAy[i].mIsBool = true;
                mNameBtnMItemAy[i].mID = (int)mManID;
                tFind = true;
                break;
            }
        }
        // All three buttons hold other partners, so button 0 is replaced.
        if (!tFind)
        {
            SetPrivateMsg();
            SetPrivateMsgPos();
            mNameBtnTextAy[0].text = tName;
            mNameBtnMItemAy[0].mFuntionName = iPlayerName;
            mNameBtnMItemAy[0].mIsBool = true;
            mNameBtnMItemAy[0].mID = (int)mManID;
        }
        // Shows every button that has text, then hides the channel buttons and shows the private
        // bar.
        ShowNameBtn();
        mLastBtnName = iPlayerName;
        ShowChannelBtn(false);
        mSecretTalkObj.SetActive(true);
        if (TMainUIManger.Self != null)
        {
            TMainUIManger.Self.mUI.CheckNewSecretMsg();
        }

    }

    /// <summary>
    /// 打開兵種介紹事件
    /// </summary>
    private void OpenSodierInfoListEvent(GameObject iObj)
    {
        // Opens soldier info only in the lobby's normal map state and only for bubbles given an
        // ItemID by SetSystemMsg. The current main screen and its back button are saved so
        // ToOriginalUIandChatUI can put them back.
        if (iObj == null)
            return;
        if (mSystemMsgAy[int.Parse(iObj.name)].ItemID == 0)
            return;
        if (MMapChanSys.Self.mScene != EScene.Lobby || MLobbyMap.sNowMapState != eMap.Nomal)
        {
            return;
        }
        gameObject.SetActive(false);
        if (MMapChanSys.Self.mScene == EScene.Lobby)
        {
            mMainUiBtn.SetActive(false);
            mMainUiSystem.SetActive(false);
        }
        // 如果主介面UI 承接下來的UI不為空
        if (TMainUIManger.Self.mUI.mNowUI != null)
        {
            mOriginalUI = TMainUIManger.Self.mUI.mNowUI;
            mOriTitle = TMainUIManger.Self.mUI.mTilte.text;
            mOriginalBackTarget = TMainUIManger.Self.mUI.mBackBtnEvent.target;
            mOriginalBackFunction = TMainUIManger.Self.mUI.mBackBtnEvent.functionName;
            mOriginalUI.UnShow();
        }
        else
        {
            TMainUIManger.Self.mUI.RightTopThreeBtn(false);
        }
        // Builds a new monster record from the table entry's ID, with 1 and zeros for the other
        // fields; a Mark of 2 on the bubble is copied onto it.
        mData = TFileMonster.Self.mMonster.FindData((ushort)mSystemMsgAy[int.Parse(iObj.name)].ItemID);
        mTFMonsterData = new TFMonsterData
            (mData.ID, 1, 0, 0, 0, 0, 0, 0, 0);
        if (mSystemMsgAy[int.Parse(iObj.name)].Mark == 2)
            mTFMonsterData.Mark = 2;
        // 兵種介紹尚未建立時先建立
        if (TSoldierInfoListManager.Self == null)
            MGameSys.DoStartCoroutine(BuildSoldierInfoList());
        else
            MGameSys.DoStartCoroutine(OpenSoldierInfoList());
    }

    /// <summary>
    /// 設定兵種介紹內容後開啟
    /// </summary>
    private IEnumerator OpenSoldierInfoList()
    {
        // Open(true, 1) and Open(false, 1) surround the wait for SetContent, after which the chat
        // hands the screen over.
        TConnectManager.Self.Open(true, 1);
        yield return MGameSys.DoStartCoroutine(TSoldierInfoListManager.Self.mUI.SetContent(mTFMonsterData));
        TConnectManager.Self.Open(false, 1);
        ChatUIToSoldierInfoList();
    }

    /// <summary>
    /// 建立兵種介紹後開啟
    /// </summary>
    private IEnumerator BuildSoldierInfoList()
    {
        TConnectManager.Self.Open(true, 1);
        // Runs the soldier-info manager's Init first, then goes on through OpenSoldierInfoList.
        yield return MGameSys.DoStartCoroutine(TSoldierInfoListManager.Init());
        TConnectManager.Self.Open(false, 1);
        MGameSys.DoStartCoroutine(OpenSoldierInfoList());
    }

    /// <summary>
    /// 從聊天室切到兵種介紹
    /// </summary>
    private void ChatUIToSoldierInfoList()
    {
        TSoldierInfoListManager.Self.mUI.gameObject.SetActive(true);
        TMainUIManger.Self.mUI.mNowUI = TSoldierInfoListManager.Self.mUI;
        TSoldierInfoListManager.Self.mUI.Show(TSoldierInfoListManager.Self.mUI.gameObject, "MoveToSoldier");
        TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
        // Points the main back button at ToChatUI on the main UI object, passing the monster's
        // STAR and MCN values.
        TMainUIManger.Self.BackBtn("ToChatUI", TMainUIManger.Self.mUI.gameObject, string.Empty, mData.STAR, 0, mData.MCN, string.Empty, null, string.Empty, 0);
        MGameSys.Self.mChatRoot.SetActive(false);
        MGameSys.Self.SetInfoBox();
    }

    /// <summary>
    /// 從大廳傳來的返回按鈕
    /// </summary>
    public void ToChatUI()
    {
        // Hides the soldier info, shows the chat again and points the main back button at
        // ToOriginalUIandChatUI on this object, which restores the saved screen.
        TSoldierInfoListManager.Self.mUI.UnShow();
        MGameSys.Self.mChatRoot.SetActive(true);
        MGameSys.Self.SetInfoBox();

        gameObject.SetActive(true);
        TMainUIManger.Self.mUI.RetrunBack(this.gameObject, "ToOriginalUIandChatUI");
    }

    /// <summary>
    /// 從大廳傳來的返回按鈕
    /// </summary>
    private void ToOriginalUIandChatUI()
    {
        // A null saved screen means none was open, so the right-top buttons hidden in
        // OpenSodierInfoListEvent come back; otherwise the saved screen, title and back button are
        // restored.
        if (mOriginalUI == null)
        {
            TMainUIManger.Self.mUI.mNowUI = null;
            TMainUIManger.Self.mUI.RightTopThreeBtn(true);
        }
        else
        {
            TMainUIManger.Self.mUI.mNowUI = mOriginalUI;
            TMainUIManger.Self.BackBtn(mOriginalBackFunction, mOriginalBackTarget, mOriTitle);
            mOriginalUI.Show();
        }
        if (MMapChanSys.Self.mScene == EScene.Lobby)
        {
            mMainUiBtn.SetActive(true);
            mMainUiSystem.SetActive(true);
        }
        // Clears the saved state so the next opening starts from nothing.
        mOriginalUI = null;
        mOriTitle = string.Empty;
        mOriginalBackTarget = null;
        mOriginalBackFunction = string.Empty;
    }

    /// <summary>
    /// 設定秘密陣列數量 最多MaxNameBtnCount個人
    /// </summary>
    private void SetPrivateNameCount()
    {
        // Rebuilds the list of distinct partners with unread messages: for an own message the
        // partner is Target, for another's it is Speaker, and read entries (bLook true) are
        // skipped. Unread entries B→me, me→C, B→me give [B, C].
        mPrivateNameAy = null;
        mPrivateNameAy = new string[0];
        byte tListEnd = 0;
        for (int i = 0; i < mPrivateDataList.Count; i++)
        {
            if (mPrivateDataList[i].bLook)
            {
                continue;
            }

            bool bSaved = false;
            bool bMySave = false;
            if (mPrivateDataList[i].ManID == mMyManID)      // 自己的話記錄到PlayerName
            {
                // 檢查是否有跟自己一樣的名字存在
                for (int j = 0; j < tListEnd; j++)
                {
                    if (mPrivateNameAy[j] == mPrivateDataList[i].Target)
                    {
                        bSaved = true;
                        break;
                    }
                }
                if (!bSaved)
                {
                    bMySave = true;
                }
            }
            else if (mPrivateDataList[i].Speaker != string.Empty)       // 不是自己的話記錄到Name
            {
                // 檢查是否有跟自己一樣的名字存在
                for (int j = 0; j < tListEnd; j++)
                {
                    if (mPrivateNameAy[j] == mPrivateDataList[i].Speaker)
                    {
                        bSaved = true;
                        break;
                    }
                }
            }


            if (!bSaved)
            {
                ReSizePrivateNameAy();
                if (bMySave && mPrivateDataList[i].Target != string.Empty)
                {
                    mPrivateNameAy[tListEnd] = mPrivateDataList[i].Target;
                }
                else if (!bMySave && mPrivateDataList[i].Speaker != string.Empty)
                {
                    mPrivateNameAy[tListEnd] = mPrivateDataList[i].Speaker;
                }
                tListEnd++;
            }
        }
    }

    /// <summary>
    /// 設置秘密頻道名稱
    /// </summary>
    private void SetNameBtnText()
    {
        // For each collected partner, up to three, shows a button and, if no button already shows
        // the shortened name, writes it into the first button whose mIsBool is true, clearing that
        // flag and setting mID from the private entries whose Speaker matches.
        for (int i = 0; i < ((mPrivateNameAy.Length < mMaxNameBtnCount) ? mPrivateNameAy.Length : mMaxNameBtnCount); i++)
        {
            mNameBtnEventAy[i].gameObject.SetActive(true);
            string tName = ChangeStringLength(mPrivateNameAy[i], 8);
            bool bHaved = false;
            for (int j = 0; j < mMaxNameBtnCount; j++)
            {
                if (tName == mNameBtnTextAy[j].text)
                {
                    bHaved = true;
                    break;
                }
            }

            if (!bHaved)
            {
                for (int j = 0; j < mMaxNameBtnCount; j++)
                {
                    if (tName != mNameBtnTextAy[j].text && mNameBtnMItemAy[j].mIsBool)
                    {
                        mNameBtnTextAy[j].text = tName;
                        mNameBtnMItemAy[j].mFuntionName = mPrivateNameAy[i];
                        mNameBtnMItemAy[j].mIsBool = false;
                        // The loop does not break, so when several entries share that speaker the
                        // last one's ManID is kept.
                        for (int k = 0; k < mPrivateDataList.Count; k++)
                        {
                            if (mNameBtnMItemAy[j].mFuntionName == mPrivateDataList[k].Speaker)
                            {
                                mNameBtnMItemAy[j].mID = (int)mPrivateDataList[k].ManID;
                            }
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 顯示秘密頻道名稱鈕
    /// </summary>
    private void ShowNameBtn()
    {
        // Makes buttons with text visible; buttons without text keep their current state.
        for (int i = 0; i < mMaxNameBtnCount; i++)
        {
            if (mNameBtnTextAy[i].gameObject == null)
            {
                break;
            }
            if (mNameBtnTextAy[i].text != string.Empty)
            {
                mNameBtnEventAy[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 隱藏小隊 秘密 系統按鈕
    /// </summary>
    private void ShowChannelBtn(bool iShow)
    {
        mGroupBtnEvent.gameObject.SetActive(iShow);
        mPrivateBtnEvent.gameObject.SetActive(iShow);
        mSystemBtnEvent.gameObject.SetActive(iShow);
    }

    /// <summary>
    /// 遞增陣列
    /// </summary>
    private void ReSizePrivateNameAy()
    {
        // Grows the array by one slot, which SetPrivateNameCount fills right after.
        int tSize = mPrivateNameAy.Length + 1;
        if (mPrivateNameAy.Length < tSize)
        {
            Array.Resize(ref mPrivateNameAy, tSize);
        }
    }

    /// <summary>
    /// 儲存Client資料
    /// </summary>
    public static void SaveDataToXml()
    {
        // Both files are keyed by the player's ManID; the private list uses the LocalConfig
        // overload and the lock list the shorter one.
        XmlSaveLoad<List<TChatData>>.SaveXML(EXMLKind.LocalConfig, GManData.mPlayer.ManID.ToString() + mXmlPath, mPrivateDataList, 0);
        XmlSaveLoad<List<TLockData>>.SaveXML(GManData.mPlayer.ManID.ToString() + mLockXmlPath, mLockFriendList);
    }

    /// <summary>
    /// 讀取Client資料
    /// </summary>
    public static void LoadDataFromXml()
    {
        // Reads the player's private history; mLastPrivateData is looked up only when the list
        // already held entries before loading, taking the first unread entry, or else the newest
        // entry not spoken by the player.
        if (mPrivateDataList == null)
        {
            mPrivateDataList = new List<TChatData>();
            mPrivateDataList = XmlSaveLoad<List<TChatData>>.LoadXml(EXMLKind.LocalConfig, GManData.mPlayer.ManID.ToString() + mXmlPath, 0);
        }
        else if (mPrivateDataList.Count > 0)
        {
            mPrivateDataList = XmlSaveLoad<List<TChatData>>.LoadXml(EXMLKind.LocalConfig, GManData.mPlayer.ManID.ToString() + mXmlPath, 0);
            bool bIsFind = false;
            for (int i = 0; i < mPrivateDataList.Count; i++)
            {
                if (mPrivateDataList[i].bLook == false)
                {
                    mLastPrivateData = mPrivateDataList[i];
                    bIsFind = true;
                    break;
                }
            }
            if (!bIsFind)
            {
                for (int i = mPrivateDataList.Count - 1; i > -1; i--)
                {
                    if (mPrivateDataList[i].Speaker != mMyName)
                    {
                        mLastPrivateData = mPrivateDataList[i];
                        break;
                    }
                }
            }
        }
        else
        {
            mPrivateDataList = XmlSaveLoad<List<TChatData>>.LoadXml(EXMLKind.LocalConfig, GManData.mPlayer.ManID.ToString() + mXmlPath, 0);
        }

        if (mLockFriendList == null)
            mLockFriendList = new List<TLockData>();
        // The lock list is replaced by whatever the file load returns.
        mLockFriendList = XmlSaveLoad<List<TLockData>>.LoadXml(GManData.mPlayer.ManID.ToString() + mLockXmlPath);
    }

    /// <summary>
    /// 是否HaveNewMsg
    /// </summary>
    public static bool HaveNewMsg()
    {
        // Stores the result in bNewPrivateMsg as well as returning it; an empty list counts as no
        // new message.
        if (mPrivateDataList == null)
            mPrivateDataList = new List<TChatData>();
        bNewPrivateMsg = false;
        for (int i = 0; i < mPrivateDataList.Count; i++)
        {
            if (mPrivateDataList[i].bLook == false)
            {
                bNewPrivateMsg = true;
                break;
            }
        }
        return bNewPrivateMsg;
    }

    /// <summary>
    /// 打開聊天室看有沒有新訊息
    /// </summary>
    public void LookNewMsg()
    {
        // Unread private messages come first, opening the last private speaker; otherwise the open
        // channel is brought up to date.
        if (HaveNewMsg() && mLastPrivateData != null)
        {
            for (int i = 0; i < mPrivateDataList.Count; i++)
            {
                // No break, so the last entry from that speaker sets mManID.
                if (mLastPrivateData.Speaker == mPrivateDataList[i].Speaker)
                {
                    mManID = mPrivateDataList[i].ManID;
                }
            }
            OpenPrivateChatUI(mLastPrivateData.Speaker);
        }
        else if (mNowChannel == eChatChannel.World)
        {
            MGameSys.DoStartCoroutine(SetWorldMsg());
            SetWorldMsgPos();
        }
        else if (mNowChannel == eChatChannel.Private)
        {
            if (mLastBtnName != string.Empty)
                OpenPrivateChatUI(mLastBtnName);
        }
        else if (mNowChannel == eChatChannel.System)
        {
            SetSystemMsg();
            SetSystemMsgPos();
        }
        else if (mNowChannel == eChatChannel.Group)
        {
            MGameSys.DoStartCoroutine(AddGroupPlayer());
            ShowGroupMsg(true);
        }
    }

    /// <summary>
    /// Each frame refreshes the input line and hides bubbles that have scrolled out of view; it
    /// does nothing until BuildInputWordObj has set mInput and mInputText.
    /// </summary>
    private void Update()
    {
        // 輸入框
        if (mInput == null)
        {
            return;
        }
        if (mInputText == null)
        {
            return;
        }
        string tChatStr = string.Empty + mInput.text.FilterIllegal();
        // Angle brackets are swapped for full-width ones, so typed text carries no < or > into the
        // markup that ToHtmlColor adds.
        tChatStr = tChatStr.Replace("<", "＜").Replace(">", "＞");
        char[] tAy = tChatStr.ToCharArray();
        // 檢查打字是否超過長度 超過的話則裁切其字串
        if (GetStringLength(tChatStr) >= mLimitWordNum)
        {
            // Cuts input that has reached mLimitWordNum (87) and writes the cut text back into
            // mInput on every frame.
            tChatStr = LimitStringLength(tChatStr, mLimitWordNum);
        }
        mInput.text = tChatStr;
        // 在打字委會清空時判斷若超過內部字數限制則直刪掉超過的部分
        if (GetStringLength(tChatStr) > mWordNum)
        {
            // Only the display is shortened: walking the characters of tChatStr.Reverse() gathers
            // the typed tail until its width passes mWordNum (32), and that tail, turned back with
            // Reverse, is what mInputText shows while mInput keeps the whole text.
            tAy = tChatStr.Reverse().ToCharArray();
            string ts = string.Empty;
            for (int i = 0; i < tAy.Length; i++)
            {
                ts += tAy[i];
                if (GetStringLength(ts) > mWordNum)
                {
                    break;
                }
            }
            tChatStr = ts.Reverse();
        }
        // 閃爍文字撰寫
        mCursorBlinkTime += Time.deltaTime;
        // Blink timer: it rises from 0 to just over 0.5, drops by 1 to about -0.5 and climbs
        // again, so the "|" cursor shows while the value is 0 or more, about half of each second
        // while the input is selected.
        if (mCursorBlinkTime > 0.5f)
        {
            mCursorBlinkTime -= 1f;
        }
        if (mInput.selected && mCursorBlinkTime >= 0f)
        {
            tChatStr += "|";
        }
        mInputText.text = tChatStr.ToHtmlColor("#000000");
        if (mNowChannel == eChatChannel.World)
        {
            if (mWorldDataList == null)
                return;
            // With more than five messages, visibility is only updated while Frame's y lies
            // between 228.9666 − 140 × (count − 6) and 270.9664; with 8 messages that range is
            // -51.03 to 270.97.
            if (mWorldDataList.Count > 5)
            {
                if (this.FindChild("Frame").localPosition.y < 228.9666f - 140 * (mWorldDataList.Count - 6) || this.FindChild("Frame").localPosition.y > 270.9664f)
                    return;
            }
            for (int i = 0; i < mWorldDataList.Count; i++)
            {
                // Bubbles whose world y falls outside -1.25 to 1.5 are hidden and the rest are
                // shown.
                if (mWorldMsgAy[i].ChatObj.transform.position.y < -1.25f || mWorldMsgAy[i].ChatObj.transform.position.y > 1.5f)
                    mWorldMsgAy[i].ChatObj.SetActive(false);
                else
                    mWorldMsgAy[i].ChatObj.SetActive(true);
            }
        }
        else if (mNowChannel == eChatChannel.System)
        {
            if (mSystemDataList == null)
                return;
            if (mSystemDataList.Count > 5)
            {
                if (this.FindChild("Frame").localPosition.y < 228.9666f - 140 * (mSystemDataList.Count - 6) || this.FindChild("Frame").localPosition.y > 270.9664f)
                    return;
            }
            for (int i = 0; i < mSystemDataList.Count; i++)
            {
                if (mSystemMsgAy[i].ChatObj.transform.position.y < -1.25f || mSystemMsgAy[i].ChatObj.transform.position.y > 1.5f)
                    mSystemMsgAy[i].ChatObj.SetActive(false);
                else
                    mSystemMsgAy[i].ChatObj.SetActive(true);
            }
        }
        else if (mNowChannel == eChatChannel.Private)
        {
            if (mPrivateDataList == null)
                return;
            // Uses this partner's bubble count from SetPrivateMsgPos, not the length of the whole
            // list.
            if (mNowPrivateMsgCount > 5)
            {
                if (this.FindChild("Frame").localPosition.y < 228.9666f - 140 * (mNowPrivateMsgCount - 6) || this.FindChild("Frame").localPosition.y > 270.9664f)
                    return;
            }
            for (int i = 0; i < mPrivateDataList.Count; i++)
            {
                if (mPrivateMsgAy[i].PlayerName != mPrivateTargetName)
                    return;
                if (mPrivateMsgAy[i].ChatObj.transform.position.y < -1.25f || mPrivateMsgAy[i].ChatObj.transform.position.y > 1.5f)
                    mPrivateMsgAy[i].ChatObj.SetActive(false);
                else
                    mPrivateMsgAy[i].ChatObj.SetActive(true);
            }
        }
    }
}

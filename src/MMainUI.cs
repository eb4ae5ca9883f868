/*
 * Drives the lobby's main screen. Awake wires the header, bottom and side buttons, Update
 * refreshes the player's bars and counters every frame, and the handlers open each sub-screen on
 * demand. Most buttons send OpenUI, which reads the clicked button's MItem for a handler name and
 * a lobby state and stores that state in TMainUIManger.sLobbyState. It then either calls the
 * handler at once or first slides the green title bar out from the screen held in mNowUI. Each
 * handler builds its managers in a coroutine the first time and then calls the matching Open
 * method. The class also runs the chat ticker, the rotating web banners, the activity-gift button
 * whose sprite name picks its action, and the switch between the PvE and SiegePvE lobby layouts;
 * Awake must run before Init, which clones objects that Awake found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMainUI : MonoBehaviour
{
	/// <summary>
	/// The title bar's back button, found under MainUi_Title in Awake; Init and FinishWar hide it.
	/// </summary>
	public UIButtonMessage mBackBtnEvent;

	/// <summary>
	/// Tween on MainUi_Title, the green title bar. ShowBack slides it in to x 53.36256 and
	/// RetrunBack slides it out to x -606.2719. Its finish callback is how OpenUI and ToLobby run
	/// the next step once the bar has left.
	/// </summary>
	public TweenPosition mGreenBar;

	public UILabel mTilte;

	/// <summary>
	/// The sub-screen currently open over the lobby, or null. OpenUI and ToLobby call its UnShow,
	/// ReSetUI and Init call its RePos, and several paths set it back to null when the lobby
	/// returns.
	/// </summary>
	public MBaseUI mNowUI;

	public GameObject mBlackFrame;

	/// <summary>
	/// When set, the next ShowNpc rebuilds the lobby NPCs even if the fight team has not changed;
	/// ShowNpc clears it.
	/// </summary>
	public bool mIsWeapChange;

	public bool mIsTeamBuild;

	/// <summary>
	/// Gate for OtherBtnEvent and STABtnEvent: both do nothing while it is false. Awake and Init
	/// set it to true.
	/// </summary>
	public bool mIsSTABtn;

	public UIButtonMessage mRightBtn;

	public UIButtonMessage mRightBtn2;

	public UILabel mRightTitle;

	public UILabel mRight2Title;

	/// <summary>
	/// Ten star objects for the title bar. Awake finds slot 0 and Init clones the other nine from
	/// it.
	/// </summary>
	private GameObject[] mStarAy;

	private GameObject mMainObj;

	public GameObject mBackPicObj;

	private GameObject mSystemFrame;

	private UIButtonMessage mWarBtnEvent;

	private UIButtonMessage mSoldierEvent;

	private UIButtonMessage mKachaBtnEvent;

	private UIButtonMessage mFriendBtnEvnet;

	private UIButtonMessage mOtherBtnEvent;

	private UIButtonMessage mGiftBtnEvent;

	private UIButtonMessage mGiftBtn2Event;

	private UIButtonMessage mEventBtnEvent;

	public UIButtonMessage mPVPBtnEvent;

	private UIButtonMessage mStoreBtnEvent;

	private UIButtonMessage mMarqueeBtnEvent;

	private UIButtonMessage mChatBtnEvent;

	private UIButtonMessage mGoFightBtnEvent;

	private UIButtonMessage mAttackBtnEvent;

	private UIButtonMessage mRetreatBtnEvent;

	public UIButtonMessage mActivityGiftBtnEvent;

	private UIButtonMessage mPlayerIDInfoBtnEvent;

	private int mMainWarIdx;

	private UISlider mEXPBar;

	private UISlider mSTABar;

	private UILabel mCoinNum;

	private UILabel mJewelNum;

	private UILabel mRankNum;

	private UILabel mSTANum;

	private UILabel mTimeNum;

	private TextMesh mPlayerName;

	public static bool mFriendNumFlag;

	private GameObject mFightNumFrame;

	private UILabel mFightNum;

	private GameObject mFriendNumFrame;

	private UILabel mFriendNum;

	private GameObject mOtherNumFrame;

	private UILabel mOtherNum;

	private GameObject mSoldierNumFrame;

	private UILabel mSoldierNum;

	private GameObject mStoreNumFrame;

	private UILabel mStoreNum;

	private GameObject mAllBtn;

	/// <summary>
	/// Copy of the fight team's member list, taken in Init. TeamCompare checks the live team
	/// against this copy and against mNowTeamIdx to decide whether ShowNpc must rebuild the NPCs.
	/// </summary>
	private TTeamDataType2 mNowTeam;

	private int mNowTeamIdx;

	private GameObject mChatInfoFrame;

	private GameObject mChatWhiteFrame;

	public GameObject mChatIcon;

	private GameObject mChatWord;

	public GameObject mChatLight;

	private BoxCollider mMarqueeBox;

	public static TextMesh[] mWordAy;

	public TweenPosition mTweenPos;

	private TextMesh mMarqueeText;

	private TweenPosition mMarqueeTweenPos;

	private TweenColor mMarqueeColor;

	private UISprite mFightWord;

	private UILabel mSoldierWord;

	private UISprite mKachaWord;

	private UILabel mStoreWord;

	private UILabel mFriendWord;

	private UILabel mLvWord;

	private UILabel mBackWord;

	private TextMesh mHorseLight;

	private UISprite mTitlePic;

	/// <summary>
	/// The '(+n)' label next to the stars. ShowBack fills it and RetrunBack hides it.
	/// </summary>
	private UILabel mFWPNum;

	private int mUpCount;

	private UIButtonMessage mSTABtnEvent;

	private GameObject mMainUIBtnObj;

	private UISprite mForcePic;

	private GameObject mGoWarLight;

	private UILabel mSoldierNo;

	private UISprite mKachBtnPic;

	private UISprite mWarBtnPic;

	public UISprite mRightBtnBg;

	public UISprite mRightBtn2Bg;

	private UILabel mPVPCDTimeWord;

	private GameObject mPVPBtnShine;

	public UILabel mActivityGiftTime;

	private GameObject mActivityGiftShine;

	/// <summary>
	/// Background of the activity-gift button. Its sprite name also serves as the button's mode:
	/// ShowActivityGiftBtn sets EventBtn, PVPCircleBtn or GiftBtn2, and ActivityGiftBtnEvent
	/// branches on that same name.
	/// </summary>
	public UISlicedSprite mActGiftBtnBG;

	/// <summary>
	/// A 700 by 1200 collider on this object at z -200. It stays disabled until
	/// ActivityGiftBtnEvent opens the novice teaching screen.
	/// </summary>
	public BoxCollider mActMaskBox;

	private UIButtonMessage mBannerBtn;

	/// <summary>
	/// The banner list, with one button for each web kind that is open when Init runs; its length
	/// is mBannerCount.
	/// </summary>
	private UIButtonMessage[] mBannerBtnEvent;

	private int mBannerCount;

	private int mMaxMarqueeLine;

	/// <summary>
	/// Background of the PVP button. Its 'GiftBtn' sprite marks a pending PVP award, which OpenPVP
	/// checks before it opens the PVP screen.
	/// </summary>
	public UISlicedSprite mPVPBtnPic;

	/// <summary>
	/// Init clears this flag; when it is set, OpenNovice asks the teaching screen for the award
	/// text.
	/// </summary>
	public bool bPVPAward;

	public UILabel mVersion;

	public UILabel mManID;

	private string mPvPTestRankBeginStr = "0";

	private string mPvPTestRankEndStr = "0";

	public static uint mPvPTestRankBegin;

	public static uint mPvPTestRankEnd;

	public static uint mPvPTestRankNow;

	public static bool mPvPTestWin;

	/// <summary>
	/// These debug values are typed into the OnGUI panel. Each is parsed from its string field only
	/// when its own button is pressed.
	/// </summary>
	public int mSkillEffID;

	public int mSkillModID;

	public int mBossSkillID;

	public int mBossSkillChanceID;

	public byte mBossSkillRoundID;

	/// <summary>
	/// Tapping the jewel sprite toggles this flag in debug mode; OnGUI draws nothing while it is
	/// false.
	/// </summary>
	private bool mDebugGUI;

	/// <summary>
	/// Seconds since the banner last changed; Update rotates the banner every 5 seconds.
	/// </summary>
	private float mBannerTime;

	/// <summary>
	/// The web kind the rotating banner shows. Kinds run from 8 to 12 and then 15 to 19: 13 jumps
	/// to 15 and 20 wraps to 8. That makes ten kinds, the value of mBannerMaxCount.
	/// </summary>
	private int mBannerKind;

	/// <summary>
	/// Set in Awake when any banner kind is open; while it is false, Update skips the rotation.
	/// </summary>
	private bool mAnyBannerOpen;

	private int mBannerMaxCount;

	/// <summary>
	/// Text field contents of the debug panel. OnGUI writes each field's return value back into its
	/// string every frame so that typed text persists.
	/// </summary>
	private string mSkillEff = "000";

	private string mSkillMod = "0";

	private string mBossSkill = "000";

	private string mBossSkillChance = "0000";

	private string mBossSkillRound = "0";

	private GameObject mSTAParticle;

	public UISprite mFriendHeart;

	private UILabel mRecieveFriendGreetCount;

	/// <summary>
	/// Set by SetFriendGreetNum: the number of the 50 slots whose GreetFlag mark at 50 + i is set
	/// and whose RegardFlag mark i is not.
	/// </summary>
	public int mFriendHeartNum;

	public UISlicedSprite mRightBtnNumFrame;

	public UILabel mRightBtnNumWord;

	/// <summary>
	/// A copy of the black frame placed behind the in-app web view. It is shown together with the
	/// close button when a banner opens inline.
	/// </summary>
	public GameObject mInlineWebBlock;

	public UIButtonMessage mCloseInlineWebBtn;

	private UIButtonMessage mDiamondBtnEvent;

	/// <summary>
	/// Set by DiamondBtnEvent so that OpenStore goes straight to the jewel tab; OpenStore clears
	/// it.
	/// </summary>
	private bool mIsDiamondEvent;

	private UIButtonMessage mMoneyBtnEvent;

	/// <summary>
	/// Settings loaded from DownloadSettingUI.xml in Init and saved back by OpenDownloadSettingUI.
	/// </summary>
	public DownloadSettingUI mDownloadSettingUI;

	/// <summary>
	/// One-shot flag: while it is set, OpenOther goes to the data-download page instead of the
	/// collection menu, and clears the flag.
	/// </summary>
	private bool mIsOpenDownloadSettingUI;

	private string mDownloadSettingUIXmlPath = "DownloadSettingUI.xml";

	/// <summary>
	/// The lobby's menu that screens go back to: this object.
	/// </summary>
	public GameObject mGameMenuGameObject
	{
		get { return gameObject; }
	}

	/// <summary>
	/// The friend (name card) button.
	/// </summary>
	public UIButtonMessage mCardMasterButton
	{
		get { return mFriendBtnEvnet; }
	}

	/// <summary>
	/// A screen that frees itself on leaving hands the lobby back: no screen is open any more.
	/// </summary>
	public void ReBackLRMan()
	{
		mNowUI = null;
	}

	/// <summary>
	/// The green bar's callback when such a screen has gone back to the lobby's menu.
	/// </summary>
	private void GameMenuToMain()
	{
		ShowNpc();
	}

	private void Awake()
	{
		// Awake only finds and wires objects in the prefab hierarchy. Init fills them with the
		// player's data later, and the objects it clones depend on these lookups.
		mIsSTABtn = true;
		mIsWeapChange = false;
		mFriendNumFlag = false;
		mRightBtn = this.AddComponent<UIButtonMessage>("MainUi_Title/RightBtn");
		mRightTitle = mRightBtn.GetComponent<UILabel>("Word");
		mRightBtnBg = mRightBtn.GetComponent<UISprite>("Background");
		mRightBtnBg.LocalScale(new Vector3(130f, 60f, 1f));
		mRightBtn.LocalPostion(new Vector3(180.3703f, 3.81958f, -8.950562f));
		mRightBtn.GetComponent<UISprite>("New").gameObject.SetActive(false);
		// The second right button is a copy of the first, added to MainUi_Title 115 units to the
		// left of it, and kept hidden until a screen calls for it.
		GameObject tObj = GBuild.BuildGameObject(mRightBtn.gameObject);
		gameObject.FindChild("MainUi_Title").AddChild(tObj);
		tObj.LocalScale(mRightBtn.gameObject.transform.localScale);
		tObj.LocalPostion(mRightBtn.gameObject.transform.localPosition - new Vector3(115f, 0f, 0f));
		mRightBtn2 = tObj.AddComponent<UIButtonMessage>();
		mRight2Title = tObj.GetComponent<UILabel>("Word");
		mRightBtn2Bg = tObj.GetComponent<UISprite>("Background");
		mRightBtn2Bg.spriteName = "TitleFrameBtn_0003";
		mRightBtn2Bg.LocalScale(new Vector3(130f, 60f, 1f));
		mRightBtn2.GetComponent<UISprite>("New").gameObject.SetActive(false);
		mRightBtn2.gameObject.SetActive(false);
		mGoWarLight = gameObject.FindChild("MainUi_Up/UpBtn/GoFightBtn/Light").gameObject;
		mForcePic = this.GetComponent<UISprite>("MainUi_Up/UpFrame/PlayerName/Mark");
		mMainUIBtnObj = gameObject.FindChild("MainUi_Btn_2").gameObject;
		mFWPNum = this.GetComponent<UILabel>("MainUi_Title/Word_Sort");
		mFWPNum.color = new Color(0.9254902f, 0.49803922f, 0f, 1f);
		mSoldierNo = this.GetComponent<UILabel>("MainUi_Title/Word_Array");
		mTitlePic = this.GetComponent<UISprite>("MainUi_Title/TitleBg");
		mFightWord = this.GetComponent<UISprite>("MainUi_Down/FightBtn/Word_2");
		mKachBtnPic = this.GetComponent<UISprite>("MainUi_Down/KachaBtn/BtnPic");
		mWarBtnPic = this.GetComponent<UISprite>("MainUi_Down/FightBtn/BtnPic");
		mKachaWord = this.GetComponent<UISprite>("MainUi_Down/KachaBtn/Word_2");
		mLvWord = this.GetComponent<UILabel>("MainUi_Up/UpFrame/EXP/Word_Rank");
		mLvWord.text = TUITextManager.Self.GetUIText(10007) + ":";
		mBackWord = this.GetComponent<UILabel>("MainUi_Title/BackBtn/Word");
		mBackWord.text = TUITextManager.Self.GetUIText(10009);
		mBackWord.gameObject.LocalPostion(new Vector3(6.477722f, -4.200592f, -58.65148f));
		mHorseLight = this.GetComponent<TextMesh>("MainUi_System/Word");
		TDynamicTextManager.Self.AddFont(mHorseLight);
		mHorseLight.text = TUITextManager.Self.GetUIText(200015);
		mSystemFrame = gameObject.FindChild("MainUi_System").gameObject;
		mChatInfoFrame = mSystemFrame.FindChild("InfoFrame").gameObject;
		mChatIcon = mSystemFrame.FindChild("ChatIcon").gameObject;
		mMaxMarqueeLine = 3;
		mWordAy = new TextMesh[mMaxMarqueeLine];
		mChatWord = mSystemFrame.FindChild("Word").gameObject;
		mWordAy[0] = mChatWord.GetComponent<TextMesh>();
		mWordAy[0].text = string.Empty;
		for (int i = 1; i < mMaxMarqueeLine; i++)
		{
			mWordAy[i] = GBuild.BuildGameObject(mWordAy[0].gameObject).GetComponent<TextMesh>();
			mSystemFrame.AddChild(mWordAy[i].gameObject);
			mWordAy[i].gameObject.LocalScale(Vector3.one);
		}
		mWordAy[0].gameObject.LocalPostion(new Vector3(-239.9484f, -15.55209f, 23.01641f));
		mWordAy[1].gameObject.LocalPostion(new Vector3(-239.9484f, 8.026001f, 23.01641f));
		mWordAy[2].gameObject.LocalPostion(new Vector3(-239.9484f, 31.80307f, 23.01641f));
		for (int j = 0; j < mMaxMarqueeLine; j++)
		{
			TDynamicTextManager.Self.AddFont(mWordAy[j]);
		}
		mWordAy[0].text = TUITextManager.Self.GetUIText(235047);
		mWordAy[1].text = string.Empty;
		mWordAy[2].text = string.Empty;
		mWordAy[1].gameObject.SetActive(false);
		mWordAy[2].gameObject.SetActive(false);
		// While bRecieveMsg is false, no chat line has arrived yet. Init then starts the ticker,
		// and ShowChatLine clears the upper lines on the first message.
		GManData.bRecieveMsg = false;
		// The ticker tween is added here once and kept disabled. RunMarquee starts it through
		// TweenPosition.Begin on the same object.
		mTweenPos = mWordAy[0].gameObject.AddComponent<TweenPosition>();
		mTweenPos.enabled = false;
		mTweenPos.method = UITweener.Method.Linear;
		mChatLight = gameObject.FindChild("MainUi_System/Light").gameObject;
		mBlackFrame = gameObject.FindChild("BlackFrame").gameObject;
		mBlackFrame.AddComponent<BoxCollider>().center = new Vector3(0.5f, -0.5f, 0f);
		mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, 0f));
		mAllBtn = gameObject.FindChild("MainUi_Down").gameObject;
		mEXPBar = this.GetComponent<UISlider>("MainUi_Up/UpFrame/EXP/EXPBar");
		mSTABar = this.GetComponent<UISlider>("MainUi_Up/UpFrame/STA/STABar");
		mCoinNum = this.GetComponent<UILabel>("MainUi_Up/UpFrame/Coin/Word_Coin_Num");
		mJewelNum = this.GetComponent<UILabel>("MainUi_Up/UpFrame/Jewel/Word_Jewel_Num");
		mRankNum = this.GetComponent<UILabel>("MainUi_Up/UpFrame/EXP/Word_Rank_Num");
		mSTANum = this.GetComponent<UILabel>("MainUi_Up/UpFrame/STA/Word_STA_Num");
		mTimeNum = this.GetComponent<UILabel>("MainUi_Up/UpFrame/STA/Word_Time_Num");
		mPlayerName = this.GetComponent<TextMesh>("MainUi_Up/UpFrame/PlayerName/Word_PlayerName");
		TDynamicTextManager.Self.AddFont(mPlayerName);
		mBackPicObj = gameObject.FindChild("MainUi/WhiteFrame").gameObject;
		mBackBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Title/BackBtn");
		mBackBtnEvent.FindChild("Background").localScale = new Vector3(100f, 60f, 1f);
		// The green bar tween starts disabled, so the title stays in place until ShowBack or
		// RetrunBack moves it.
		mGreenBar = this.AddComponent<TweenPosition>("MainUi_Title");
		mGreenBar.enabled = false;
		mWarBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Down/FightBtn");
		mSoldierEvent = this.AddComponent<UIButtonMessage>("MainUi_Down/SoldierBtn");
		mStarAy = new GameObject[10];
		mStarAy[0] = gameObject.FindChild("MainUi_Title/Star").gameObject;
		mTilte = this.GetComponent<UILabel>("MainUi_Title/Word_Title");
		mTilte.LocalPostion(new Vector3(-40f, 4.798859f, -60f));
		// Every button that opens a sub-screen sends OpenUI to this object and carries an MItem
		// with the handler name and the lobby state. OpenUI reads both from the clicked object.
		mWarBtnEvent.functionName = "OpenUI";
		mWarBtnEvent.target = gameObject;
		mWarBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		MItem tItem = mWarBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "WarBtnEvent";
		tItem.mLobbyState = eLobby.War;
		mSoldierEvent.functionName = "OpenUI";
		mSoldierEvent.target = gameObject;
		mSoldierEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mSoldierEvent.AddComponent<MItem>();
		tItem.mFuntionName = "SoldierBtnEvent";
		tItem.mLobbyState = eLobby.Soldier;
		mFriendBtnEvnet = gameObject.FindChild("MainUi_Down/FriendBtn").AddComponent<UIButtonMessage>();
		mFriendBtnEvnet.functionName = "OpenUI";
		mFriendBtnEvnet.target = gameObject;
		mFriendBtnEvnet.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mFriendBtnEvnet.AddComponent<MItem>();
		tItem.mFuntionName = "FriendBtnEvent";
		tItem.mLobbyState = eLobby.Friend;
		mKachaBtnEvent = gameObject.FindChild("MainUi_Down/KachaBtn").AddComponent<UIButtonMessage>();
		mKachaBtnEvent.functionName = "OpenUI";
		mKachaBtnEvent.target = gameObject;
		mKachaBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mKachaBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "KachaBtnEvent";
		tItem.mLobbyState = eLobby.Kacha;
		mOtherBtnEvent = gameObject.FindChild("MainUi_Up/UpFrame/Other/OtherBtn").AddComponent<UIButtonMessage>();
		mOtherBtnEvent.functionName = "OpenUI";
		mOtherBtnEvent.target = gameObject;
		mOtherBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mOtherBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "OtherBtnEvent";
		tItem.mLobbyState = eLobby.Other;
		mGiftBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/GiftBtn");
		mGiftBtnEvent.functionName = "OpenUI";
		mGiftBtnEvent.target = gameObject;
		mGiftBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mGiftBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "GiftBtnEvent";
		tItem.mLobbyState = eLobby.Gift;
		mGiftBtnEvent.LocalPostion(new Vector3(173.6274f, -124.1946f, 83.81359f));
		// A second gift button with the same handler, kept hidden; RightTopThreeBtn also keeps it
		// hidden.
		mGiftBtn2Event = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/GiftBtn2");
		mGiftBtn2Event.functionName = "OpenUI";
		mGiftBtn2Event.target = gameObject;
		mGiftBtn2Event.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mGiftBtn2Event.AddComponent<MItem>();
		tItem.mFuntionName = "GiftBtnEvent";
		tItem.mLobbyState = eLobby.Gift;
		mGiftBtn2Event.gameObject.SetActive(false);
		// GoFight and Retreat send ChangeWar directly and so skip OpenUI's lobby-state checks.
		// Both sit at the same spot, and RightTopThreeBtn shows only one of them per mode.
		mGoFightBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/GoFightBtn");
		mGoFightBtnEvent.LocalPostion(new Vector3(-47.29077f, -124.1946f, 83.81359f));
		mGoFightBtnEvent.target = gameObject;
		mGoFightBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mGoFightBtnEvent.functionName = "ChangeWar";
		mAttackBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/AttackBtn");
		mAttackBtnEvent.functionName = "OpenUI";
		mAttackBtnEvent.target = gameObject;
		mAttackBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mAttackBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "WarBtnEvent";
		tItem.mLobbyState = eLobby.War;
		mAttackBtnEvent.LocalPostion(new Vector3(286.585f, -124.1946f, 83.81359f));
		mRetreatBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/RetreatBtn");
		mRetreatBtnEvent.LocalPostion(new Vector3(-47.29077f, -124.1946f, 83.81359f));
		mRetreatBtnEvent.target = gameObject;
		mRetreatBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mRetreatBtnEvent.functionName = "ChangeWar";
		// PVP sends its own handler instead of OpenUI, so PVPBtnEvent makes its level check and
		// leaves the lobby state unchanged.
		mPVPBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/PVPBtn");
		mPVPBtnEvent.functionName = "PVPBtnEvent";
		mPVPBtnEvent.target = gameObject;
		mPVPBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mPVPBtnEvent.LocalPostion(new Vector3(286.585f, -124.1946f, 83.81359f));
		mPVPCDTimeWord = mPVPBtnEvent.GetComponent<UILabel>("Word_Time");
		mPVPBtnShine = mPVPBtnEvent.FindChild("Light").gameObject;
		mPVPBtnShine.SetActive(false);
		mEventBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/EventBtn");
		mEventBtnEvent.gameObject.SetActive(false);
		mStoreBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Down/StoreBtn");
		mStoreBtnEvent.functionName = "OpenUI";
		mStoreBtnEvent.target = gameObject;
		mStoreBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		tItem = mStoreBtnEvent.AddComponent<MItem>();
		tItem.mFuntionName = "StoreBtnEvent";
		tItem.mLobbyState = eLobby.Store;
		// The whole system frame is the chat button. MarqueeOriginalSize sizes its collider right
		// away, and the collider is resized whenever the frame changes size.
		mMarqueeBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_System");
		mMarqueeBox = mMarqueeBtnEvent.AddComponent<BoxCollider>();
		MarqueeOriginalSize();
		mMarqueeBtnEvent.functionName = "ChatBtnEvent";
		mMarqueeBtnEvent.target = gameObject;
		mMarqueeBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mSTABtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpFrame/STA/STABtn");
		mSTABtnEvent.functionName = "STABtnEvent";
		mSTABtnEvent.target = gameObject;
		mSTABtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		// The banner button gets a 160 by 80 collider whose center at (80, -40) places the box
		// below and to the right of the object's origin.
		mBannerBtn = this.AddComponent<UIButtonMessage>("MainUi_Up/UpBtn/Banner");
		mBannerBtn.functionName = "BannerBtnEvent";
		mBannerBtn.target = gameObject;
		mBannerBtn.trigger = UIButtonMessage.Trigger.OnClick;
		BoxCollider bannerBox = mBannerBtn.AddComponent<BoxCollider>();
		bannerBox.size = new Vector3(160f, 80f, 1f);
		bannerBox.center = new Vector3(80f, -40f, 0f);
		mBannerBtn.LocalPostion(new Vector3(-276.2026f, -76.92487f, 100.9306f));
		mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_3";
		// The activity-gift button is a copy of the PVP button, placed at x 63.6254 on the same
		// row. It gets its own handler, timer label and light, and stays hidden until
		// ShowActivityGiftBtn shows it.
		mActivityGiftBtnEvent = GBuild.BuildGameObject(mPVPBtnEvent.gameObject).GetComponent<UIButtonMessage>();
		mActivityGiftBtnEvent.name = "ActivityBtn";
		mActivityGiftBtnEvent.transform.parent = gameObject.FindChild("MainUi_Up/UpBtn");
		mActivityGiftBtnEvent.LocalScale(Vector3.one);
		mActivityGiftBtnEvent.LocalPostion(new Vector3(63.6254f, -124.1946f, 83.81359f));
		mActivityGiftBtnEvent.functionName = "ActivityGiftBtnEvent";
		mActivityGiftBtnEvent.target = gameObject;
		mActivityGiftBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mActivityGiftTime = mActivityGiftBtnEvent.GetComponent<UILabel>("Word_Time");
		mActivityGiftShine = mActivityGiftBtnEvent.FindChild("Light").gameObject;
		mActivityGiftBtnEvent.gameObject.SetActive(false);
		mActGiftBtnBG = mActivityGiftBtnEvent.GetComponent<UISlicedSprite>("Background");
		mMainWarIdx = 0;
		// The badge frames and labels on the bottom buttons are centered once here, so the
		// Set...Num methods only toggle them and set their text.
		mFightNumFrame = gameObject.FindChild("MainUi_Down/FightBtn/NumFrame").gameObject;
		mFightNum = this.GetComponent<UILabel>("MainUi_Down/FightBtn/Word_1");
		mFightNum.pivot = UIWidget.Pivot.Center;
		mFightNum.LocalPostion(new Vector3(57.61861f, 24.20834f, -17.34638f));
		mFriendNumFrame = gameObject.FindChild("MainUi_Down/FriendBtn/NumFrame").gameObject;
		mFriendNum = this.GetComponent<UILabel>("MainUi_Down/FriendBtn/Word_1");
		mFriendNum.pivot = UIWidget.Pivot.Center;
		mFriendNum.LocalPostion(new Vector3(46.66245f, 24.20834f, -17.34638f));
		mOtherNumFrame = gameObject.FindChild("MainUi_Down/KachaBtn/NumFrame").gameObject;
		mOtherNum = this.GetComponent<UILabel>("MainUi_Down/KachaBtn/Word_1");
		mOtherNum.pivot = UIWidget.Pivot.Center;
		mOtherNum.LocalPostion(new Vector3(52.77439f, 24.20834f, -17.34638f));
		mSoldierNumFrame = gameObject.FindChild("MainUi_Down/SoldierBtn/NumFrame").gameObject;
		mSoldierNum = this.GetComponent<UILabel>("MainUi_Down/SoldierBtn/Word_1");
		mSoldierNum.pivot = UIWidget.Pivot.Center;
		mSoldierNum.LocalPostion(new Vector3(55.06232f, 24.20834f, -17.34638f));
		mStoreNumFrame = gameObject.FindChild("MainUi_Down/StoreBtn/NumFrame").gameObject;
		mStoreNum = this.GetComponent<UILabel>("MainUi_Down/StoreBtn/Word_1");
		mStoreNum.pivot = UIWidget.Pivot.Center;
		mStoreNum.LocalPostion(new Vector3(51.74512f, 24.20834f, -17.34638f));
		mActMaskBox = gameObject.AddComponent<BoxCollider>();
		mActMaskBox.enabled = false;
		mActMaskBox.size = new Vector3(700f, 1200f, 1f);
		mActMaskBox.center = new Vector3(0f, 0f, -200f);
		mPVPBtnPic = mPVPBtnEvent.GetComponent<UISlicedSprite>("Background");
		// The banner rotation starts at kind 8, and the loop below tries at most ten kinds to find
		// the first open one.
		mBannerTime = 0f;
		mBannerKind = 8;
		mAnyBannerOpen = false;
		mBannerMaxCount = 10;
		for (int k = 0; k < mBannerMaxCount; k++)
		{
			// Stops at the first open kind so the rotating banner starts on it. If no kind is
			// open, mAnyBannerOpen stays false and the banner is hidden.
			if (TFileWeb.Self.IsOpen(mBannerKind))
			{
				mAnyBannerOpen = true;
				ChangeBanner();
				break;
			}
			// Example: with only kind 16 open, the loop tests 8, 9, 10, 11, 12 and 15, then stops
			// at 16, which ChangeBanner shows as Banner_11.
			mBannerKind++;
			if (mBannerKind == 13)
			{
				mBannerKind = 15;
			}
			if (mBannerKind == 20)
			{
				mBannerKind = 8;
			}
		}
		if (!mAnyBannerOpen)
		{
			mBannerBtn.gameObject.SetActive(false);
		}
		// Tapping the jewel sprite toggles the debug panel through ChgDebug, which does nothing
		// outside debug mode.
		UISprite jewelUISprite = this.GetComponent<UISprite>("MainUi_Up/UpFrame/Jewel/Jewel");
		BoxCollider boxCollider = jewelUISprite.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(1.5f, 1.5f, 1f);
		UIEventListener tUIEventListener = jewelUISprite.gameObject.AddComponent<UIEventListener>();
		tUIEventListener.onClick = ChgDebug;
		// The STA particle is wired only when the STAPlus child exists, so SetSTAParticle is
		// registered only then. The slider's change callback reruns it whenever the bar value
		// moves.
		Transform tSTA = transform.FindChild("MainUi_Up/UpFrame/STAPlus");
		if (tSTA != null)
		{
			mSTAParticle = tSTA.gameObject;
			mSTABar.onValueChange = SetSTAParticle;
		}
		// The player name area gets a 200 by 45 collider and opens the player ID info screen when
		// tapped.
		Transform tPlayerName = transform.FindChild("MainUi_Up/UpFrame/PlayerName");
		BoxCollider tPlayerNameBox = tPlayerName.gameObject.AddComponent<BoxCollider>();
		tPlayerNameBox.size = new Vector3(200f, 45f, 1f);
		mPlayerIDInfoBtnEvent = tPlayerName.gameObject.AddComponent<UIButtonMessage>();
		mPlayerIDInfoBtnEvent.target = gameObject;
		mPlayerIDInfoBtnEvent.functionName = "OnPlayerIDInfoEvent";
		mFriendHeart = this.GetComponent<UISprite>("MainUi_Down/FriendBtn/Heart");
		mRecieveFriendGreetCount = this.GetComponent<UILabel>("MainUi_Down/FriendBtn/Word_3");
		mIsDiamondEvent = false;
		// The coin counter opens the war-prize screen under the Trophy state, and the jewel
		// counter opens the store under the Store state; both go through OpenUI.
		mMoneyBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpFrame/Coin");
		mMoneyBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		mMoneyBtnEvent.target = gameObject;
		mMoneyBtnEvent.functionName = "OpenUI";
		MItem tMItem = mMoneyBtnEvent.AddComponent<MItem>();
		tMItem.mFuntionName = "WarPrizeBtnEvent";
		tMItem.mLobbyState = eLobby.Trophy;
		mDiamondBtnEvent = this.AddComponent<UIButtonMessage>("MainUi_Up/UpFrame/Jewel");
		mDiamondBtnEvent.target = gameObject;
		mDiamondBtnEvent.functionName = "OpenUI";
		tMItem = mDiamondBtnEvent.AddComponent<MItem>();
		tMItem.mFuntionName = "DiamondBtnEvent";
		tMItem.mLobbyState = eLobby.Store;
		// Gives the coin node its own 240 by 50 collider, centered on the node.
		BoxCollider tCoinBox = this.AddComponent<BoxCollider>("MainUi_Up/UpFrame/Coin");
		tCoinBox.center = new Vector3(0f, 0f, 0f);
		tCoinBox.size = new Vector3(240f, 50f, 1f);
		if (CSystem.cLanguage == "EN")
		{
			mRightTitle.LocalScale(new Vector3(30f, 30f, 1f));
			mRight2Title.LocalScale(new Vector3(30f, 30f, 1f));
			mTilte.LocalScale(new Vector3(40f, 40f, 1f));
		}
		mMarqueeText = GBuild.BuildGameObject(mWordAy[0].gameObject).GetComponent<TextMesh>();
		mMarqueeText.transform.parent = mSystemFrame.transform;
		TDynamicTextManager.Self.AddFont(mMarqueeText);
		mMarqueeText.text = string.Empty;
		mMarqueeText.gameObject.LocalScale(Vector3.one);
		mMarqueeText.gameObject.LocalPostion(new Vector3(342.026f, -15.55209f, 23.01641f));
		mMarqueeTweenPos = mMarqueeText.gameObject.GetComponent<TweenPosition>();
		mMarqueeColor = mMarqueeText.gameObject.AddComponent<TweenColor>();
		mMarqueeColor.from = new Color(1f, 1f, 1f, 1f);
		mMarqueeColor.to = new Color(1f, 0f, 1f, 1f);
		mMarqueeColor.duration = 0.7f;
		mMarqueeColor.style = UITweener.Style.PingPong;
		mMarqueeColor.enabled = false;
		mMarqueeText.gameObject.SetActive(false);
	}

	private void OnGUI()
	{
		// The debug panel is drawn only in debug mode and only after ChgDebug has switched it on.
		if (!DefineCenter.sDebugMode)
		{
			return;
		}
		if (!mDebugGUI)
		{
			return;
		}
		// Each button is drawn before its field, so a press parses the text kept from the previous
		// frame.
		if (GUI.Button(new Rect(300f, 230f, 80f, 30f), "隊長技編號"))
		{
			mSkillEffID = Convert.ToInt32(mSkillEff);
		}
		// The returned text must be stored back; otherwise typing would be lost on the next frame.
		mSkillEff = GUI.TextField(new Rect(250f, 230f, 50f, 30f), mSkillEff);
		if (GUI.Button(new Rect(300f, 260f, 80f, 30f), "隊長技效果"))
		{
			mSkillModID = Convert.ToInt32(mSkillMod);
		}
		mSkillMod = GUI.TextField(new Rect(250f, 260f, 50f, 30f), mSkillMod);
		if (GUI.Button(new Rect(300f, 310f, 80f, 30f), "魔王技能機率"))
		{
			mBossSkillChanceID = Convert.ToInt32(mBossSkillChance);
		}
		mBossSkillChance = GUI.TextField(new Rect(250f, 310f, 50f, 30f), mBossSkillChance);
		if (GUI.Button(new Rect(300f, 340f, 80f, 30f), "魔王技能回合"))
		{
			mBossSkillRoundID = Convert.ToByte(mBossSkillRound);
		}
		mBossSkillRound = GUI.TextField(new Rect(250f, 340f, 50f, 30f), mBossSkillRound);
	}

	/// <summary>
	/// Click callback from the jewel sprite's listener; it flips the panel only in debug mode.
	/// </summary>
	public void ChgDebug(GameObject iObj)
	{
		if (!DefineCenter.sDebugMode)
		{
			return;
		}
		mDebugGUI = !mDebugGUI;
	}

	/// <summary>
	/// Refreshes the header every frame. When any banner kind was open at Awake, it also rotates
	/// the banner every 5 seconds.
	/// </summary>
	public void Update()
	{
		PlayerDataInit();
		if (!mAnyBannerOpen)
		{
			return;
		}
		mBannerTime += Time.deltaTime;
		if (!(mBannerTime >= 5f))
		{
			return;
		}
		mBannerTime = 0f;
		// Advances to the next open kind, trying up to ten. With a single open kind, the tenth
		// step comes back to it, so the banner stays the same: from 16 the steps are 17, 18, 19,
		// 8, 9, 10, 11, 12, 15 and 16.
		for (int i = 0; i < mBannerMaxCount; i++)
		{
			mBannerKind++;
			if (mBannerKind == 13)
			{
				mBannerKind = 15;
			}
			if (mBannerKind == 20)
			{
				mBannerKind = 8;
			}
			if (TFileWeb.Self.IsOpen(mBannerKind))
			{
				ChangeBanner();
				break;
			}
		}
	}

	/// <summary>
	/// Maps the current kind to its banner sprite. Kinds 8 to 12 give Banner_3 and Banner_6 to
	/// Banner_9, kinds 15 to 19 give Banner_10 to Banner_14, and any other kind clears the sprite.
	/// </summary>
	public void ChangeBanner()
	{
		switch (mBannerKind)
		{
		case 8:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_3";
			break;
		case 9:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_6";
			break;
		case 10:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_7";
			break;
		case 11:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_8";
			break;
		case 12:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_9";
			break;
		case 15:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_10";
			break;
		case 16:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_11";
			break;
		case 17:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_12";
			break;
		case 18:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_13";
			break;
		case 19:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = "Banner_14";
			break;
		default:
			mBannerBtn.GetComponent<UISprite>("Banner").spriteName = string.Empty;
			break;
		}
	}

	/// <summary>
	/// Press handler: while the button is held and the player is below the castle level limit, a
	/// no-button hint showing the limit is displayed; releasing it closes the hint. Debug mode or a
	/// high enough level skips both.
	/// </summary>
	public void CastleWarPoint(GameObject iObj, bool iPress)
	{
		if (DefineCenter.sDebugMode || GManData.mPlayer.LV >= CSystem.sLimitCastleLV)
		{
			return;
		}
		if (iPress)
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.NoBtn, string.Empty, string.Empty, string.Empty, string.Format(TUITextManager.Self.GetUIText(200120), CSystem.sLimitCastleLV), null, null, false, false, true, string.Empty, null));
		}
		else
		{
			MInfoBox.Self.CloseInfoBox();
		}
	}

	/// <summary>
	/// Works like CastleWarPoint but uses the PVP level limit and its own text.
	/// </summary>
	public void PVPInfoBoxEvent(GameObject iObj, bool iPress)
	{
		if (DefineCenter.sDebugMode || GManData.mPlayer.LV >= CSystem.sLimitPVPLV)
		{
			return;
		}
		if (iPress)
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.NoBtn, string.Empty, string.Empty, string.Empty, string.Format(TUITextManager.Self.GetUIText(200129), CSystem.sLimitPVPLV), null, null, false, false, true, string.Empty, null));
		}
		else
		{
			MInfoBox.Self.CloseInfoBox();
		}
	}

	/// <summary>
	/// Strips the lobby chrome when a battle ends. The right-side buttons, chat frame, bottom
	/// buttons and back button are hidden, the lobby state is reset, and the open screen is put
	/// back and forgotten. FinishWar2 restores the lobby.
	/// </summary>
	public void FinishWar()
	{
		RightTopThreeBtn(false);
		mSystemFrame.SetActive(false);
		mAllBtn.SetActive(false);
		mBackPicObj.SetActive(false);
		mBackBtnEvent.gameObject.SetActive(false);
		TMainUIManger.sLobbyState = eLobby.None;
		if (mNowUI != null)
		{
			mNowUI.RePos();
		}
		mNowUI = null;
	}

	/// <summary>
	/// Brings the lobby back after a battle. The right buttons are shown for the current mode, the
	/// chat frame and bottom buttons return, and the NPC manager is flagged to show its buildings.
	/// </summary>
	public void FinishWar2()
	{
		ReSetUI();
		TMainUIManger.sLobbyState = eLobby.None;
		RightTopThreeBtn(true);
		if (mGiftBtnEvent.gameObject.activeSelf)
		{
			mGiftBtnEvent.LocalPostion(new Vector3(173.6274f, -124.1946f, 83.81359f));
		}
		// GoFight is shown only when mark 1 of GameMark is set.
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			mGoFightBtnEvent.gameObject.SetActive(false);
		}
		else
		{
			mGoFightBtnEvent.gameObject.SetActive(true);
		}
		mSystemFrame.SetActive(true);
		mAllBtn.SetActive(true);
		MNpcManager.mIsBulidShow = true;
		// The result is not used; the call only raises the full-box prompt when the soldier or
		// tool count is over its limit.
		CheckBoxNum();
	}

	/// <summary>
	/// Fills the lobby for the current player and clones the objects derived from those Awake
	/// found. Stars 1 to 9 are cloned only while their slot is still null.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < mStarAy.Length; i++)
		{
			if (i != 0 && mStarAy[i] == null)
			{
				mStarAy[i] = GBuild.BuildGameObject(mStarAy[0]);
				mGreenBar.AddChild(mStarAy[i]);
				mStarAy[i].LocalScale(new Vector3(26.6682f, 26.6682f, 1f));
			}
			// Stars are spaced 29.5 units apart starting at x -242.3618; star 3, for example,
			// lands at x -153.8618.
			mStarAy[i].LocalPostion(new Vector3(-242.3618f + 29.5f * i, 21.70914f, -89.89558f));
			mStarAy[i].SetActive(false);
		}
		// Snapshot of the fight team for TeamCompare.
		mNowTeam = new TTeamDataType2(GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy);
		mNowTeamIdx = GManData.mPlayer.FightTeamIDX;
		SetFightNum(false);
		SetFriendNum(GManData.mFriendAskData.Count);
		SetStoreNum(false);
		SetSoldierNum(false);
		SetOtherNum(true);
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		mBackPicObj.SetActive(false);
		gameObject.SetActive(true);
		mBackBtnEvent.gameObject.SetActive(false);
		TMainUIManger.sLobbyState = eLobby.None;
		if (mNowUI != null)
		{
			mNowUI.RePos();
		}
		mNowUI = null;
		// For the force mark, mark 3 wins over mark 4, which wins over mark 2. With none of them
		// set, the sprite keeps its prefab name.
		if (GMark.Is(GManData.mPlayer.GameMark, 3))
		{
			mForcePic.spriteName = "Mark_1";
		}
		else if (GMark.Is(GManData.mPlayer.GameMark, 4))
		{
			mForcePic.spriteName = "Mark_3";
		}
		else if (GMark.Is(GManData.mPlayer.GameMark, 2))
		{
			mForcePic.spriteName = "Mark_2";
		}
		mMainUIBtnObj.SetActive(false);
		RightTopThreeBtn(false);
		PlayerDataInit();
		CheckNewSecretMsg();
		SwitchAllBtn(false);
		mIsSTABtn = true;
		// Before any chat line has arrived, the ticker starts again from its home position after a
		// 1.5 second delay. Once lines have arrived, the frame opens at double size instead.
		if (!GManData.bRecieveMsg)
		{
			mChatIcon.SetActive(false);
			mChatLight.SetActive(false);
			mTweenPos.delay = 1.5f;
			mWordAy[0].gameObject.LocalPostion(new Vector3(-239.9484f, -15.55209f, 23.01641f));
			MarqueeOriginalSize();
			RunMarquee();
		}
		else
		{
			MarqueeDoubleSize();
		}
		mActGiftBtnBG.atlas = mPVPBtnEvent.GetComponent<UISlicedSprite>("Background").atlas;
		mActivityGiftBtnEvent.GetComponent<UILabel>("Word_Time").font = mPVPBtnEvent.GetComponent<UILabel>("Word_Time").font;
		bPVPAward = false;
		// An unclaimed PVP award shows as the GiftBtn sprite while the deadline plus mPVPAwardHour
		// hours is still after server time. OpenPVP claims the award when that sprite is set.
		if (GTool.ConverDateTime(GManData.mPVPAwardDeadline).AddHours(GManData.mPVPAwardHour) > GManData.mSeverTime.DotNETDateTime)
		{
			TMainUIManger.Self.mUI.mPVPBtnPic.spriteName = "GiftBtn";
		}
		// The version and player ID labels are copies of the title label and are hidden here;
		// OpenUI hides them as well.
		mVersion = GBuild.BuildGameObject(mTilte.gameObject).GetComponent<UILabel>();
		mVersion.transform.parent = this.FindChild("MainUi_Title");
		mVersion.LocalScale(new Vector3(30f, 30f, 0f));
		mVersion.LocalPostion(new Vector3(121.491f, -18.18837f, -28.00751f));
		mVersion.text = "(" + TUITextManager.Self.GetUIText(200462) + ":" + DefineCenter.sBundleVer + ")";
		mVersion.gameObject.SetActive(false);
		mManID = GBuild.BuildGameObject(mTilte.gameObject).GetComponent<UILabel>();
		mManID.name = "ManID";
		mManID.transform.parent = this.FindChild("MainUi_Title");
		mManID.LocalScale(new Vector3(30f, 30f, 0f));
		mManID.LocalPostion(new Vector3(146.0811f, -18.18837f, -28.00751f));
		mManID.text = "(ID:" + GManData.mPlayer.ManID.ToString() + ")";
		mManID.gameObject.SetActive(false);
		// Badge for the right title button, built from the store badge and its label and kept
		// hidden.
		mRightBtnNumFrame = GBuild.BuildGameObject(mStoreNumFrame).GetComponent<UISlicedSprite>();
		mRightBtnNumFrame.atlas = mStoreNumFrame.GetComponent<UISlicedSprite>().atlas;
		mRightBtnNumFrame.transform.parent = this.FindChild("MainUi_Title");
		mRightBtnNumFrame.LocalPostion(new Vector3(213f, 10f, -90f));
		mRightBtnNumFrame.LocalScale(mStoreNumFrame.transform.localScale);
		mRightBtnNumFrame.pivot = UIWidget.Pivot.Center;
		mRightBtnNumFrame.gameObject.SetActive(false);
		mRightBtnNumWord = GBuild.BuildGameObject(mStoreNum.gameObject).GetComponent<UILabel>();
		mRightBtnNumWord.font = mStoreNum.font;
		mRightBtnNumWord.transform.parent = this.FindChild("MainUi_Title");
		mRightBtnNumWord.LocalPostion(new Vector3(213f, 10f, -90f));
		mRightBtnNumWord.LocalScale(mStoreNum.transform.localScale);
		mRightBtnNumWord.gameObject.SetActive(false);
		// Counts the open banner kinds among 8 to 12 and 15 to 19 to size the list array.
		mBannerCount = 0;
		int tKind = 8;
		for (int j = 0; j < mBannerMaxCount; j++)
		{
			if (TFileWeb.Self.IsOpen(tKind))
			{
				mBannerCount++;
			}
			tKind++;
			if (tKind == 13)
			{
				tKind = 15;
			}
		}
		mBannerBtnEvent = new UIButtonMessage[mBannerCount];
		int k = 0;
		tKind = 8;
		// A second pass over the same ten kinds. Loop index l maps to kind l + 8 for l up to 4 and
		// to l + 10 after that. MItem.mID therefore holds the kind, which BannerListBtnEvent uses
		// to fetch the URL.
		for (int l = 0; l < mBannerMaxCount; l++)
		{
			if (TFileWeb.Self.IsOpen(tKind))
			{
				mBannerBtnEvent[k] = GBuild.BuildGameObject(mBannerBtn.gameObject).GetComponent<UIButtonMessage>();
				mBannerBtnEvent[k].transform.parent = this.FindChild("MainUi_Up/UpBtn");
				mBannerBtnEvent[k].trigger = UIButtonMessage.Trigger.OnClick;
				mBannerBtnEvent[k].target = gameObject;
				mBannerBtnEvent[k].functionName = "BannerListBtnEvent";
				if (l <= 4)
				{
					mBannerBtnEvent[k].AddComponent<MItem>().mID = l + 8;
				}
				else
				{
					mBannerBtnEvent[k].AddComponent<MItem>().mID = l + 10;
				}
				mBannerBtnEvent[k].gameObject.SetActive(false);
				mBannerBtnEvent[k].LocalScale(Vector3.one);
				// k counts only open kinds, so the list has no gaps. The first five buttons go in
				// a column at x -276.2026 and the next five at x -107.291, each 93 units below the
				// one before. Example: k 6 lands at y -169.92487 - 93 = -262.92487.
				if (k <= 4)
				{
					mBannerBtnEvent[k].LocalPostion(new Vector3(-276.2026f, -169.92487f - 93f * k, 100.9306f));
				}
				else
				{
					mBannerBtnEvent[k].LocalPostion(new Vector3(-107.291f, -169.92487f - 93f * (k - 5f), 100.9306f));
				}
				// The sprite follows the kind's position among the ten, matching ChangeBanner.
				if (l == 0)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_3";
				}
				else if (l == 1)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_6";
				}
				else if (l == 2)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_7";
				}
				else if (l == 3)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_8";
				}
				else if (l == 4)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_9";
				}
				else if (l == 5)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_10";
				}
				else if (l == 6)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_11";
				}
				else if (l == 7)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_12";
				}
				else if (l == 8)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_13";
				}
				else if (l == 9)
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = "Banner_14";
				}
				else
				{
					mBannerBtnEvent[k].GetComponent<UISprite>("Banner").spriteName = string.Empty;
					mBannerBtnEvent[k].gameObject.SetActive(false);
				}
				k++;
			}
			tKind++;
			if (tKind == 13)
			{
				tKind = 15;
			}
			if (tKind >= 20)
			{
				tKind = 8;
			}
		}
		SetFriendGreetNum();
		// The inline web view's backdrop and close button are copies of the black frame and the
		// back button. They sit in front at z -200 and -250 and stay hidden until a banner opens
		// inline.
		mInlineWebBlock = GBuild.BuildGameObject(mBlackFrame);
		mInlineWebBlock.transform.parent = transform;
		mInlineWebBlock.LocalPostion(new Vector3(-455f, 670f, -200f));
		mInlineWebBlock.LocalScale(mBlackFrame.transform.localScale);
		mCloseInlineWebBtn = GBuild.BuildGameObject(mBackBtnEvent.gameObject).GetComponent<UIButtonMessage>();
		mCloseInlineWebBtn.transform.parent = transform;
		mCloseInlineWebBtn.LocalPostion(new Vector3(0f, -425f, -250f));
		mCloseInlineWebBtn.LocalScale(new Vector3(1f, 1f, 1f));
		mCloseInlineWebBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mCloseInlineWebBtn.target = gameObject;
		mCloseInlineWebBtn.functionName = "CloseBannerInlineWebView";
		UISlicedSprite backSprite = mCloseInlineWebBtn.GetComponent<UISlicedSprite>("Background");
		backSprite.LocalScale(new Vector3(135f, 90f, 1f));
		UILabel backWord = mCloseInlineWebBtn.GetComponent<UILabel>("Word");
		backWord.text = TUITextManager.Self.GetUIText(5);
		mInlineWebBlock.SetActive(false);
		mCloseInlineWebBtn.gameObject.SetActive(false);
		mDownloadSettingUI.NeedOpen = false;
		// Download settings are read from DownloadSettingUI.xml, and the open flag is cleared so
		// that OpenOther starts on the collection menu.
		mDownloadSettingUI = XmlSaveLoad<DownloadSettingUI>.LoadXml(EXMLKind.CSV, mDownloadSettingUIXmlPath, 0);
		mIsOpenDownloadSettingUI = false;
		// Entering while the boss map is up keeps the lobby chrome hidden, as OpenLimitActivity
		// does.
		if (MLobbyMap.sNowMapState == eMap.Boss)
		{
			HideMainUIObj();
		}
	}

	private void RunMarquee()
	{
		if (mMarqueeText.gameObject.activeSelf)
		{
			return;
		}
		// From the home position at x -239.9484 the trip is 1523.77 units in 18 seconds. From the
		// right edge at x 335 it is 2098.72 units in 24.8 seconds. Both runs move at close to 84.6
		// units per second.
		if (mWordAy[0].transform.localPosition.x == 335f)
		{
			TweenPosition.Begin(mWordAy[0].gameObject, 24.8f, new Vector3(-1763.717f, -15.55209f, 23.01641f));
		}
		else
		{
			TweenPosition.Begin(mWordAy[0].gameObject, 18f, new Vector3(-1763.717f, -15.55209f, 23.01641f));
		}
		mTweenPos.callWhenFinished = "ResetMarqueePos";
		mTweenPos.eventReceiver = gameObject;
	}

	private void ResetMarqueePos()
	{
		mWordAy[0].gameObject.LocalPostion(new Vector3(335f, -15.55209f, 23.01641f));
		mTweenPos.delay = 0f;
		RunMarquee();
	}

	public void StopRunMarquee()
	{
		mChatIcon.SetActive(true);
		mChatLight.SetActive(true);
		mTweenPos.enabled = false;
		mWordAy[0].gameObject.LocalPostion(new Vector3(-239.9484f, -15.55209f, 23.01641f));
		if (TMainUIManger.sLobbyState == eLobby.None || TMainUIManger.sLobbyState == eLobby.Welcome)
		{
			MarqueeDoubleSize();
		}
	}

	public void GiftShow()
	{
		RightTopThreeBtn(true);
	}

	/// <summary>
	/// Hides the lobby and pulls back the bar and the open screen; mNowUI is kept.
	/// </summary>
	public void UnInit()
	{
		gameObject.SetActive(false);
		ReSetUI();
	}

	/// <summary>
	/// Snaps the green bar off screen without a tween and hides the open screen after its RePos;
	/// mNowUI still points at that screen afterwards.
	/// </summary>
	public void ReSetUI()
	{
		mGreenBar.LocalPostion(new Vector3(-606.2719f, 272.1047f, -39.23328f));
		if (mNowUI != null)
		{
			mNowUI.RePos();
			mNowUI.gameObject.SetActive(false);
		}
	}

	public void Free()
	{
		mNowUI = null;
		Destroy(gameObject);
	}

	/// <summary>
	/// Common click target for the lobby buttons. iObj is the clicked button and must carry an
	/// MItem.
	/// </summary>
	public void OpenUI(GameObject iObj)
	{
		// Clicks are ignored outside the lobby scene and on the Kacha map.
		if (MMapChanSys.Self.mScene != EScene.Lobby)
		{
			return;
		}
		if (MLobbyMap.sNowMapState == eMap.Kacha)
		{
			return;
		}
		// When the PVP team build screen reports a problem through CheckSoldierID, a message is
		// shown and nothing opens.
		if (TPVPTeamBuildManager.Self != null && TPVPTeamBuildManager.Self.mUI.CheckSoldierID())
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200128), string.Empty, null);
			return;
		}
		if (TSecondWarManager.Self != null && TSecondWarManager.Self.mUI.gameObject.activeSelf)
		{
			TSecondWarManager.Self.mUI.gameObject.SetActive(false);
		}
		MItem tItem = iObj.GetComponent<MItem>();
		// Clicking the button of the screen that is already open does nothing, and so does any
		// button during the Welcome or KachaRoom states.
		if (TMainUIManger.sLobbyState == tItem.mLobbyState || TMainUIManger.sLobbyState == eLobby.Welcome || TMainUIManger.sLobbyState == eLobby.KachaRoom)
		{
			return;
		}
		// From here on the switch is committed: the mask is on, the right buttons are off and the
		// bar is visible.
		MGameSys.Self.mMaskObj.SetActive(true);
		TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
		RightTopThreeBtn(false);
		mGreenBar.gameObject.SetActive(true);
		// The chat screen remembers the state it was opened from.
		if (tItem.mLobbyState == eLobby.Chat)
		{
			TChatMgr.mLastState = TMainUIManger.sLobbyState;
		}
		if (TTeamBuildManager.Self != null)
		{
			TTeamBuildManager.Self.mUI.CompareData();
		}
		if (TPVPTeamBuildManager.Self != null)
		{
			TPVPTeamBuildManager.Self.mUI.ChangeTeamFinish();
		}
		// Leaving the Soldier state sends a player-action message with no icon. This check must
		// run before sLobbyState is overwritten below.
		if (TMainUIManger.sLobbyState == eLobby.Soldier)
		{
			GMsgCommon.Send_PlayerAction_Msg(StatusIcon.None);
		}
		TMainUIManger.sLobbyState = tItem.mLobbyState;
		string funName = tItem.mFuntionName;
		if (MNpcManager.Self != null)
		{
			MNpcManager.Self.Visible(false);
		}
		// With a screen open, that screen is hidden and the bar slides out first, and the handler
		// named by funName runs as the bar's finish callback. Without an open screen, the handler
		// runs at once; SendMessage with DontRequireReceiver ignores a name that no method has.
		if (mNowUI != null)
		{
			mNowUI.UnShow();
			RetrunBack(gameObject, funName);
		}
		else
		{
			SendMessage(funName, SendMessageOptions.DontRequireReceiver);
		}
		// Once chat lines exist, the frame shrinks back to one line while a screen is open;
		// ToLobby enlarges it again.
		if (GManData.bRecieveMsg)
		{
			MarqueeOriginalSize();
		}
		mVersion.gameObject.SetActive(false);
		mManID.gameObject.SetActive(false);
		// A card package manager that is still alive gets freed in the background.
		if (TCardPackageManager.Self != null)
		{
			MGameSys.DoStartCoroutine(FreeCardPackageManager());
		}
		CloseBannerList();
		MKachaUI.mKachaMode = eKachaMode.None;
	}

	private IEnumerator FreeCardPackageManager()
	{
		yield return MGameSys.DoStartCoroutine(TCardPackageManager.Free());
	}

	/// <summary>
	/// In PvE mode this builds the main war screens; in SiegePvE mode it builds the friend select
	/// and PVP team build screens. Each set is built only while its manager's Self is null, and
	/// OpenWar opens it.
	/// </summary>
	private void WarBtnEvent()
	{
		FlurryPostMsg.DPK_CilckFightBtn();
		if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
		{
			if (TMainWarUIManager.Self == null)
			{
				StartCoroutine(BuildPVEWar());
			}
			else
			{
				OpenWar();
			}
		}
		else if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
		{
			if (TFriendSelectManager.Self == null)
			{
				StartCoroutine(BuildPVPWar());
			}
			else
			{
				OpenWar();
			}
		}
	}

	/// <summary>
	/// Toggles every banner list button, so a second tap closes the list.
	/// </summary>
	private void BannerBtnEvent()
	{
		for (int i = 0; i < mBannerCount; i++)
		{
			if (mBannerBtnEvent[i].gameObject.activeSelf)
			{
				mBannerBtnEvent[i].gameObject.SetActive(false);
			}
			else
			{
				mBannerBtnEvent[i].gameObject.SetActive(true);
			}
		}
		MKachaUI.mKachaMode = eKachaMode.None;
	}

	/// <summary>
	/// When the kind is marked inline, its URL opens inside the app together with the backdrop and
	/// close button; otherwise it opens outside. The list closes in both cases.
	/// </summary>
	private void BannerListBtnEvent(GameObject iObj)
	{
		int tKind = iObj.GetComponent<MItem>().mID;
		if (TFileWeb.Self.IsInlineOpen(tKind))
		{
			WebViewMgr.instance.OpenWebView(TFileWeb.Self.GetWebUrl(tKind), 0f, 0f, 1f, 0.84f);
			mCloseInlineWebBtn.gameObject.SetActive(true);
			mInlineWebBlock.SetActive(true);
		}
		else
		{
			GEtcetraMgr.OpenWeb(TFileWeb.Self.GetWebUrl(tKind));
		}
		CloseBannerList();
	}

	private void CloseBannerList()
	{
		for (int i = 0; i < mBannerCount; i++)
		{
			if (mBannerBtnEvent[i].gameObject.activeSelf)
			{
				mBannerBtnEvent[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Before mark 1 is set, the teaching overlay is dismissed first. If either the soldier menu
	/// manager or the soldier list manager is missing, BuildSoldier runs before OpenSoldier.
	/// </summary>
	private void SoldierBtnEvent()
	{
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			TNewbieTeachMgr.Self.mUI.UnShowNoviceTeachWithoutAnim();
		}
		if (TSoldierMenuManager.Self == null || TSoldierListManager.Self == null)
		{
			StartCoroutine(BuildSoldier());
		}
		else
		{
			OpenSoldier();
		}
	}

	private void FriendBtnEvent()
	{
		if (TFriendMenuManager.Self == null)
		{
			StartCoroutine(BuildFriend());
		}
		else
		{
			OpenFriend();
		}
	}

	/// <summary>
	/// Ignored without any message while mIsSTABtn is false.
	/// </summary>
	private void OtherBtnEvent()
	{
		if (mIsSTABtn)
		{
			if (TCollectionMenuMgr.Self == null)
			{
				StartCoroutine(BuildOther());
			}
			else
			{
				OpenOther();
			}
		}
	}

	/// <summary>
	/// Before mark 1 is set, the new-user guide's teaching UI is hidden first.
	/// </summary>
	private void KachaBtnEvent()
	{
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			MNewUserGuide.Self.HideTeachUI();
		}
		if (TKachaManager.Self == null)
		{
			MGameSys.DoStartCoroutine(BuildKacha());
		}
		else
		{
			OpenKacha();
		}
	}

	/// <summary>
	/// Before mark 1 is set, this moves the new-user guide to its wait-to-battle step 3.
	/// </summary>
	public void GiftBtnEvent()
	{
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_3;
		}
		if (TAwardManager.Self == null)
		{
			MGameSys.DoStartCoroutine(BuildAward());
		}
		else
		{
			OpenAward();
		}
	}

	private void ChatBtnEvent()
	{
		if (TChatMgr.Self == null)
		{
			StartCoroutine(BuildChat());
		}
		else
		{
			OpenChat();
		}
	}

	/// <summary>
	/// Runs only in the lobby scene, off the Kacha map and while mIsSTABtn is true. It is wired
	/// directly rather than through OpenUI, so it leaves sLobbyState unchanged.
	/// </summary>
	public void STABtnEvent()
	{
		if (MLobbyMap.sNowMapState != eMap.Kacha && MMapChanSys.Self.mScene == EScene.Lobby && mIsSTABtn)
		{
			if (TSTAInfoManager.Self == null)
			{
				StartCoroutine(BuildSTA());
			}
			else
			{
				OpenSTA();
			}
			CloseBannerList();
			MKachaUI.mKachaMode = eKachaMode.None;
		}
	}

	public void WarPrizeBtnEvent()
	{
		if (TWarPrizeManager.Self == null)
		{
			StartCoroutine(BuildWarPrize());
		}
		else
		{
			OpenWarPrize();
		}
	}

	private void StoreBtnEvent()
	{
		if (TStoreManager.Self == null)
		{
			StartCoroutine(BuildStore());
		}
		else
		{
			OpenStore();
		}
	}

	/// <summary>
	/// Below the PVP level, the level-limit box opens in PVP mode and nothing else happens.
	/// Otherwise the PVP screens are built once and opened.
	/// </summary>
	private void PVPBtnEvent()
	{
		if (GManData.mPlayer.LV < CSystem.sLimitPVPLV)
		{
			MLvEventBox.mLvMode = eLimitLvMode.PVP;
			if (MLvEventBox.Self == null)
			{
				StartCoroutine(BuildLvEvent());
			}
			else
			{
				MLvEventBox.Self.ShowLvEventUI();
			}
			return;
		}
		if (TPVPManager.Self == null)
		{
			StartCoroutine(BuildPVP());
		}
		else
		{
			OpenPVP();
		}
		CloseBannerList();
		MKachaUI.mKachaMode = eKachaMode.None;
	}

	public IEnumerator BuildLvEvent()
	{
		yield return StartCoroutine(MLvEventBox.Init());
		MLvEventBox.Self.ShowLvEventUI();
	}

	/// <summary>
	/// Requests player data, then acts on the button's sprite name. EventBtn asks the server for
	/// the world boss, PVPCircleBtn runs the cross-server PVP checks, and any other sprite opens
	/// the novice teaching screen.
	/// </summary>
	private void ActivityGiftBtnEvent()
	{
		GMsgCommon.Send_GetPlayerData_Msg(4);
		if (mActGiftBtnBG.spriteName == "EventBtn")
		{
			GMsgPVP.Send_WorldBoss_Msg(2);
		}
		else if (mActGiftBtnBG.spriteName == "PVPCircleBtn")
		{
			if (!GMsgPVP.mDSPVPIsOpen)
			{
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200753), string.Empty, null);
				return;
			}
			if (GManData.mPlayer.LV < CSystem.sLimitCrossServerPVPLV)
			{
				MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn, TUITextManager.Self.GetUIText(10037), string.Empty, string.Empty, string.Format(TUITextManager.Self.GetUIText(200728), CSystem.sLimitCrossServerPVPLV), null, null, false, true, true, string.Empty, null));
				return;
			}
			if (GManData.mPlayer.PvPTeamIDX == 0)
			{
				MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200729), TUITextManager.Self.GetUIText(200088), null);
				return;
			}
			// Between 21:05 and 21:19 server time, rule 0 sends message 5 and any other rule shows
			// the player's order and the rules. Between 21:20 and 21:29, a player with a nonzero
			// order gets the cross-server screen. At 21:25, for example, the second branch runs;
			// at other times nothing opens.
			if (GManData.mSeverTime.DotNETDateTime.Hour == 21 && (GManData.mSeverTime.DotNETDateTime.Minute >= 5 && GManData.mSeverTime.DotNETDateTime.Minute < 20))
			{
				if (MCrossServerPVPUI.mRule == 0)
				{
					GMsgPVP.Send_CrossServerPVP_Msg(5);
				}
				else
				{
					MInfoBox.Self.ShowMessage(string.Format(TUITextManager.Self.GetUIText(200730), GManData.mPlayer.DSPVP.PVPOrder.ToString(), MCrossServerPVPUI.GetRuleContent(), GMsgPVP.mWinnings), TUITextManager.Self.GetUIText(200762), null);
				}
			}
			else if (GManData.mSeverTime.DotNETDateTime.Hour == 21 && (GManData.mSeverTime.DotNETDateTime.Minute >= 20 && GManData.mSeverTime.DotNETDateTime.Minute < 30))
			{
				if (GManData.mPlayer.DSPVP.PVPOrder == 0u)
				{
					MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200732), TUITextManager.Self.GetUIText(200088), null);
					return;
				}
				if (TCrossServerPVPManager.Self == null)
				{
					StartCoroutine(BuildCrossServerPVP());
				}
				else
				{
					OpenCrossServerPVPUI();
				}
			}
		}
		else
		{
			// TConnectManager is opened here and closed at the end of OpenNovice, so its open and
			// close calls span two methods.
			mActMaskBox.enabled = true;
			TConnectManager.Self.Open(true, 1);
			if (TNoviceTeachManager.Self == null)
			{
				MGameSys.DoStartCoroutine(BuildNovice());
			}
			else
			{
				MGameSys.DoStartCoroutine(OpenNovice());
			}
		}
		CloseBannerList();
		MKachaUI.mKachaMode = eKachaMode.None;
	}

	/// <summary>
	/// Each Build coroutine opens TConnectManager, initialises its managers one after another in
	/// the order written, closes TConnectManager and then calls the matching Open method.
	/// </summary>
	private IEnumerator BuildPVP()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TPVPRankAwardManager.Init());
		yield return StartCoroutine(TPVPManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenPVP();
	}

	private IEnumerator BuildPVEWar()
	{
		yield return StartCoroutine(InitPVEWar());
		OpenWar();
	}

	/// <summary>
	/// Builds the war screens, as the power mix's material source leads there too.
	/// </summary>
	public IEnumerator InitPVEWar()
	{
		// Unlike the other builders it does not open a screen; BuildPVEWar follows it with
		// OpenWar.
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TFileWar.Init());
		yield return StartCoroutine(TFileMBonusTime.Init());
		yield return StartCoroutine(TMainWarUIManager.Init());
		yield return StartCoroutine(TSecondWarManager.Init());
		yield return StartCoroutine(TFriendHelpManager.Init());
		yield return StartCoroutine(TSoldierInfoManager.Init());
		yield return StartCoroutine(TWarConfirmManager.Init());
		TConnectManager.Self.Open(false, 1);
	}

	private IEnumerator BuildPVPWar()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TFriendSelectManager.Init());
		yield return StartCoroutine(TPVPTeamBuildManager.Init());
		yield return StartCoroutine(TSoldierListManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenWar();
	}

	private IEnumerator BuildSoldier()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TSoldierMenuManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenSoldier();
	}

	private IEnumerator BuildFriend()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TFriendMenuManager.Init());
		yield return StartCoroutine(TFriendMailManager.Init());
		yield return StartCoroutine(TFriendSearchManager.Init());
		yield return StartCoroutine(TFriendSearchEndManager.Init());
		yield return StartCoroutine(TFriendListManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenFriend();
	}

	private IEnumerator BuildChat()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TChatMgr.Init());
		TConnectManager.Self.Open(false, 1);
		OpenChat();
	}

	/// <summary>
	/// Loads the store, jewel store, VIP and secret store managers along with the STA screen.
	/// </summary>
	public IEnumerator BuildSTA()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TEnergyItemManager.Init());
		yield return MGameSys.DoStartCoroutine(TSTAInfoManager.Init());
		yield return MGameSys.DoStartCoroutine(TStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TVIPInfoManager.Init());
		yield return MGameSys.DoStartCoroutine(TSecretStoreManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenSTA();
	}

	public IEnumerator BuildWarPrize()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TWarPrizeManager.Init());
		yield return MGameSys.DoStartCoroutine(TWarPrizeDetailManager.Init());
		yield return MGameSys.DoStartCoroutine(TWarPrizeEndManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenWarPrize();
	}

	private IEnumerator BuildOther()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TCollectionMenuMgr.Init());
		yield return StartCoroutine(TSoldierBookManager.Init());
		yield return StartCoroutine(TResetManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenOther();
	}

	private IEnumerator BuildKacha()
	{
		TConnectManager.Self.Open(true, 1);
		yield return StartCoroutine(TKachaManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenKacha();
	}

	/// <summary>
	/// The payment managers depend on CSystem.AndroidCash. AndroidDebug loads all three card
	/// managers plus the jewel store and buy-point managers, AndroidGoogle loads the jewel store,
	/// TMyCardManager and buy-point managers, and AndroidHK or AndroidTW load the card managers
	/// without the jewel store. Any other version skips this part; the store, VIP, secret store,
	/// award and bonus file follow in every case.
	/// </summary>
	private IEnumerator BuildAward()
	{
		TConnectManager.Self.Open(true, 1);
		if (CSystem.AndroidCash == eStoreVersion.AndroidDebug)
		{
			yield return MGameSys.DoStartCoroutine(TNineEightXCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TDragonCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		else if (CSystem.AndroidCash == eStoreVersion.AndroidGoogle)
		{
			yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		else if (CSystem.AndroidCash == eStoreVersion.AndroidHK || CSystem.AndroidCash == eStoreVersion.AndroidTW)
		{
			yield return MGameSys.DoStartCoroutine(TNineEightXCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TDragonCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		yield return MGameSys.DoStartCoroutine(TStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TVIPInfoManager.Init());
		yield return MGameSys.DoStartCoroutine(TSecretStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TAwardManager.Init());
		yield return MGameSys.DoStartCoroutine(TFileBonus.Init());
		TConnectManager.Self.Open(false, 1);
		OpenAward();
	}

	/// <summary>
	/// Loads the same managers in the same order as BuildAward, then opens the store instead of the
	/// award screen.
	/// </summary>
	private IEnumerator BuildStore()
	{
		TConnectManager.Self.Open(true, 1);
		if (CSystem.AndroidCash == eStoreVersion.AndroidDebug)
		{
			yield return MGameSys.DoStartCoroutine(TNineEightXCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TDragonCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		else if (CSystem.AndroidCash == eStoreVersion.AndroidGoogle)
		{
			yield return MGameSys.DoStartCoroutine(TJewelStoreManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		else if (CSystem.AndroidCash == eStoreVersion.AndroidHK || CSystem.AndroidCash == eStoreVersion.AndroidTW)
		{
			yield return MGameSys.DoStartCoroutine(TNineEightXCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TMyCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TDragonCardManager.Init());
			yield return MGameSys.DoStartCoroutine(TBuyPointManager.Init());
		}
		yield return MGameSys.DoStartCoroutine(TStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TVIPInfoManager.Init());
		yield return MGameSys.DoStartCoroutine(TSecretStoreManager.Init());
		yield return MGameSys.DoStartCoroutine(TAwardManager.Init());
		yield return MGameSys.DoStartCoroutine(TFileBonus.Init());
		TConnectManager.Self.Open(false, 1);
		OpenStore();
	}

	public IEnumerator BuildNovice()
	{
		yield return MGameSys.DoStartCoroutine(TNoviceTeachManager.Init());
		yield return MGameSys.DoStartCoroutine(OpenNovice());
	}

	/// <summary>
	/// When the award timer has run out, it first sends PVP message 3. An unclaimed award, shown by
	/// the GiftBtn sprite while still inside its deadline, sends the bonus claim and stops.
	/// Otherwise message 2 is sent and the PVP screen opens.
	/// </summary>
	private void OpenPVP()
	{
		if (TPVPTime.mAwardSec <= 0.0)
		{
			GMsgPVP.Send_PVP_Msg(3, 0u, false, 0);
		}
		if (GTool.ConverDateTime(GManData.mPVPAwardDeadline).AddHours(GManData.mPVPAwardHour) > GManData.mSeverTime.DotNETDateTime && mPVPBtnPic.spriteName == "GiftBtn")
		{
			GMsgGiftBouns.Send_PVPBonus_Msg();
			return;
		}
		GMsgPVP.Send_PVP_Msg(2, 0u, true, 0);
		TPVPManager.Self.mUI.ToPVP();
	}

	/// <summary>
	/// Makes the soldier menu the open screen, shows it, pulls the bar away with no callback and
	/// points the back button at ToLobby. Dragging the menu frame stays locked until mark 1 is set.
	/// </summary>
	private void OpenSoldier()
	{
		mNowUI = TSoldierMenuManager.Self.mUI;
		TSoldierMenuManager.Self.Visible(true);
		RetrunBack(null, null);
		TMainUIManger.Self.BackBtn("ToLobby", gameObject, TUITextManager.Self.GetUIText(10002));
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			TSoldierMenuManager.Self.mUI.GetComponent<UIDraggablePanel>("Frame").enabled = false;
		}
		else
		{
			TSoldierMenuManager.Self.mUI.GetComponent<UIDraggablePanel>("Frame").enabled = true;
		}
	}

	/// <summary>
	/// A leader-power warning blocks opening, and so does a full soldier or tool box, which also
	/// puts the lobby back. Otherwise the screen for the current mode opens and becomes mNowUI.
	/// </summary>
	private void OpenWar()
	{
		if (!CheckPowerLeader())
		{
			if (!CheckBoxNum())
			{
				RightTopThreeBtn(true);
				TMainUIManger.sLobbyState = eLobby.None;
				if (MNpcManager.Self != null)
				{
					MNpcManager.Self.Visible(true);
				}
			}
			else if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
			{
				// Before mark 1 is set, the guide step is set and the war kind is forced to 1.
				if (!GMark.Is(GManData.mPlayer.GameMark, 1))
				{
					MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.Lobby_WaitToBattleStep_3;
					mNowUI = TMainWarUIManager.Self.mUI;
					TMainWarUIManager.Self.mUI.Init();
					TFileWar.sNowWarKind = 1;
					TMainWarUIManager.Self.Visible(true);
				}
				else
				{
					mNowUI = TMainWarUIManager.Self.mUI;
					TMainWarUIManager.Self.mUI.Init();
					TMainWarUIManager.Self.Visible(true);
				}
			}
			else if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
			{
				mNowUI = TFriendSelectManager.Self.mUI;
				TFriendSelectManager.Self.mUI.gameObject.SetActive(true);
				TFriendSelectManager.Self.mUI.LobbyToFriendSelect();
			}
		}
	}

	private void OpenFriend()
	{
		TFriendMenuManager.Self.mUI.gameObject.SetActive(true);
		TFriendMenuManager.Self.mUI.ToFriendMenu();
	}

	/// <summary>
	/// NPCs are hidden except on the boss map, new messages are marked as seen, and the Chat
	/// player-action message is sent.
	/// </summary>
	private void OpenChat()
	{
		MGameSys.Self.mChatRoot.SetActive(true);
		MGameSys.Self.SetInfoBox();
		TChatMgr.Self.mChatUI.gameObject.SetActive(true);
		if (MLobbyMap.sNowMapState != eMap.Boss)
		{
			MNpcManager.Self.Visible(false);
		}
		TChatMgr.Self.mChatUI.LookNewMsg();
		GMsgCommon.Send_PlayerAction_Msg(StatusIcon.Chat);
	}

	private void OpenSTA()
	{
		TSTAInfoManager.Self.mUI.gameObject.SetActive(true);
		TSTAInfoManager.Self.mUI.ToSTAInfo();
	}

	private void OpenWarPrize()
	{
		TWarPrizeManager.Self.mUI.gameObject.SetActive(true);
		TWarPrizeManager.Self.mUI.ToWarPrizeInfo();
	}

	private void OpenOther()
	{
		if (mIsOpenDownloadSettingUI)
		{
			mIsOpenDownloadSettingUI = false;
			TCollectionMenuMgr.Self.mUI.gameObject.SetActive(true);
			TCollectionMenuMgr.Self.mUI.CollectionMenuToDataDownload();
		}
		else
		{
			TCollectionMenuMgr.Self.mUI.gameObject.SetActive(true);
			TCollectionMenuMgr.Self.mUI.ToCollectionMenu();
		}
	}

	/// <summary>
	/// Applies the same full-box guard as OpenWar, without the leader-power check.
	/// </summary>
	private void OpenKacha()
	{
		if (!TMainUIManger.Self.mUI.CheckBoxNum())
		{
			RightTopThreeBtn(true);
			TMainUIManger.sLobbyState = eLobby.None;
			if (MNpcManager.Self != null)
			{
				MNpcManager.Self.Visible(true);
			}
		}
		else
		{
			TKachaManager.Self.mUI.gameObject.SetActive(true);
			TKachaManager.Self.mUI.ToKacha();
		}
	}

	private void OpenAward()
	{
		TAwardManager.Self.mUI.gameObject.SetActive(true);
		TAwardManager.Self.mUI.ToAward();
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			TAwardManager.Self.mUI.GetComponent<UIDraggablePanel>("Frame").enabled = false;
		}
		else
		{
			TAwardManager.Self.mUI.GetComponent<UIDraggablePanel>("Frame").enabled = true;
		}
	}

	/// <summary>
	/// Clears the store badge, then picks the tab: the jewel tab after a diamond tap (the flag is
	/// used once), the secret store when the Kacha mode asks for it, and the main store otherwise.
	/// </summary>
	private void OpenStore()
	{
		MyFlurry.logEvent(DefineCenter.sProductName + "商城開啟!", true);
		Debug.Log("商城開啟");
		SetStoreNum(false);
		TStoreManager.Self.mUI.gameObject.SetActive(true);
		if (mIsDiamondEvent)
		{
			TStoreManager.Self.mUI.JewelBtnEvent();
			mIsDiamondEvent = false;
		}
		else if (MKachaUI.mKachaMode == eKachaMode.SecretStore)
		{
			TStoreManager.Self.mUI.SecretBtnEvent();
		}
		else
		{
			TStoreManager.Self.mUI.ToStore();
		}
	}

	/// <summary>
	/// Hides all three ticker lines while the teaching screen is up and closes the TConnectManager
	/// that ActivityGiftBtnEvent opened.
	/// </summary>
	public IEnumerator OpenNovice()
	{
		yield return MGameSys.DoStartCoroutine(TNoviceTeachManager.Self.mUI.ShowNoviceTeach());
		if (bPVPAward)
		{
			TNoviceTeachManager.Self.mUI.SetAwardText(0, 0);
		}
		for (int tI = 0; tI < mWordAy.Length; tI++)
		{
			mWordAy[tI].gameObject.SetActive(false);
		}
		TConnectManager.Self.Open(false, 1);
	}

	/// <summary>
	/// Moves to the boss map and then hides the lobby chrome. When GetCameraColorUI reports true,
	/// IEEnabled3DCamera is started first without waiting for it.
	/// </summary>
	public IEnumerator OpenLimitActivity()
	{
		ReSetUI();
		if (TCameraColorMgr.Self.GetCameraColorUI())
		{
			MGameSys.Self.StartCoroutine(TCameraColorMgr.Self.IEEnabled3DCamera());
		}
		yield return MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Boss));
		HideMainUIObj();
	}

	/// <summary>
	/// Boss-map layout: the top bar, bottom buttons, green bar and right buttons are hidden, and
	/// the chat frame moves down to y -456.7974 and stays visible. BossBackToLobbyProcess moves it
	/// back to y -355.4789.
	/// </summary>
	public void HideMainUIObj()
	{
		this.FindChild("MainUi_Up").gameObject.SetActive(false);
		mAllBtn.SetActive(false);
		TMainUIManger.sLobbyState = eLobby.None;
		mGreenBar.gameObject.SetActive(false);
		RightTopThreeBtn(false);
		mSystemFrame.LocalPostion(new Vector3(-17.49684f, -456.7974f, -97.67616f));
		mSystemFrame.SetActive(true);
	}

	/// <summary>
	/// Target of the back button. It requests player data and hides the open screen. If the bar is
	/// still showing, it slides the bar out with ShowNpc as the callback; if the bar is already
	/// gone, it resets the state and right buttons at once.
	/// </summary>
	public void ToLobby()
	{
		GMsgCommon.Send_GetPlayerData_Msg(4, 3, true);
		mBackPicObj.SetActive(false);
		if (mNowUI != null)
		{
			mNowUI.UnShow();
		}
		if (mGreenBar.gameObject.activeSelf)
		{
			RetrunBack(gameObject, "ShowNpc");
		}
		else
		{
			TMainUIManger.sLobbyState = eLobby.None;
			RightTopThreeBtn(true);
		}
		SwitchAllBtn(true);
		mNowUI = null;
		if (GManData.bRecieveMsg)
		{
			MarqueeDoubleSize();
		}
	}

	/// <summary>
	/// Fills the title bar for a soldier and slides it in: iStar stars, '(+n)' where n counts the
	/// marks 0 to 7 set in iEMK, and 'NO.' followed by iNo. Example: iStar 3 and iNo 42 light stars
	/// 0 to 2 and show 'NO.42'. With iStar 0 only the number label is hidden, and '(+n)' keeps its
	/// last state.
	/// </summary>
	public void ShowBack(int iStar, byte iEMK, int iNo)
	{
		for (int i = 0; i < mStarAy.Length; i++)
		{
			mStarAy[i].SetActive(false);
		}
		if (iStar == 0)
		{
			mSoldierNo.gameObject.SetActive(false);
		}
		else
		{
			int tBitCount = 0;
			for (int j = 0; j < 8; j++)
			{
				if (GMark.Is(iEMK, j))
				{
					tBitCount++;
				}
			}
			mFWPNum.text = "(+" + tBitCount + ")";
			mFWPNum.gameObject.SetActive(true);
			for (int k = 0; k < iStar; k++)
			{
				mStarAy[k].SetActive(true);
			}
			mSoldierNo.text = "NO." + iNo;
			mSoldierNo.gameObject.SetActive(true);
		}
		// The bar jumps off screen and then slides in over 0.2 seconds, so it animates even if it
		// was already visible.
		mGreenBar.transform.localPosition = new Vector3(-606.2719f, 272.1047f, -39.23328f);
		TweenPosition.Begin(mGreenBar.gameObject, 0.2f, new Vector3(53.36256f, 272.1047f, -39.23328f));
	}

	/// <summary>
	/// Hides the stars and '(+n)' and slides the bar off screen in 0.2 seconds; iFunName is sent to
	/// iTarget when the slide ends. It also hides the auto-war start button of the PVP team build
	/// screen when that screen exists.
	/// </summary>
	public void RetrunBack(GameObject iTarget, string iFunName)
	{
		for (int i = 0; i < mStarAy.Length; i++)
		{
			mStarAy[i].SetActive(false);
		}
		mFWPNum.gameObject.SetActive(false);
		TweenPosition.Begin(mGreenBar.gameObject, 0.2f, new Vector3(-606.2719f, 272.1047f, -39.23328f));
		mGreenBar.eventReceiver = iTarget;
		mGreenBar.callWhenFinished = iFunName;
		if (TPVPTeamBuildManager.Self != null && TPVPTeamBuildManager.Self.mUI != null)
		{
			TPVPTeamBuildManager.Self.mUI.mStartAutoWarBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A null target hides the button. Kinds 0 and 1 pick the frame sprite, and any other kind
	/// keeps the current sprite.
	/// </summary>
	public void SetRightBtn(GameObject iTarget, string iFunName, string iTitle, int iRightBgKind)
	{
		mRightBtnBg.gameObject.SetActive(true);
		mRightBtn.GetComponent<UISprite>("New").gameObject.SetActive(false);
		if (iTarget != null)
		{
			mRightBtn.gameObject.SetActive(true);
		}
		else
		{
			mRightBtn.gameObject.SetActive(false);
		}
		mRightBtn.target = iTarget;
		mRightBtn.trigger = UIButtonMessage.Trigger.OnClick;
		mRightBtn.functionName = iFunName;
		mRightTitle.text = iTitle;
		if (iRightBgKind == 0)
		{
			mRightBtnBg.spriteName = "TitleFrameBtn_0003";
		}
		else if (iRightBgKind == 1)
		{
			mRightBtnBg.spriteName = "TitleFrameBtn_0002";
		}
	}

	/// <summary>
	/// Finish callback of the bar's slide-out. It rebuilds the NPCs when the team or a weapon
	/// changed and otherwise just shows them; in the rebuild case BuildNpc sets the state to None
	/// once it finishes.
	/// </summary>
	public void ShowNpc()
	{
		if (TeamCompare() || mIsWeapChange)
		{
			mIsWeapChange = false;
			MGameSys.DoStartCoroutine(BuildNpc());
		}
		else
		{
			if (MNpcManager.Self != null)
			{
				MNpcManager.Self.Visible(true);
			}
			TMainUIManger.sLobbyState = eLobby.None;
		}
		mGreenBar.gameObject.SetActive(false);
		RightTopThreeBtn(true);
	}

	/// <summary>
	/// On the lobby map the NPCs are rebuilt as the team; on any other map ChangeNpc is used.
	/// </summary>
	private IEnumerator BuildNpc()
	{
		TConnectManager.Self.Open(true, 1);
		if (MLobbyMap.sNowMapState == eMap.Lobby)
		{
			yield return MGameSys.DoStartCoroutine(MNpcManager.Self.ChangeTeam());
		}
		else
		{
			yield return MGameSys.DoStartCoroutine(MNpcManager.Self.ChangeNpc());
		}
		MNpcManager.Self.Visible(true);
		TMainUIManger.sLobbyState = eLobby.None;
		TConnectManager.Self.Open(false, 1);
	}

	/// <summary>
	/// Returns true when the fight team index or any member differs from the snapshot, and
	/// refreshes the snapshot when it does, so a second call in a row returns false.
	/// </summary>
	private bool TeamCompare()
	{
		TTeamDataType2 tTeamDataType = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX];
		if (GManData.mPlayer.FightTeamIDX != mNowTeamIdx)
		{
			mNowTeamIdx = GManData.mPlayer.FightTeamIDX;
			mNowTeam = new TTeamDataType2(tTeamDataType.DataAy);
			return true;
		}
		for (int i = 0; i < tTeamDataType.DataAy.Length; i++)
		{
			if (mNowTeam.DataAy[i] != tTeamDataType.DataAy[i])
			{
				mNowTeam = new TTeamDataType2(tTeamDataType.DataAy);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs every frame from Update. The EXP bar fills against the current level's EXP from
	/// TPlayerStateAddData, so 150 of 600 gives 0.25.
	/// </summary>
	public void PlayerDataInit()
	{
		uint tLvEXP = TPlayerStateAddData.Self.GetData(GManData.mPlayer.LV).EXP;
		mEXPBar.sliderValue = (float)GManData.mPlayer.EXP / (float)tLvEXP;
		mSTABar.sliderValue = (float)GManData.mPlayer.Energy / (float)GManData.mPlayer.MaxEnergy;
		mCoinNum.text = GManData.mPlayer.Money.ToString();
		mJewelNum.text = GManData.mPlayer.KeepData.Diamond.ToString();
		mRankNum.text = GManData.mPlayer.LV.ToString();
		mSTANum.text = GManData.mPlayer.Energy + "/" + GManData.mPlayer.MaxEnergy;
		mPlayerName.text = GManData.mPlayer.Name;
		// The refill timer shows only while Energy is below MaxEnergy. Seconds are padded to two
		// digits and minutes get one leading zero, so 4 minutes 7 seconds reads '04:07'.
		if (GManData.mPlayer.Energy >= GManData.mPlayer.MaxEnergy)
		{
			mTimeNum.gameObject.SetActive(false);
		}
		else
		{
			mTimeNum.gameObject.SetActive(true);
			string timeText = MGameSys.Self.mEngeryTime.mNowShowTime.Seconds.ToString();
			if (MGameSys.Self.mEngeryTime.mNowShowTime.Seconds < 10)
			{
				timeText = "0" + MGameSys.Self.mEngeryTime.mNowShowTime.Seconds;
			}
			mTimeNum.text = "0" + MGameSys.Self.mEngeryTime.mNowShowTime.Minutes + ":" + timeText;
		}
	}

	/// <summary>
	/// The fight, soldier and store badges only ever show the letter N; the flag shows or hides the
	/// frame and the label together.
	/// </summary>
	public void SetFightNum(bool iValue)
	{
		mFightNumFrame.SetActive(iValue);
		mFightNum.text = "N";
		mFightNum.gameObject.SetActive(iValue);
	}

	/// <summary>
	/// A count of 0 hides the badge; any other count is shown as a number.
	/// </summary>
	public void SetFriendNum(int iValue)
	{
		if (iValue == 0)
		{
			mFriendNumFrame.SetActive(false);
			mFriendNum.gameObject.SetActive(false);
		}
		else
		{
			mFriendNumFrame.SetActive(true);
			mFriendNum.text = iValue.ToString();
			mFriendNum.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The badge count is Edicts + FShip / 100 + SMoney / 1000 with integer division, forced to 0
	/// on the castle map. Example: 3, 250 and 4500 give 3 + 2 + 4 = 9. Counts above 99 show 'N',
	/// and 0 hides the badge even when iValue is true.
	/// </summary>
	public void SetOtherNum(bool iValue)
	{
		long tNum;
		if (MLobbyMap.sNowMapState == eMap.Castle)
		{
			tNum = 0L;
		}
		else
		{
			tNum = GManData.mPlayer.Edicts + GManData.mPlayer.FShip / 100u + GManData.mPlayer.SMoney / 1000;
		}
		mOtherNumFrame.SetActive(iValue);
		mOtherNum.gameObject.SetActive(iValue);
		if (tNum > 99)
		{
			mOtherNum.text = "N";
		}
		else if (tNum > 0)
		{
			mOtherNum.text = tNum.ToString();
		}
		else
		{
			mOtherNumFrame.SetActive(false);
			mOtherNum.gameObject.SetActive(false);
		}
	}

	public void SetSoldierNum(bool iValue)
	{
		mSoldierNumFrame.SetActive(iValue);
		mSoldierNum.text = "N";
		mSoldierNum.gameObject.SetActive(iValue);
	}

	public void SetStoreNum(bool iValue)
	{
		mStoreNumFrame.SetActive(iValue);
		mStoreNum.text = "N";
		mStoreNum.gameObject.SetActive(iValue);
	}

	/// <summary>
	/// Shows the right-side button set for the current mode, or hides all of it. PvE shows PVP,
	/// GoFight and the activity button; SiegePvE shows Attack and Retreat. In both modes a pending
	/// bonus drops the gift button in from y 196.578 to -124.1946 over 0.3 seconds, with a sound.
	/// </summary>
	public void RightTopThreeBtn(bool iValue)
	{
		if (iValue)
		{
			if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
			{
				mPVPBtnEvent.gameObject.SetActive(true);
				if (HaveBonus())
				{
					mGiftBtnEvent.LocalPostion(new Vector3(173.6274f, 196.578f, 83.81359f));
					mGiftBtnEvent.gameObject.SetActive(iValue);
					TweenPosition.Begin(mGiftBtnEvent.gameObject, 0.3f, new Vector3(173.6274f, -124.1946f, 83.81359f));
					MGameSys.DoStartCoroutine(MGameSys.Self.mMusic.PlayEffFormStream("Get_NPC.mp3"));
				}
				ShowActivityGiftBtn();
				mGiftBtn2Event.gameObject.SetActive(false);
				mEventBtnEvent.gameObject.SetActive(false);
				mGoFightBtnEvent.gameObject.SetActive(true);
				// The GoFight light shows once the player has reached the castle level.
				if (GManData.mPlayer.LV >= CSystem.sLimitCastleLV)
				{
					mGoWarLight.SetActive(true);
				}
				else
				{
					mGoWarLight.SetActive(false);
				}
				mAttackBtnEvent.gameObject.SetActive(false);
				mRetreatBtnEvent.gameObject.SetActive(false);
				mBannerBtn.gameObject.SetActive(true);
			}
			else if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
			{
				mAttackBtnEvent.gameObject.SetActive(true);
				if (HaveBonus())
				{
					mGiftBtnEvent.LocalPostion(new Vector3(173.6274f, 196.578f, 83.81359f));
					mGiftBtnEvent.gameObject.SetActive(iValue);
					TweenPosition.Begin(mGiftBtnEvent.gameObject, 0.3f, new Vector3(173.6274f, -124.1946f, 83.81359f));
					MGameSys.DoStartCoroutine(MGameSys.Self.mMusic.PlayEffFormStream("Get_NPC.mp3"));
				}
				mGiftBtn2Event.gameObject.SetActive(false);
				mPVPBtnEvent.gameObject.SetActive(false);
				mEventBtnEvent.gameObject.SetActive(false);
				mGoFightBtnEvent.gameObject.SetActive(false);
				mRetreatBtnEvent.gameObject.SetActive(true);
				mBannerBtn.gameObject.SetActive(true);
				ShowActivityGiftBtn();
				// In auto siege mode, the PVP team build screen is opened and its auto war started
				// every time these buttons are shown.
				if (PuzzleConst.SiegePvEAuto)
				{
					TPVPTeamBuildManager.Self.mUI.gameObject.SetActive(true);
					TPVPTeamBuildManager.Self.mUI.StartAutoWarEvent();
				}
			}
		}
		else if (!iValue)
		{
			mGiftBtnEvent.gameObject.SetActive(false);
			mGiftBtn2Event.gameObject.SetActive(false);
			mPVPBtnEvent.gameObject.SetActive(false);
			mEventBtnEvent.gameObject.SetActive(false);
			mGoFightBtnEvent.gameObject.SetActive(false);
			mAttackBtnEvent.gameObject.SetActive(false);
			mRetreatBtnEvent.gameObject.SetActive(false);
			mActivityGiftBtnEvent.gameObject.SetActive(false);
			mBannerBtn.gameObject.SetActive(false);
		}
		// Web kind 1 gates the banner: while that kind is closed, the banner stays hidden whatever
		// the branches above did.
		if (!TFileWeb.Self.IsOpen(1))
		{
			mBannerBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Target of GoFight and Retreat. Below the castle level, the level-limit box opens in SiegePvE
	/// mode. Otherwise PvE mode runs PVPProcess, which moves to the castle map and switches to
	/// SiegePvE, and SiegePvE mode runs PVEProcess, which returns to the lobby map and switches to
	/// PvE.
	/// </summary>
	private void ChangeWar()
	{
		if (GManData.mPlayer.LV < CSystem.sLimitCastleLV)
		{
			MLvEventBox.mLvMode = eLimitLvMode.SiegePvE;
			if (MLvEventBox.Self == null)
			{
				StartCoroutine(BuildLvEvent());
			}
			else
			{
				MLvEventBox.Self.ShowLvEventUI();
			}
			return;
		}
		ReSetUI();
		if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
		{
			MGameSys.DoStartCoroutine(PVPProcess());
		}
		else if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
		{
			MGameSys.DoStartCoroutine(PVEProcess());
		}
		CloseBannerList();
		MKachaUI.mKachaMode = eKachaMode.None;
	}

	/// <summary>
	/// After the map change, swaps the bottom buttons' sprites and rewires them. The war button now
	/// sends OpenRestWar directly, and the Kacha button opens the war prize screen under the Trophy
	/// state. PVEProcess undoes each of these changes.
	/// </summary>
	public IEnumerator PVPProcess()
	{
		if (TCameraColorMgr.Self.GetCameraColorUI())
		{
			MGameSys.Self.StartCoroutine(TCameraColorMgr.Self.IEEnabled3DCamera());
		}
		yield return MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Castle));
		TMainUIManger.sLobbyState = eLobby.None;
		MMapChanSys.Self.mMode = ePuzzleMode.SiegePvE;
		mGreenBar.enabled = false;
		mFightWord.spriteName = "BtnName_0007";
		mKachaWord.spriteName = "BtnName_0006";
		mKachBtnPic.spriteName = "BtnPic_0007";
		mWarBtnPic.spriteName = "BtnPic_0006";
		RightTopThreeBtn(true);
		mPVPBtnEvent.gameObject.SetActive(false);
		mWarBtnEvent.functionName = "OpenRestWar";
		mKachaBtnEvent.GetComponent<MItem>().mFuntionName = "WarPrizeBtnEvent";
		mKachaBtnEvent.GetComponent<MItem>().mLobbyState = eLobby.Trophy;
		SetOtherNum(true);
	}

	/// <summary>
	/// Unlike PVPProcess, it waits for the camera to be re-enabled and calls ToLobby before showing
	/// the buttons.
	/// </summary>
	public IEnumerator PVEProcess()
	{
		yield return MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Lobby));
		if (TCameraColorMgr.Self.GetCameraColorUI())
		{
			yield return MGameSys.Self.StartCoroutine(TCameraColorMgr.Self.IEEnabled3DCamera());
		}
		TMainUIManger.sLobbyState = eLobby.None;
		MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		mGreenBar.enabled = false;
		mFightWord.spriteName = "BtnName_0004";
		mKachaWord.spriteName = "BtnName_0002";
		mKachBtnPic.spriteName = "BtnPic_0004";
		mWarBtnPic.spriteName = "BtnPic_0001";
		TMainUIManger.Self.mUI.ToLobby();
		RightTopThreeBtn(true);
		mWarBtnEvent.functionName = "OpenUI";
		mKachaBtnEvent.GetComponent<MItem>().mFuntionName = "KachaBtnEvent";
		mKachaBtnEvent.GetComponent<MItem>().mLobbyState = eLobby.Kacha;
		SetOtherNum(true);
	}

	/// <summary>
	/// Undoes HideMainUIObj, then returns to the lobby map in PvE mode.
	/// </summary>
	public IEnumerator BossBackToLobbyProcess()
	{
		this.FindChild("MainUi_Up").gameObject.SetActive(true);
		mAllBtn.SetActive(true);
		mSystemFrame.LocalPostion(new Vector3(-17.49684f, -355.4789f, -97.67616f));
		yield return MGameSys.Self.StartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Lobby));
		if (TCameraColorMgr.Self.GetCameraColorUI())
		{
			yield return MGameSys.Self.StartCoroutine(TCameraColorMgr.Self.IEEnabled3DCamera());
		}
		TMainUIManger.sLobbyState = eLobby.None;
		MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		mGreenBar.enabled = false;
		TMainUIManger.Self.mUI.ToLobby();
		RightTopThreeBtn(true);
	}

	/// <summary>
	/// Builds a text naming the current main and second war from TFilePushWar, looked up by NPID.
	/// NPID 40001 shows its own message and nothing else. A PVPResetNeedDimond result of -1 shows a
	/// message without a confirm button. A result of 0 shows NPNum / PVPResetCount with a confirm
	/// button, and any other value is put into text 200194 along with that count. Both confirms
	/// call ResetWar.
	/// </summary>
	private void OpenRestWar()
	{
		int tMainWarNameID = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID).MWarNameID;
		int tSecondWarNameID = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID).SWarNameID;
		string warName = TUITextManager.Self.GetUIText(200303) + "\n" + TUITextManager.Self.GetUIText(tMainWarNameID) + "," + TUITextManager.Self.GetUIText(tSecondWarNameID) + "\n";
		if (GManData.mPlayer.NPID == 40001)
		{
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200195), string.Empty, null);
			return;
		}
		int dimand = GManData.PVPResetNeedDimond();
		if (dimand == -1)
		{
			MInfoBox.Self.ShowMessage(warName + TUITextManager.Self.GetUIText(200050), string.Empty, null);
		}
		else if (dimand == 0)
		{
			warName += TUITextManager.Self.GetUIText(200103);
			MInfoBox.Self.ShowBox(warName + "\n" + GManData.mPlayer.NPNum + "/" + GManData.PVPResetCount(), string.Empty, TUITextManager.Self.GetUIText(100001), ResetWar);
		}
		else
		{
			warName += string.Format(TUITextManager.Self.GetUIText(200194), GManData.mPlayer.NPNum + "/" + GManData.PVPResetCount(), dimand);
			MInfoBox.Self.ShowBox(warName, string.Empty, TUITextManager.Self.GetUIText(100001), ResetWar);
		}
	}

	private void ResetWar()
	{
		GMsgStore.Send_StoreBuy_Msg(6);
	}

	private void ToGame()
	{
		TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_FIGHT);
	}

	/// <summary>
	/// Grows the chat frame to 95.75 units high, centered about 23.5 units higher, so that all
	/// three lines show, and sizes the tap collider to match. The icon sits higher when a new
	/// message is waiting.
	/// </summary>
	public void MarqueeDoubleSize()
	{
		mChatInfoFrame.LocalPostion(new Vector3(17.27394f, 21.42575f, -20f));
		mChatInfoFrame.LocalScale(new Vector3(690.0001f, 95.75f, 1f));
		mMarqueeBox.size = mChatInfoFrame.transform.localScale;
		mMarqueeBox.center = mChatInfoFrame.transform.localPosition;
		if (!MChatUI.HaveNewMsg())
		{
			mChatIcon.LocalPostion(new Vector3(-294.5101f, 34.65079f, 0f));
			mChatLight.LocalPostion(new Vector3(-276.8011f, 21.24429f, -26.77392f));
		}
		else
		{
			mChatIcon.LocalPostion(new Vector3(-294.5101f, 109.63f, 0f));
			mChatLight.LocalPostion(new Vector3(-276.8011f, 96.22348f, -26.77392f));
		}
		mWordAy[1].gameObject.SetActive(true);
		mWordAy[2].gameObject.SetActive(true);
	}

	public void MarqueeOriginalSize()
	{
		mChatInfoFrame.LocalPostion(new Vector3(17.27394f, -2.084532f, -20f));
		mChatInfoFrame.LocalScale(new Vector3(690.0001f, 49.32809f, 1f));
		mMarqueeBox.size = mChatInfoFrame.transform.localScale;
		mMarqueeBox.center = mChatInfoFrame.transform.localPosition;
		if (!MChatUI.HaveNewMsg())
		{
			mChatIcon.LocalPostion(new Vector3(-294.5101f, 11.74855f, 0f));
			mChatLight.LocalPostion(new Vector3(-278.496f, 0.04059488f, -26.77391f));
		}
		else
		{
			mChatIcon.LocalPostion(new Vector3(-294.5101f, 58.29541f, 0f));
			mChatLight.LocalPostion(new Vector3(-276.8011f, 44.88889f, -26.77392f));
		}
		mWordAy[1].gameObject.SetActive(false);
		mWordAy[2].gameObject.SetActive(false);
	}

	public void CheckNewSecretMsg()
	{
		if (MChatUI.HaveNewMsg())
		{
			if (mWordAy[1].gameObject.activeSelf)
			{
				mChatIcon.LocalPostion(new Vector3(-294.5101f, 109.63f, 0f));
				mChatLight.LocalPostion(new Vector3(-276.8011f, 96.22348f, -26.77392f));
			}
			else
			{
				mChatIcon.LocalPostion(new Vector3(-294.5101f, 58.29541f, 0f));
				mChatLight.LocalPostion(new Vector3(-276.8011f, 44.88889f, -26.77392f));
			}
			mChatIcon.LocalScale(new Vector3(60f, 45f, 1f));
			mChatLight.LocalScale(new Vector3(1.5f, 1.5f, 1f));
			mChatIcon.SetActive(true);
			mChatLight.SetActive(true);
		}
		else
		{
			if (GManData.bRecieveMsg)
			{
				if (mWordAy[1].gameObject.activeSelf)
				{
					mChatIcon.LocalPostion(new Vector3(-294.5101f, 34.65079f, 0f));
					mChatLight.LocalPostion(new Vector3(-276.8011f, 21.24429f, -26.77392f));
				}
				else
				{
					mChatIcon.LocalPostion(new Vector3(-294.5101f, 11.74855f, 0f));
					mChatLight.LocalPostion(new Vector3(-278.496f, 0.04059488f, -26.77391f));
				}
				mChatIcon.SetActive(true);
				mChatLight.SetActive(true);
			}
			else
			{
				mChatIcon.SetActive(false);
				mChatLight.SetActive(false);
			}
			mChatIcon.LocalScale(new Vector3(40f, 30f, 1f));
			mChatLight.LocalScale(new Vector3(1f, 1f, 1f));
		}
	}

	/// <summary>
	/// True when the gift flag is set or when any bonus row's current level target is met. The last
	/// three rows are never checked, and rows whose GetBonusLevel is negative are skipped; with
	/// fewer than three rows the loop does not run.
	/// </summary>
	private bool HaveBonus()
	{
		if (GManData.mIsGift)
		{
			return true;
		}
		int tRowCount = TFileBonus.Self.mData.Count - 3;
		for (int i = 0; i < tRowCount; i++)
		{
			TFileBonusPrizeDataC tData = TFileBonus.Self.mData.Items(i);
			int bonusLevel = MAwardUI.GetBonusLevel(tData);
			if (bonusLevel < 0)
			{
				continue;
			}
			// Most kinds are met at or above RValue. Kinds 5 and 11 to 14 need the value strictly
			// above it, kind 9 never counts, and kind 15 checks mark 2 of EverMark. Example: kind
			// 3 with RValue 20 is met at LV 20, while kind 5 with RValue 10 needs NFID 11.
			switch (tData.RKind)
			{
			case 1u:
				if (GManData.mPlayer.ADay < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 2u:
				if (GManData.mPlayer.CDay < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 3u:
				if (GManData.mPlayer.LV < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 4u:
				if (GManData.mPlayer.KeepData.AddDia < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 5u:
				if (GManData.mPlayer.NFID <= tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 6u:
				if (GManData.mPlayer.KeepData.VIP < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 7u:
				if (GManData.mPlayer.NowFNum < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 8u:
				if (GManData.SCollectNum() < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 9u:
				continue;
			case 10u:
				if (GManData.mPlayer.Reputation < tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 11u:
				if (GManData.mPlayer.NPID <= tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 12u:
				if (GManData.mPlayer.SPID <= tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 13u:
				if (GManData.mPlayer.HPID <= tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 14u:
				if (GManData.mPlayer.HPID <= tData.ItemAy[bonusLevel].RValue)
				{
				}
				else
				{
					return true;
				}
				continue;
			case 15u:
				if (GMark.Is(GManData.mPlayer.KeepData.EverMark, 2))
				{
					return true;
				}
				continue;
			}
		}
		return false;
	}

	public void SwitchAllBtn(bool iSwitch)
	{
		mAllBtn.SetActive(iSwitch);
		mSystemFrame.SetActive(iSwitch);
	}

	/// <summary>
	/// Does nothing until the chat manager and its UI exist.
	/// </summary>
	public void ToChatUI()
	{
		if (TChatMgr.Self == null)
		{
			return;
		}
		if (TChatMgr.Self.mChatUI == null)
		{
			return;
		}
		TChatMgr.Self.mChatUI.gameObject.SetActive(true);
		TChatMgr.Self.mChatUI.ToChatUI();
	}

	/// <summary>
	/// Returns true, and shows a message, when a team's total GVR exceeds LeadPower; players
	/// without mark 1 are never checked. Team entries are 1-based indexes into ItemAy, with 0
	/// marking an empty slot.
	/// </summary>
	public bool CheckPowerLeader()
	{
		if (!GMark.Is(GManData.mPlayer.GameMark, 1))
		{
			return false;
		}
		bool result = false;
		bool bPvP = false;
		string tString = string.Empty;
		int tPower = 0;
		for (int i = 0; i < GManData.mPlayer.TeamDataAy.Length; i++)
		{
			tPower = 0;
			for (int j = 0; j < GManData.mPlayer.TeamDataAy[i].DataAy.Length; j++)
			{
				if (GManData.mPlayer.TeamDataAy[i].DataAy[j] != 0)
				{
					TSaveItem tItem = GManData.mPlayer.ItemAy[GManData.mPlayer.TeamDataAy[i].DataAy[j] - 1];
					TFileMonsterDataC tMonster = TFileMonster.Self.mMonster.FindData(tItem.ID);
					tPower += tMonster.GVR;
				}
			}
			// Example: with LeadPower 50 and the second team at 20 + 20 + 15 = 55, text 200229
			// followed by '2,' is appended.
			if (tPower > GManData.mPlayer.LeadPower)
			{
				tString = tString + TUITextManager.Self.GetUIText(200229) + (i + 1) + ",";
				result = true;
			}
		}
		// Below the castle level only the fight teams count, and the message leads to the normal
		// team build.
		if (GManData.mPlayer.LV < CSystem.sLimitCastleLV)
		{
			if (result)
			{
				MInfoBox.Self.ShowMessage(tString + TUITextManager.Self.GetUIText(200131), string.Empty, ToTeamBuildForPowerLeader);
			}
			return result;
		}
		// Step 0 checks PvPTeam, step 1 PvPTeam2 and step 2 PvPTeam3, and the DBattleTeam check
		// follows. If any of these is over the limit, the message leads to the PVP team build
		// instead.
		for (int k = 0; k < 3; k++)
		{
			ushort[] tTeam;
			if (k == 1)
			{
				tTeam = GManData.mPlayer.PvPTeam2;
			}
			else if (k == 2)
			{
				tTeam = GManData.mPlayer.PvPTeam3;
			}
			else
			{
				tTeam = GManData.mPlayer.PvPTeam;
			}
			tPower = 0;
			for (int l = 0; l < tTeam.Length; l++)
			{
				if (tTeam[l] != 0)
				{
					TSaveItem tItem = GManData.mPlayer.ItemAy[tTeam[l] - 1];
					TFileMonsterDataC tMonster = TFileMonster.Self.mMonster.FindData(tItem.ID);
					tPower += tMonster.GVR;
				}
			}
			if (tPower > GManData.mPlayer.LeadPower)
			{
				tString = tString + TUITextManager.Self.GetUIText(200216) + ",";
				result = true;
				bPvP = true;
			}
		}
		tPower = 0;
		for (int m = 0; m < GManData.mPlayer.DBattleTeam.Length; m++)
		{
			if (GManData.mPlayer.DBattleTeam[m] != 0)
			{
				TSaveItem tItem = GManData.mPlayer.ItemAy[GManData.mPlayer.DBattleTeam[m] - 1];
				TFileMonsterDataC tMonster = TFileMonster.Self.mMonster.FindData(tItem.ID);
				tPower += tMonster.GVR;
			}
		}
		if (tPower > GManData.mPlayer.LeadPower)
		{
			tString = tString + TUITextManager.Self.GetUIText(200217) + ",";
			result = true;
			bPvP = true;
		}
		if (result)
		{
			if (bPvP)
			{
				MInfoBox.Self.ShowMessage(tString + TUITextManager.Self.GetUIText(200131), string.Empty, ToPVPTeamBuildForPowerLeader);
			}
			else
			{
				MInfoBox.Self.ShowMessage(tString + TUITextManager.Self.GetUIText(200131), string.Empty, ToTeamBuildForPowerLeader);
			}
		}
		return result;
	}

	/// <summary>
	/// Message callback: closes any open screen, sets the Soldier state and opens the soldier
	/// menu's team build, building the menu first if needed.
	/// </summary>
	public void ToTeamBuildForPowerLeader()
	{
		if (mNowUI != null)
		{
			mNowUI.UnShow();
			RetrunBack(null, string.Empty);
		}
		TMainUIManger.sLobbyState = eLobby.Soldier;
		if (TSoldierMenuManager.Self != null)
		{
			TSoldierMenuManager.Self.mObj.SetActive(true);
			TSoldierMenuManager.Self.mUI.TeamBuildBtnEvent();
		}
		else
		{
			MGameSys.DoStartCoroutine(BuildTeamBuild());
		}
	}

	private IEnumerator BuildTeamBuild()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierMenuManager.Init());
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TSoldierMenuManager.Self.mUI.TeamBuildBtnEvent();
	}

	/// <summary>
	/// Works like ToTeamBuildForPowerLeader but opens the PVP team build.
	/// </summary>
	public void ToPVPTeamBuildForPowerLeader()
	{
		if (mNowUI != null)
		{
			mNowUI.UnShow();
			RetrunBack(null, string.Empty);
		}
		TMainUIManger.sLobbyState = eLobby.Soldier;
		if (TSoldierMenuManager.Self != null)
		{
			TSoldierMenuManager.Self.mObj.SetActive(true);
			TSoldierMenuManager.Self.mUI.PVPTeamBuildBtnEvent();
		}
		else
		{
			MGameSys.DoStartCoroutine(BuildPVPTeamBuild());
		}
	}

	private IEnumerator BuildPVPTeamBuild()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierMenuManager.Init());
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TSoldierMenuManager.Self.mUI.PVPTeamBuildBtnEvent();
	}

	/// <summary>
	/// Returns false and shows a prompt when soldiers exceed their box count, checked before tools;
	/// counts equal to the maximum pass.
	/// </summary>
	public bool CheckBoxNum()
	{
		if (GManData.mNowItemNum > GManData.mMaxItemNum)
		{
			ShowSoldierBox();
			return false;
		}
		if (GManData.mNowEItemNum > GManData.mMaxEItemNum)
		{
			ShowToolBox();
			return false;
		}
		return true;
	}

	public void ShowSoldierBox()
	{
		ShowSoldierBox(null);
	}

	/// <summary>
	/// At the purchase limit, both buttons lead to the soldier list. Below it, the first button
	/// buys box space and the second opens the list. iEvent runs after either handler; a null
	/// iEvent leaves the handler unchanged, since adding null to a delegate returns the other
	/// delegate.
	/// </summary>
	public void ShowSoldierBox(TOnEvent iEvent)
	{
		if (GManData.mPlayer.KeepData.BuyBoxNum >= CSystem.sItemBuyLimit)
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty, string.Format(TUITextManager.Self.GetUIText(200136), GManData.SLatticeNeedDimand()).ToNewline(30), new TOnEvent(ToSoldierList) + iEvent, new TOnEvent(ToSoldierList) + iEvent, true, true, true, string.Empty, null));
		}
		else
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty, string.Format(TUITextManager.Self.GetUIText(200135), GManData.SLatticeNeedDimand()).ToNewline(30), new TOnEvent(BuyBox) + iEvent, new TOnEvent(ToSoldierList) + iEvent, true, true, true, string.Empty, null));
		}
	}

	public void ShowToolBox()
	{
		ShowToolBox(null);
	}

	/// <summary>
	/// Tool version of ShowSoldierBox, with its own limit, texts and store item.
	/// </summary>
	public void ShowToolBox(TOnEvent iEvent)
	{
		if (GManData.mPlayer.KeepData.BuyEBoxNum >= CSystem.sEItemBuyLimit)
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty, string.Format(TUITextManager.Self.GetUIText(200137), GManData.ELatticeNeedDimand()).ToNewline(30), new TOnEvent(ToToolList) + iEvent, new TOnEvent(ToToolList) + iEvent, true, true, true, string.Empty, null));
		}
		else
		{
			MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.TwoBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), string.Empty, string.Format(TUITextManager.Self.GetUIText(200134), GManData.ELatticeNeedDimand()).ToNewline(30), new TOnEvent(BuyEBox) + iEvent, new TOnEvent(ToToolList) + iEvent, true, true, true, string.Empty, null));
		}
	}

	private void BuyBox()
	{
		GMsgStore.Send_StoreBuy_Msg(3);
	}

	private void BuyEBox()
	{
		GMsgStore.Send_StoreBuy_Msg(4);
	}

	/// <summary>
	/// Ignored on the Kacha map. It closes any screen, hides the NPCs and right buttons and opens
	/// the soldier menu on the power mix page; the chat frame shrinks to one line.
	/// </summary>
	private void ToSoldierList()
	{
		if (MLobbyMap.sNowMapState == eMap.Kacha)
		{
			return;
		}
		if (mNowUI != null)
		{
			mNowUI.UnShow();
			RetrunBack(null, string.Empty);
		}
		if (MNpcManager.Self != null)
		{
			MNpcManager.Self.Visible(false);
		}
		RightTopThreeBtn(false);
		TMainUIManger.sLobbyState = eLobby.Soldier;
		if (TSoldierMenuManager.Self != null)
		{
			TSoldierMenuManager.Self.mObj.SetActive(true);
			TSoldierMenuManager.Self.mUI.PowerMixBtnEvent();
		}
		else
		{
			MGameSys.DoStartCoroutine(BuildSoldierList());
		}
		MarqueeOriginalSize();
	}

	private IEnumerator BuildSoldierList()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierMenuManager.Init());
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TSoldierMenuManager.Self.mUI.PowerMixBtnEvent();
	}

	/// <summary>
	/// Works like ToSoldierList but opens the tool page and leaves the chat frame size unchanged.
	/// </summary>
	private void ToToolList()
	{
		if (MLobbyMap.sNowMapState == eMap.Kacha)
		{
			return;
		}
		if (mNowUI != null)
		{
			mNowUI.UnShow();
			RetrunBack(null, string.Empty);
		}
		if (MNpcManager.Self != null)
		{
			MNpcManager.Self.Visible(false);
		}
		RightTopThreeBtn(false);
		TMainUIManger.sLobbyState = eLobby.Soldier;
		if (TSoldierMenuManager.Self != null)
		{
			TSoldierMenuManager.Self.mObj.SetActive(true);
			TSoldierMenuManager.Self.mUI.ToolBtnEvent();
		}
		else
		{
			MGameSys.DoStartCoroutine(BuildToolList());
		}
	}

	private IEnumerator BuildToolList()
	{
		yield return MGameSys.DoStartCoroutine(TSoldierMenuManager.Init());
		TSoldierMenuManager.Self.mObj.SetActive(true);
		TSoldierMenuManager.Self.mUI.ToolBtnEvent();
	}

	/// <summary>
	/// Formats '00:mm:ss' with both fields padded to two digits: (5, 7) gives '00:05:07' and (12,
	/// 30) gives '00:12:30'. The light shows only at 0 minutes 0 seconds.
	/// </summary>
	public void SetPVPCDTime(byte iMinute, byte iSecond)
	{
		string text = "00:";
		if (iMinute > 9)
		{
			text += iMinute;
		}
		else
		{
			text = text + "0" + iMinute;
		}
		text += ":";
		if (iSecond > 9)
		{
			text += iSecond;
		}
		else
		{
			text = text + "0" + iSecond;
		}
		mPVPCDTimeWord.text = text;
		if (iMinute == 0 && iSecond == 0)
		{
			mPVPBtnShine.SetActive(true);
		}
		else
		{
			mPVPBtnShine.SetActive(false);
		}
	}

	/// <summary>
	/// Skipped while the button is hidden. It uses the same format as SetPVPCDTime, and the light
	/// follows TActivityGiftTime.bTimeZero. Evening shows the time and Evaluate hides it;
	/// LimitActivity shows it only inside the 11.5 to 13 or 19.5 to 21 windows while the sprite is
	/// GiftBtn2.
	/// </summary>
	public void SetActivityGiftTime(byte iMinute, byte iSecond)
	{
		if (!mActivityGiftBtnEvent.gameObject.activeSelf)
		{
			return;
		}
		string text = "00:";
		if (iMinute > 9)
		{
			text += iMinute;
		}
		else
		{
			text = text + "0" + iMinute;
		}
		text += ":";
		if (iSecond > 9)
		{
			text += iSecond;
		}
		else
		{
			text = text + "0" + iSecond;
		}
		mActivityGiftTime.text = text;
		if (TActivityGiftTime.bTimeZero)
		{
			mActivityGiftShine.SetActive(true);
		}
		else
		{
			mActivityGiftShine.SetActive(false);
		}
		if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evening)
		{
			if (!mActivityGiftTime.gameObject.activeSelf)
			{
				mActivityGiftTime.gameObject.SetActive(true);
			}
		}
		else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
		{
			if (mActivityGiftTime.gameObject.activeSelf)
			{
				mActivityGiftTime.gameObject.SetActive(false);
			}
		}
		else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
		{
			if ((TActivityGiftTime.mActTime >= 11.5f && TActivityGiftTime.mActTime <= 13f) || (TActivityGiftTime.mActTime >= 19.5f && TActivityGiftTime.mActTime <= 21f))
			{
				if (mActGiftBtnBG.spriteName == "GiftBtn2")
				{
					if (!mActivityGiftTime.gameObject.activeSelf)
					{
						mActivityGiftTime.gameObject.SetActive(true);
					}
				}
				else if (mActivityGiftTime.gameObject.activeSelf)
				{
					mActivityGiftTime.gameObject.SetActive(false);
				}
			}
			else if (mActivityGiftTime.gameObject.activeSelf)
			{
				mActivityGiftTime.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets the button's sprite, and with it the action ActivityGiftBtnEvent will take. The button
	/// is hidden in SiegePvE mode, and Evening and Evaluate use GiftBtn2.
	/// </summary>
	public void ShowActivityGiftBtn()
	{
		if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
		{
			if (mActivityGiftBtnEvent.gameObject.activeSelf)
			{
				mActivityGiftBtnEvent.gameObject.SetActive(false);
			}
		}
		else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evening)
		{
			if (mActGiftBtnBG.spriteName != "GiftBtn2")
			{
				mActGiftBtnBG.spriteName = "GiftBtn2";
			}
			if (!mActivityGiftBtnEvent.gameObject.activeSelf)
			{
				mActivityGiftBtnEvent.gameObject.SetActive(true);
			}
		}
		else if (TActivityGiftTime.GetAwardMode() == eAwardMode.Evaluate)
		{
			if (mActGiftBtnBG.spriteName != "GiftBtn2")
			{
				mActGiftBtnBG.spriteName = "GiftBtn2";
			}
			if (!mActivityGiftBtnEvent.gameObject.activeSelf)
			{
				mActivityGiftBtnEvent.gameObject.SetActive(true);
			}
		}
		else if (TActivityGiftTime.GetAwardMode() == eAwardMode.LimitActivity)
		{
			// In the 11.5 to 13 window, DayMark mark 0 picks EventBtn over GiftBtn2; in the 19.5
			// to 21 window, mark 1 does. For example, mActTime 12 with mark 0 set gives EventBtn.
			if (TActivityGiftTime.mActTime >= 11.5f && TActivityGiftTime.mActTime < 13f)
			{
				if (GMark.Is(GManData.mPlayer.DayMark, 0))
				{
					if (mActGiftBtnBG.spriteName != "EventBtn")
					{
						mActGiftBtnBG.spriteName = "EventBtn";
					}
				}
				else if (mActGiftBtnBG.spriteName != "GiftBtn2")
				{
					mActGiftBtnBG.spriteName = "GiftBtn2";
				}
				if (!mActivityGiftBtnEvent.gameObject.activeSelf)
				{
					mActivityGiftBtnEvent.gameObject.SetActive(true);
				}
			}
			else if (TActivityGiftTime.mActTime >= 19.5f && TActivityGiftTime.mActTime < 21f)
			{
				if (GMark.Is(GManData.mPlayer.DayMark, 1))
				{
					if (mActGiftBtnBG.spriteName != "EventBtn")
					{
						mActGiftBtnBG.spriteName = "EventBtn";
					}
				}
				else if (mActGiftBtnBG.spriteName != "GiftBtn2")
				{
					mActGiftBtnBG.spriteName = "GiftBtn2";
				}
				if (!mActivityGiftBtnEvent.gameObject.activeSelf)
				{
					mActivityGiftBtnEvent.gameObject.SetActive(true);
				}
			}
			else if (GManData.mSeverTime.DotNETDateTime.Hour == 21 && (GManData.mSeverTime.DotNETDateTime.Minute >= 5 && GManData.mSeverTime.DotNETDateTime.Minute < 30))
			{
				if (!GMsgPVP.mDSPVPIsOpen)
				{
					if (mActivityGiftBtnEvent.gameObject.activeSelf)
					{
						mActivityGiftBtnEvent.gameObject.SetActive(false);
					}
				}
				else
				{
					if (mActGiftBtnBG.spriteName != "PVPCircleBtn")
					{
						mActGiftBtnBG.spriteName = "PVPCircleBtn";
					}
					if (!mActivityGiftBtnEvent.gameObject.activeSelf)
					{
						mActivityGiftBtnEvent.gameObject.SetActive(true);
					}
				}
			}
			else if (DefineCenter.sWorldBossTest)
			{
				mActivityGiftTime.gameObject.SetActive(false);
				if (mActGiftBtnBG.spriteName != "EventBtn")
				{
					mActGiftBtnBG.spriteName = "EventBtn";
				}
				if (!mActivityGiftBtnEvent.gameObject.activeSelf)
				{
					mActivityGiftBtnEvent.gameObject.SetActive(true);
				}
			}
			else if (mActivityGiftBtnEvent.gameObject.activeSelf)
			{
				mActivityGiftBtnEvent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Slider callback; iValue is not read. The particle shows when Energy is 15 or less.
	/// </summary>
	private void SetSTAParticle(float iValue)
	{
		if (GManData.mPlayer.Energy > 15)
		{
			mSTAParticle.SetActive(false);
		}
		else
		{
			mSTAParticle.SetActive(true);
		}
	}

	private void OnPlayerIDInfoEvent()
	{
		if (TPlayerIDInfoManager.Self == null)
		{
			MGameSys.DoStartCoroutine(BuildPlayerIDInfo());
		}
		else
		{
			TPlayerIDInfoManager.Self.mUI.Show();
		}
	}

	private IEnumerator BuildPlayerIDInfo()
	{
		yield return MGameSys.DoStartCoroutine(TPlayerIDInfoManager.Init());
		TPlayerIDInfoManager.Self.mUI.Show();
	}

	/// <summary>
	/// Skipped when either flag array or either widget is missing. Counts i from 0 to 49 where
	/// GreetFlag mark 50 + i is set and RegardFlag mark i is not; the heart and label show only for
	/// a nonzero count.
	/// </summary>
	public void SetFriendGreetNum()
	{
		if (GManData.mPlayer.GreetFlag == null || GManData.mPlayer.RegardFlag == null || mFriendHeart == null || mRecieveFriendGreetCount == null)
		{
			return;
		}
		mFriendHeartNum = 0;
		for (int i = 0; i < 50; i++)
		{
			if (GMark.Is(GManData.mPlayer.GreetFlag, 50 + i) && !GMark.Is(GManData.mPlayer.RegardFlag, i))
			{
				mFriendHeartNum++;
			}
		}
		mRecieveFriendGreetCount.text = mFriendHeartNum.ToString();
		if (mFriendHeartNum == 0)
		{
			mFriendHeart.gameObject.SetActive(false);
			mRecieveFriendGreetCount.gameObject.SetActive(false);
		}
		else
		{
			mFriendHeart.gameObject.SetActive(true);
			mRecieveFriendGreetCount.gameObject.SetActive(true);
		}
	}

	private void CloseBannerInlineWebView()
	{
		WebViewMgr.instance.CloseWebView();
		mInlineWebBlock.SetActive(false);
		mCloseInlineWebBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the store from the jewel counter; the flag makes OpenStore show the jewel tab.
	/// </summary>
	private void DiamondBtnEvent()
	{
		mIsDiamondEvent = true;
		StoreBtnEvent();
	}

	/// <summary>
	/// Marks the settings as needing the download page, opens Other through OpenUI and then saves
	/// the settings. OpenUI ignores the call outside the lobby or when Other is already the state,
	/// but the XML is saved even then.
	/// </summary>
	public void OpenDownloadSettingUI()
	{
		mDownloadSettingUI.NeedOpen = true;
		mIsOpenDownloadSettingUI = true;
		OpenUI(mOtherBtnEvent.gameObject);
		XmlSaveLoad<DownloadSettingUI>.SaveXML(EXMLKind.CSV, mDownloadSettingUIXmlPath, mDownloadSettingUI, 0);
	}

	public IEnumerator OpenClearRewardUI()
	{
		yield return MGameSys.DoStartCoroutine(TClearRewardManager.Init());
		yield return MGameSys.DoStartCoroutine(TClearRewardManager.Free());
		MNpcManager.Self.Visible(true);
		GMsgWar.mQuickRaid = false;
	}

	public void PowerMixProToYYWar()
	{
		// With the state set to War, OpenUI ignores the war buttons while this list is up, because
		// it returns when the state already matches.
		TMainUIManger.sLobbyState = eLobby.War;
		// The war ID of the source Go took chooses the YY war, and its MWN is 1-based.
		MFindSourceUI aUI = TFindSourceManager.Self.mUI;
		TFileYYWarDataC tYYWar = TFileYYWar.Self.FindWar(aUI.GetMaterialData().WarID[aUI.GetWarSourceIdx()]);
		TSecondWarManager.Self.Show(TFileYYWar.Self.mWarIDAy[0].War[tYYWar.MWN - 1].SecondWarAy, TUITextManager.Self.GetUIText(10268), 3);
	}

	public void PowerMixProToSpecilWar()
	{
		// Puts the main war screen in its Specil state before running the normal war button path.
		TMainUIManger.sLobbyState = eLobby.War;
		TMainWarUIManager.Self.mUI.mNowState = eWarState.Specil;
		WarBtnEvent();
	}

	public IEnumerator BuildCrossServerPVP()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TPVPRankAwardManager.Init());
		yield return MGameSys.DoStartCoroutine(TCrossServerPVPManager.Init());
		TConnectManager.Self.Open(false, 1);
		OpenCrossServerPVPUI();
	}

	public void OpenCrossServerPVPUI()
	{
		GMsgPVP.Send_CrossServerPVP_Msg(2, 0, true, 0);
		TCrossServerPVPManager.Self.mUI.ToCrossServerPVP();
	}

	public void ShowImportantMsg(string iString)
	{
		if (MLobbyMap.sNowMapState != eMap.Lobby)
		{
			return;
		}
		if (mMarqueeText == null || mMarqueeTweenPos == null || mMarqueeColor == null)
		{
			return;
		}
		if (mWordAy[0] != null)
		{
			mWordAy[0].gameObject.SetActive(false);
		}
		int big5Len = iString.GetBig5Len();
		mMarqueeText.gameObject.LocalPostion(new Vector3(342.026f, -15.55209f, 43.01641f));
		mMarqueeText.text = iString;
		mMarqueeText.gameObject.SetActive(true);
		TweenPosition.Begin(mMarqueeText.gameObject, 7f + 0.11f * big5Len, new Vector3(-323.1282f - 10f * big5Len, -15.55209f, 23.01641f));
		mMarqueeColor.enabled = true;
		mMarqueeTweenPos.callWhenFinished = "FinishImportantMsg";
		mMarqueeTweenPos.eventReceiver = gameObject;
	}

	/// <summary>
	/// An arrived chat line goes on line 0 and the older ones move up; the first stops the ticker
	/// and lights the chat icon. A System line also scrolls as the important message.
	/// </summary>
	public void ShowChatLine(TChatData iData)
	{
		// With lines already received, 'c', 'b', 'a' plus a new 'd' become 'd', 'c', 'b'. On the
		// first message the upper lines are cleared instead, so the ticker text does not move up.
		for (int i = mWordAy.Length - 1; i > 0; i--)
			mWordAy[i].text = GManData.bRecieveMsg ? mWordAy[i - 1].text : string.Empty;
		// A System line is labelled with UI text 200671 instead of the speaker's name.
		mWordAy[0].text = (iData.Channel == eChatChannel.System ? TUITextManager.Self.GetUIText(200671) : iData.Speaker) + ": " + iData.ChatStr;
		if (iData.Channel == eChatChannel.System)
			ShowImportantMsg(iData.ChatStr);
		if (GManData.bRecieveMsg)
			return;
		// The flag is set before StopRunMarquee, so FinishImportantMsg will not restart the ticker
		// afterwards.
		GManData.bRecieveMsg = true;
		StopRunMarquee();
	}

	public void FinishImportantMsg()
	{
		if (mMarqueeText == null || mMarqueeTweenPos == null || mMarqueeColor == null)
		{
			return;
		}
		mMarqueeColor.enabled = false;
		mMarqueeText.gameObject.SetActive(false);
		mMarqueeText.gameObject.LocalPostion(new Vector3(342.026f, -15.55209f, 23.01641f));
		if (mWordAy[0] != null)
		{
			mWordAy[0].gameObject.SetActive(true);
			if (!GManData.bRecieveMsg)
			{
				RunMarquee();
			}
		}
	}
}

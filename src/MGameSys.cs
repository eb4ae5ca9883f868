/*
 * Boots the game and stays alive across scenes as the one shared system object. Awake publishes
 * the instance through Self, wires up the chat camera and the input mask, and sizes the
 * notification table. Start then runs one chain of coroutines in a fixed order: device settings,
 * core managers, text and music, config, asset decompress and download, and finally the login
 * screen. Update drives the socket, the timers, the mask timeout and a periodic GC on every frame.
 * Local notifications are written to a file when the app pauses or closes, and that file is read
 * back on resume and at startup so the earlier ones can be cancelled.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
///  Game System
/// </summary>
public class MGameSys : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared, so static helpers such as DoStartCoroutine and the
    /// notification code reach the live instance through it.
    /// </summary>
    public static MGameSys Self;
    /// <FPS system>
    public FPS mFPS;
    /// <summary>
    /// Built in InitBase, not in Awake: the scene object "Camera" gets a UICamera, is renamed
    /// "MCamera", and its Camera becomes mCamera3D. InitMusic later adds MMusic to this object, so
    /// InitBase has to finish first.
    /// </summary>
    public UICamera mCamera;
    public Camera mCamera3D;
    /// <summary>
    /// The UI root camera; mUICamera is the UICamera component on that same object.
    /// </summary>
    public Camera mCamera2D;
    public UICamera mUICamera;
    /// <summary>
    /// The chat overlay has its own root, camera and anchor. It is hidden in Awake, and SetInfoBox
    /// checks whether it is active to pick a parent for the info box.
    /// </summary>
    public Camera mChatCamera;
    public Transform Anchor2D;
    public Transform mChatAnchor2D;
    public GameObject mChatRoot;
    /// <FPS system>

	/// <Music system>
    public MMusic mMusic;
	/// <Music system>
	
	public MMapChanSys mMapChan;
	/// <summary>
	/// Created on new GameObjects in InitBase, so these stay null until Start reaches that step.
	/// </summary>
	public MMessageBox mMessageBox;
    public TTimeEventMgr mTimeEvent;
    public MTouchOutMgr mTouchPlane;
    /// 0 為差 適用舊版iphone等產品
    /// 1 為普遍 適用大多數android?
    public int mMemoryLevel;
    /// <summary>
    /// Copied once from Screen in Start, so they keep the size at launch even if the screen changes
    /// later.
    /// </summary>
    public int mScreenWidth, mScreenHeight;
    /// <summary>
    /// The timer objects below are built in InitBase. Update ticks each of them only when it is
    /// non-null, which makes frames that run before InitBase harmless.
    /// </summary>
    public TEngeryTime mEngeryTime;
    /// <summary>
    /// An invisible collider object. It is switched off again by Update once mMaskTimeCount goes
    /// past 0.5 seconds of being active.
    /// </summary>
    public GameObject mMaskObj;
    float mMaskTimeCount;
    bool mIsCollect;
    /// <summary>
    /// Adds up frame time, and Update calls GC.Collect and resets it each time it passes 30
    /// seconds.
    /// </summary>
    float mCollectCount;
    public TPVPTime mPVPTime;
    public TCrossServerPVPTime mCrossServerTime;
    /// <summary>
    /// Set to true by both BigPakage and SmallPakage once a package kind has been chosen.
    /// </summary>
    bool IsDownloadCheck;
    public TActivityGiftTime mActivityGiftTime;
    /// <summary>
    /// Reads bit 0 of mSystemSwitch through GMark. Awake sets that bit, so this returns true unless
    /// other code clears it.
    /// </summary>
    public bool IsFacebookNeedComfirm
    {
        get
        {
            // GMark.Is with two arguments reads the flag; the overload with ref and a bool, used
            // in Awake, writes it.
            return (GMark.Is(mSystemSwitch, 0));
        }
    }
    public bool IsDefaultQualityHigh;
    /// <summary>
    /// Holds the second '|' field of the version response from GetNewVersion. OpenUpdateUrl opens
    /// it.
    /// </summary>
    string mUpdateUrl;
    //[0][1]FacebookNeedComfirm
    public byte mSystemSwitch;
    /// <summary>
    /// Relative file name for the XML list of scheduled notification IDs. SetScheduleNotification
    /// writes it and CancelScheduleNotification reads it.
    /// </summary>
    private string mScheduleNotificationXmlPath = "ScheduleNotification.xml";
    public bool IsFacebookAccount = false;
    /// <summary> 初始化本機通知相關. </summary> 
    private ScheduleNotification[] mSchedule;
    /// <summary> 通知數量. </summary> 
    private int mNotificationCount;
    /// <summary>
    /// Private, unlike the other timers, but created in InitBase and ticked in Update in the same
    /// way.
    /// </summary>
    private TBossTime mBossTime;
    #region Unity
    void Awake()
    {
        // Must be assigned before any coroutine starts, because DoStartCoroutine and the later
        // init steps all reach the instance through Self.
        Self = this;
        name = this.GetType().Name;
        // Keeps this object, and the coroutines started on it, alive through scene loads.
        DontDestroyOnLoad(this);
        if (!DefineCenter.sCloseFB)
        {
            // 初始化FB.
            FacebookAndroid.init(true);
        }
        // find the new 2D's anchor
        Anchor2D = GameObject.Find("UIRoot/Camera/Anchor").transform;
        // Finds the chat UI by fixed hierarchy paths. If the scene lacks any of them, Find returns
        // null and the following lines throw.
        mChatRoot = GameObject.Find("Chat Root");
        mChatRoot.AddComponent<UISizeAdj>();
        mChatAnchor2D = GameObject.Find("Chat Root/Camera/Anchor").transform;
        mChatCamera = GameObject.Find("Chat Root/Camera").GetComponent<Camera>();
        // Fixes the chat camera to a 1:1.5 portrait aspect. Depth 12 draws it above cameras with
        // lower depth.
        mChatCamera.aspect = 1.0f / 1.5f;
        mChatCamera.depth = 12;
        // The chat UI starts hidden, so SetInfoBox parents the info box under the main anchor
        // until chat is opened.
        mChatRoot.SetActive(false);
        MLoadUI.Init();
        // Gives the static asset loaders a MonoBehaviour to run their coroutines on.
        GAssetDLoad.sMono = this;
        GAltasManger.sMono = this;

        mMaskObj = new GameObject("Mask");
        mMaskObj.AddComponent<BoxCollider>().size = new Vector3(3.0f, 4.0f, 0.0f);
        mMaskObj.transform.position = new Vector3(0.0f, 0.0f, -1.164192f);
        mMaskObj.gameObject.SetActive(false);
        mMaskTimeCount = 0.0f;
        // Turns on bit 0 of mSystemSwitch, which IsFacebookNeedComfirm reports.
        GMark.Is(ref mSystemSwitch, 0, true);
        mNotificationCount = 21;
        mSchedule = new ScheduleNotification[mNotificationCount];
        // ScheduleNotification elements can be assigned in place, so slot 0 exists right after
        // allocation. Clearing FullEnergy keeps slot 0 in the set that CancelScheduleNotification
        // walks.
        mSchedule[0].FullEnergy = false;
    }
	IEnumerator Start ()
    {
        if (DefineCenter.sTalkingGame)
        {
            // The analytics session opened here is closed in OnDestroy under the same flag.
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "Game");
        }
        Time.fixedDeltaTime = CSystem.OrigFixedUpdateTime;
        mScreenWidth = Screen.width;
        mScreenHeight = Screen.height;
        // Each step is yielded so the next one starts only after it completes. InitMachineSystem
        // sets mMemoryLevel and quality before InitBase creates the managers and cameras.
        yield return StartCoroutine(InitDebug());
        yield return StartCoroutine(InitMachineSystem());	//Machine system init
        yield return StartCoroutine(InitBase());
        // The text tables must be loaded before the next line, which reads UI text for the loading
        // label.
        yield return StartCoroutine(TUITextManager.Init());	//語系資料
        MLoadUI.Self.mPercentText.text = TUITextManager.Self.GetUIText(200653);
        // Runs after InitBase because InitMusic attaches MMusic to mCamera, which InitBase
        // creates.
        yield return StartCoroutine(InitMusic());
        yield return StartCoroutine(TSettingManager.Init());	//設定資料
        yield return StartCoroutine(TGameSettingManager.Init());	//設定資料
        yield return StartCoroutine(TWarSettingManager.Init());	//戰鬥設定檔
        yield return StartCoroutine(TDownloadSettingManager.Init());	//Download設定
        yield return Resources.UnloadUnusedAssets();
        MLoadUI.Self.mPercentText.text = TUITextManager.Self.GetUIText(200656);
        // The first decompress is skipped when sNODecompress is set. The full decompress further
        // down is also skipped in editor mode.
        if (!DefineCenter.sNODecompress)
        {
            yield return StartCoroutine(GAssetDLoad.StartFirstDecompress());
        }

        ///----------外部資料
        yield return StartCoroutine(TDynamicTextManager.Init());	//import Dynamic text data
        GEtcetraMgr.Instance.Init();
        /// 開始撥放音樂
        yield return Self.mMusic.StartCoroutine(Self.mMusic.PlayBackFormBundle("BgSound/bgm_1"));
        if (!DefineCenter.sEditorMode && !DefineCenter.sNODecompress)
        {
            yield return StartCoroutine(GAssetDLoad.StartDecompress());
        }
		yield return DoStartCoroutine(GAssetDLoad.FreeBundle());

        // Picks the loading text depending on whether this is the first download.
        if (!GAssetDLoad.sSetCode.IsFirstDownload)
        {
            MLoadUI.Self.mPercentText.text = TUITextManager.Self.GetUIText(200674);
        }
        else
        {
            MLoadUI.Self.mPercentText.text = TUITextManager.Self.GetUIText(200654);
        }
        // StartUpdate frees the text, data and FTP UI managers once it is done, so nothing after
        // it reads TUITextManager text.
        yield return DoStartCoroutine(StartUpdate());

        yield return Resources.UnloadUnusedAssets();			//refine assetManager
        // The last step: clears the loading UI and hands control to the login flow.
        yield return StartCoroutine(InitFinish());					//清理並至登入選角
	}
	
	/// <summary>
	/// 除錯用
	/// </summary>
	void OnGUI() 
    {
        // The debug overlay draws only while CSystem.sDebugFlag is set, and pressing Reset clears
        // that flag.
        if (!CSystem.sDebugFlag)
		{
			return;
		}
		
		if (GUI.Button(new Rect(100, 100, 200, 30), "Reset"))
        {
			CSystem.sDebugFlag = false;
			// Sends the exit-lobby message before the reset message.
			GMsgCommon.Send_ExitLobby_Msg();
			GMsgCommon.Send_Reset_Msg();
		}
		
		if (!DefineCenter.sDebugMode)
		{
			return;
		}
	}

    float TempSaveTime = 0;
	void Update()
    {
        // The Android back key closes an open web view first. Otherwise it asks for confirmation,
        // and the confirm callback is the no-argument GameClose, which schedules notifications and
        // then quits.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            if (WebViewMgr.mIsWebViewOpen)
            {
                if (WebViewMgr.instance != null)
                {
                    WebViewMgr.instance.CloseWebView();
                }
            }
            else if (MInfoBox.Self != null)
            {
                // The box is skipped while the text manager is null, for example after StartUpdate
                // has freed it.
                if (TUITextManager.Self != null)
                {
                    MInfoBox.Self.ShowBox(TUITextManager.Self.GetUIText(200410), TUITextManager.Self.GetUIText(200409), TUITextManager.Self.GetUIText(100001), new TOnEvent(GameClose));
                }
            }
        }
        
        if (TSoldierPicManager.Self != null) TSoldierPicManager.Self.Update();
        // The mask stays up at most about half a second. The counter is reset each time it hides,
        // so the next activation starts counting from zero.
        if (mMaskObj.activeSelf)
        {
            mMaskTimeCount += Time.deltaTime;
            if (mMaskTimeCount > 0.5f)
            {
                mMaskObj.gameObject.SetActive(false);
                mMaskTimeCount = 0.0f;
            }
        }

        mCollectCount += Time.deltaTime;
        if (mCollectCount > 30.0f)
        {
            GC.Collect();
            mCollectCount = 0.0f;
        }
		
        // Socket messages are pumped once per frame before the timers tick.
        GSocket.Update();
		
        //計時系統
        if (mTimeEvent != null)
        {
            mTimeEvent.Update();
        }
        if (mEngeryTime != null)
        {
            mEngeryTime.Update();
        }
        if (mPVPTime != null)
        {
            mPVPTime.Update();
        }
        if (mCrossServerTime != null)
        {
            mCrossServerTime.Update();
        }
        if (mActivityGiftTime != null)
        {
            mActivityGiftTime.Update();
        }
        if (mBossTime != null)
        {
            mBossTime.Update();
        }
	}
	
    void OnDestroy()
    {
        // Ends the analytics session, closes and finalizes the socket, then saves game marks,
        // system data and chat history.
        Debug.Log("OutGame");
        if (DefineCenter.sTalkingGame)
        {
            TalkingDataGA.OnEnd();
        }
        GSocket.Disconnect();
        GSocket.Finalization();
        GGameMark.Save();
        GGameSysData.Save();
        MChatUI.SaveDataToXml();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause == true)
        {
            // Pausing schedules all offline notifications and resuming cancels them, so they only
            // fire while the app is in the background.
            SetScheduleNotification();
        }
        else if (pause == false)
        {
            CancelScheduleNotification();
        }
    }
    #endregion
    #region 啟動
    /// <summary>
    /// Returns null when no instance exists. A caller that yields on that null continues on the
    /// next frame without running iRoutine.
    /// </summary>
    public static Coroutine DoStartCoroutine(IEnumerator iRoutine)
    {
        if (Self != null)
        {
            return Self.StartCoroutine(iRoutine);
        }
        return null;
    }
    IEnumerator InitDebug()
    {
        // Each init coroutine yields once before it does any work, so its body runs on a later
        // frame rather than inside the call.
        yield return true;
        // The FPS display is always built but is turned off outside debug mode.
        mFPS = GBuild.BuildPrefab("FPS").GetComponent<FPS>();
        if (!DefineCenter.sDebugMode)
        {
            mFPS.gameObject.SetActive(false);
        }
    }

    IEnumerator InitBase()
    {
        yield return true;
        // Creates the timers that Update ticks. Until this runs, those fields are null and Update
        // skips them.
        mEngeryTime = new TEngeryTime();
        mPVPTime = new TPVPTime();
        mCrossServerTime = new TCrossServerPVPTime();
        mActivityGiftTime = new TActivityGiftTime();
        mBossTime = new TBossTime();
        mMapChan = new GameObject().AddComponent<MMapChanSys>();
        mMessageBox = new GameObject().AddComponent<MMessageBox>();
        mTouchPlane = new GameObject("TouchPlaneManger").AddComponent<MTouchOutMgr>();
        mTouchPlane.Init("Plane/TouchPlane");
        mTimeEvent = new TTimeEventMgr();
        
        GMachineSys.Init();
        GBig5Fun.Init();
        //Set Path
        XmlSaveLoadSet.mPath = CSystem.SaveLoadPath;
        GResources.mLoadPathAy = CSystem.LoadResourcesPathAy;
        GWebMsg.WebServiceURL = CSystem.WebServiceURL;
        GAssetDLoad.eCountry = CSystem.GAssetDLoadCountry;
        GAssetDLoad.sSavePath = CSystem.SaveLoadPath;
        GAssetDLoad.sDownLoadPath = CSystem.DownloadURLV2;
        GAssetDLoad.sCountryFileAy = CSystem.CountryAy;
        GAssetDLoad.sSeverListPath = CSystem.SeverListURLV2;

        // Sets the text encoding used by the message handler to match the server's language
        // setting: UTF8 or ASCII.
        if (DefineCenter.IsServerLanguageUTF8)
        {
            THandleMsg.sLanguage = EExtLanguage.UTF8;
        }
        else
        {
            THandleMsg.sLanguage = EExtLanguage.ASCII;
        }

        ///
        mCamera = GameObject.Find("Camera").AddComponent<UICamera>();
        mCamera.gameObject.name = "MCamera";
        mCamera3D = mCamera.GetComponent<Camera>();
        mCamera2D = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
        mUICamera = mCamera2D.GetComponent<UICamera>();

        //Flurry
        if(DefineCenter.sOpenFlurry)
        {
            MyFlurry.startSession(CSystem.cFlurry_API_Key);//網頁測有，放在這裡測試無
        }

        //初始化 Socket
        GSocket.Initialization();
        // The socket is initialized before login credentials are set. The existing note below says
        // that from this point the network is not guaranteed to work.
        GSocketMsg.Init();

        //Init Login此後socket與網路不保證能用
        GMsgLogin.SetAccountPassword(CSystem.cDeviceUniqueIdentifier, CSystem.cDeviceUniqueIdentifier.Reverse());//社交放在驗證status最後

        //partitrack
        if (DefineCenter.sDefineKind == eDefineKind.Puzle_IOS_TW)
        {
            Debug.Log("start party");
            Partytrack.start(0, "YOUR_PARTYTRACK_IOS_APP_KEY");
        }
        else if (DefineCenter.sDefineKind == eDefineKind.Puzzle_Android_TWGooglePlay)
        {
            Debug.Log("start party");
            Partytrack.start(0, "YOUR_PARTYTRACK_ANDROID_APP_KEY");
        }

        // Store purchase and offer-wall setup run only when their DefineCenter flags allow it.
        if (!DefineCenter.sCloseIAB)
        {
            TStoreKitManager.Init();
        }
        if (DefineCenter.sOpenTapjoy)
        {
            TapjoyAndroid.init(CSystem.TapjoyAppID, CSystem.TapjoyAppKey, false);
        }

        //清除本機通知
        CancelScheduleNotification();
    }

    IEnumerator InitMachineSystem()
    {
        yield return true;
        //System
        Application.targetFrameRate = CSystem.TargetFrameRate.ToInt();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.imeCompositionMode = IMECompositionMode.On;
        //Init Video Level
        switch (MPlatformDefine.mPlatform)
        {
            case ePlatform.iPad1:
            case ePlatform.iPhone4:
            case ePlatform.iPhone3GS:
            case ePlatform.iPhone3G:
            case ePlatform.iPodTouch3Gen:
            case ePlatform.iPodTouch4Gen:
                QualitySettings.SetQualityLevel(0);
                IsDefaultQualityHigh = false;
                break;
            case ePlatform.Android:
                if (GAndroidSystem.AndroidQuilty())
                {
                    QualitySettings.SetQualityLevel(1);
                    IsDefaultQualityHigh = true;
                }
                else
                {
                    QualitySettings.SetQualityLevel(0);
                    IsDefaultQualityHigh = false;
                }
                break;
            default:
                QualitySettings.SetQualityLevel(1);
                IsDefaultQualityHigh = true;
                break;
        }
        //Init Memory Level
        switch (MPlatformDefine.mPlatform)
        {
            case ePlatform.iPhone3GS:
            case ePlatform.iPhone3G:
            case ePlatform.iPodTouch3Gen:
            case ePlatform.iPodTouch4Gen:
            case ePlatform.iPad1:
                mMemoryLevel = 0;
                break;
            case ePlatform.Android:
                // Android devices with at least 500 MB of system memory count as level 1. For
                // example, 512 gives 1 and 480 gives 0.
                if (SystemInfo.systemMemorySize >= 500)
                {
                    mMemoryLevel = 1;
                }
                else
                {
                    mMemoryLevel = 0;
                }
                break;
            default:
                mMemoryLevel = 1;
                break;
        }
        // At memory level 0, Unity drops the top mip level of every texture, which halves texture
        // resolution.
        if (mMemoryLevel == 0) QualitySettings.masterTextureLimit = 1;
    }

    IEnumerator InitMusic()
    {
        yield return true;
        //init music
        mMusic = mCamera.AddComponent<MMusic>();
        mMusic.mAudioBaseName = "Audio_";
        //Sound
        AudioClip[] aTmpClipAy = null;
        // Fills aTmpClipAy with every clip under "Audio", then copies each clip's name and the
        // clip itself into TAudioDataType entries for MMusic.
        GLoad.LoadSound(ref aTmpClipAy, "Audio");
        yield return true;
        int aCount = aTmpClipAy.Length;
        TAudioDataType[] aTmpDataAy = new TAudioDataType[aCount];
        for (int i = 0; i < aCount; ++i)
        {
            aTmpDataAy[i].Name = aTmpClipAy[i].name;
            aTmpDataAy[i].Audio = aTmpClipAy[i];
            // Yields after each clip so building the list is spread across frames instead of
            // stalling one.
            yield return true;
        }
        mMusic.AddAudio(aTmpDataAy);
    }

    

 
    public IEnumerator StartUpdate()
    {
        // These managers are loaded only for the update step and are freed again at the end of
        // this method.
        yield return StartCoroutine(TDataManger.Init());
        yield return StartCoroutine(MInfoBox.Init());
        yield return StartCoroutine(TFTPUIMgr.Init());
        
        // Routes download progress, errors and the package size choice to the loading UI and to
        // this class while the update runs. The hooks are removed again once the update is done.
        GAssetDLoad.sOnStartLoad = MLoadUI.Self.AddUpdateLoad;
        GAssetDLoad.sOnLoadOneOK = MLoadUI.Self.UpdateLoadFin;
        GAssetDLoad.sOnLoadOneStart = MLoadUI.Self.UpdateStartOne;
        GAssetDLoad.sOnDownloadErrorEvent = ConnectError;
        GAssetDLoad.sOnCheckKindSize = CheckSizeKind;
        GAssetDLoad.sOnSeverErrorEvent = SeverError;
        
        // Downloads run in any non-editor build, and in the editor only when FTP download is
        // turned on.
        if (DefineCenter.sIsFTPDownload || !DefineCenter.sEditorMode)
        {
            yield return StartCoroutine(GAssetDLoad.StartUpdate(UpdateAssetsFail));
        }

        yield return StartCoroutine(TDefineParmMgr.Init());
        
        GAssetDLoad.sSeverListPath = CSystem.SeverListURLV2;
        // The server list is fetched only outside debug mode.
        if (!DefineCenter.sDebugMode)
        {
            yield return StartCoroutine(GAssetDLoad.GetSeverList());
        }

        // Clearing the hooks here means later downloads no longer call into MLoadUI, whose text
        // and data are freed just below.
        GAssetDLoad.sOnStartLoad = null;
        GAssetDLoad.sOnLoadOneOK = null;
        GAssetDLoad.sOnLoadOneStart = null;
        GAssetDLoad.sOnDownloadErrorEvent = null;
        GAssetDLoad.sOnCheckKindSize = null;
        GAssetDLoad.sOnSeverErrorEvent = null;

        MLoadUI.Self.mPercentText.text = TUITextManager.Self.GetUIText(200655);
        yield return StartCoroutine(TFTPUIMgr.Free());
        yield return StartCoroutine(TDataManger.Free());
        yield return StartCoroutine(TUITextManager.Free());
        yield return DoStartCoroutine(GAssetDLoad.FreeBundle());
    }

    /// <summary>
    /// 決定下載包的大小種類
    /// </summary>
    /// <returns></returns>
    public IEnumerator CheckSizeKind()
    {
        // Without sIsFallDownload the small package is chosen. Otherwise the kind is "full" and
        // only the final group is opened, with every version reset to 0.
        if (!DefineCenter.sIsFallDownload)
        {
            SmallPakage();
        }
        else
        {
            GAssetDLoad.sSetData.SizeKind = "full";
            GAssetDLoad.mVerData.BasicVer = 0;
            GAssetDLoad.mVerData.BasicIsOpen = false;
            GAssetDLoad.mVerData.SodierVer = 0;
            GAssetDLoad.mVerData.SodierIsOpen = false;
            GAssetDLoad.mVerData.AnimVer = 0;
            GAssetDLoad.mVerData.AnimIsOpen = false;
            GAssetDLoad.mVerData.RoomVer = 0;
            GAssetDLoad.mVerData.RoomIsOpen = false;
            GAssetDLoad.mVerData.MusicVer = 0;
            GAssetDLoad.mVerData.BasicSodierIsOpen = false;
            GAssetDLoad.mVerData.BasicSodierVer = 0;
            GAssetDLoad.mVerData.VideoVer = 0;
            GAssetDLoad.mVerData.MusicIsOpen = false;
            GAssetDLoad.mVerData.VideoIsOpen = false;
            GAssetDLoad.mVerData.FinalVer = 0;
            GAssetDLoad.mVerData.FinalIsOpen = true;
        }
        yield break;
    }

    /// <summary>
    /// Both error handlers show a message whose callback, ReUpdate, clears
    /// GAssetDLoad.mIsConnectError.
    /// </summary>
    void SeverError()
    {
        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200353), string.Empty, ReUpdate);
    }

    void ConnectError()
    {
        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200063), string.Empty, ReUpdate);
    }

    void ReUpdate()
    {
        GAssetDLoad.mIsConnectError = false;
    }

    /// <summary>
    /// 大包下載
    /// </summary>
    void BigPakage()
    {
        TFTPUIMgr.Self.mInstallModeUI.gameObject.SetActive(false);
        GAssetDLoad.sSetData.SizeKind = "f";
        GAssetDLoad.mVerData.BasicVer = 0;
        GAssetDLoad.mVerData.BasicIsOpen = true;
        if (mMemoryLevel == 0)
        {
            GAssetDLoad.mVerData.SodierIsOpen = false;
            GAssetDLoad.mVerData.BasicSodierIsOpen = true;
        }
        else
        {
            GAssetDLoad.mVerData.SodierIsOpen = true;
            GAssetDLoad.mVerData.BasicSodierIsOpen = false;
        }
        GAssetDLoad.mVerData.SodierVer = 0;
        GAssetDLoad.mVerData.BasicSodierVer = 0;
        GAssetDLoad.mVerData.AnimVer = 0;
        GAssetDLoad.mVerData.AnimIsOpen = true;
        GAssetDLoad.mVerData.RoomVer = 0;
        GAssetDLoad.mVerData.RoomIsOpen = true;
        GAssetDLoad.mVerData.MusicVer = 0;
        GAssetDLoad.mVerData.MusicIsOpen = true;
        GAssetDLoad.mVerData.VideoVer = 0;
        GAssetDLoad.mVerData.VideoIsOpen = true;
        GAssetDLoad.mVerData.FinalVer = 0;
        GAssetDLoad.mVerData.FinalIsOpen = false;

        IsDownloadCheck = true;
    }

    /// <summary>
    /// 小包下載
    /// </summary>
    void SmallPakage()
    {
        TFTPUIMgr.Self.mInstallModeUI.gameObject.SetActive(false);
        GAssetDLoad.sSetData.SizeKind = "s";
        GAssetDLoad.mVerData.BasicVer = 0;
        GAssetDLoad.mVerData.BasicIsOpen = true;
        GAssetDLoad.mVerData.SodierVer = 0;
        GAssetDLoad.mVerData.SodierIsOpen = false;
        GAssetDLoad.mVerData.AnimVer = 0;
        GAssetDLoad.mVerData.AnimIsOpen = false;
        GAssetDLoad.mVerData.RoomVer = 0;
        GAssetDLoad.mVerData.RoomIsOpen = false;
        GAssetDLoad.mVerData.MusicVer = 0;
        GAssetDLoad.mVerData.BasicSodierIsOpen = false;
        GAssetDLoad.mVerData.BasicSodierVer = 0;
        GAssetDLoad.mVerData.MusicIsOpen = false;
        GAssetDLoad.mVerData.VideoVer = 0;
        GAssetDLoad.mVerData.VideoIsOpen = false;
        GAssetDLoad.mVerData.FinalVer = 0;
        GAssetDLoad.mVerData.FinalIsOpen = false;

        IsDownloadCheck = true;
    }

    /// <summary>
    /// The error number is ignored, and only the text reaches the loading UI.
    /// </summary>
    void UpdateAssetsFail(int iErrorNo, string iErrText)
    {
        MLoadUI.Self.UpdateFail(iErrText);
    }

    IEnumerator InitFinish()
    {
        yield return true;
        // Clears the loading UI before the login coroutine takes over.
        MLoadUI.Self.Clear();
        yield return StartCoroutine(MMapChanSys.Self.ToLogin());
    }
    #endregion
    #region 工具箱
    public void LoadingIsOpen(bool iVisible, eLoadAnimState iKind)
    {
        // The 3D camera is turned off while the loading overlay is shown and turned back on when
        // it closes.
        mCamera3D.enabled = !iVisible;
        MLoadUI.Self.Open(iVisible, iKind);
    }

    public void ShowUpadteMsg()
    {
        // Each call adds another GameClose handler to the alert button event.
        MsgBox.mOnAlertBtnClick += GameClose;
    }

    /// <summary>
    /// The overload with a string matches MsgBox's button callback. It quits without scheduling
    /// notifications, unlike the overload with no arguments below.
    /// </summary>
    public void GameClose(string iBtnName)
    {
        Application.Quit();
    }

    public void GameClose()
    {
        SetScheduleNotification();
        Application.Quit();
    }

    public void SetInfoBox()
    {
        // Moves the info box under the chat anchor when chat is open, otherwise under the main 2D
        // anchor. Position and scale are the same in both cases.
        if (mChatRoot.activeSelf)
        {
            MInfoBox.Self.transform.parent = MGameSys.Self.mChatAnchor2D.transform;
            MInfoBox.Self.LocalPostion(new Vector3(0, 0, -528.3605f));
            MInfoBox.Self.LocalScale(new Vector3(1, 1, 1));
        }
        else
        {
            MInfoBox.Self.transform.parent = MGameSys.Self.Anchor2D.transform;
            MInfoBox.Self.LocalPostion(new Vector3(0, 0, -528.3605f));
            MInfoBox.Self.LocalScale(new Vector3(1, 1, 1));
        }
    }

    public IEnumerator GetNewVersion()
    {
        // The request includes the numeric build kind as the define parameter.
        string aUrl = CSystem.NewVersionURL + "?define=" + (int)DefineCenter.sDefineKind;
        Debug.Log(aUrl);
        WWW aWWW = new WWW(aUrl);
        yield return aWWW;
        // On a network error it logs, disposes and stops without showing anything.
        if (aWWW.error != null && aWWW.error != string.Empty)
        {
            Debug.Log(aWWW.url);
            string aError = aWWW.error;
            Debug.Log(aError);
            try
            {
                aWWW.Dispose();
            }
            catch
            {

            }
            yield break;
        }
        // A body that contains "Error" or is empty is treated as no update.
        if (aWWW.text.Contains("Error") || aWWW.text == string.Empty)
        {
            aWWW.Dispose();
            yield break;
        }

        if (aWWW.text == string.Empty)
        {
            yield break;
        }
        try
        {
            // The response is "version|url". For example, a body of "12|someurl" with
            // sCheckBundleVer equal to 11 shows the update box, whose button calls OpenUpdateUrl.
            // A body without '|' throws on the index, and the catch swallows that.
            string[] aTextAy = aWWW.text.Split('|');
            Debug.Log("ver=" + aTextAy[0]);
            if (aTextAy[0].ToInt() > DefineCenter.sCheckBundleVer.ToInt())
            {
                mUpdateUrl = aTextAy[1];
                MInfoBox.Self.ShowBox(
                    TUITextManager.Self.GetUIText(200512),
                    string.Empty,
                    TUITextManager.Self.GetUIText(200513),
                    OpenUpdateUrl);
            }
            mUpdateUrl = aTextAy[1];
        }
        catch
        {

        }
        aWWW.Dispose();
    }

    public void OpenUpdateUrl()
    {
        Application.OpenURL(mUpdateUrl);
    }

    /// <summary>
    /// Writes the notification IDs to XML so the next launch or resume can cancel them. The four
    /// schedulers fill slots 0, 1 to 8, 9 to 10 and 11 to 20 in that order.
    /// </summary>
    private void SetScheduleNotification()
    {
        if (Self == null)
        {
            return;
        }
        
        // 由於LobbyUI時會存檔，有可能會出現存檔前執行MGameSys.Self.OnDestroy()而會引起MGameSys.Self.Awake()不會被執行
        // 所以進入MGameSys.SetScheduleNotification()路線時，若可能會發生存檔前執行MGameSys.Self.OnDestroy()
        // 導致MGameSys.Self.Awake()不會被執行，則跳過設定 - 參考：至大廳重登save檔消失
        if (TUITextManager.Self == null)
        {
            return;
        }

        // CancelScheduleNotification may have left mSchedule null or shorter after loading, so it
        // is rebuilt or grown to 21 slots before the fixed indices are written.
        if (mSchedule == null)
        {
            mSchedule = new ScheduleNotification[mNotificationCount];
        }
        if (mSchedule.Length < mNotificationCount)
        {
            Array.Resize<ScheduleNotification>(ref mSchedule, mNotificationCount);
        }

        // 體力滿通知
        EnergyNotification();
        // 假日通知
        HolidayNotification();
        // 世界魔王通知
        WorldBossNotification();
        // 節慶通知
        FestivalNotification();
        // 將資料存入檔案中
        XmlSaveLoad<ScheduleNotification[]>.SaveXML(EXMLKind.EXML_File, mScheduleNotificationXmlPath, mSchedule);
    }

    /// <summary>輸入內容新增一個離線通知.</summary>
    /// <param name="iSecond">離線時幾秒後發送通知.</param>
    /// <param name="iTitleTextID">多國語言：標題ID.</param>
    /// <param name="iSubTitleTextID">多國語言：副標題ID.</param>
    /// <param name="iFirstShowTextID">多國語言：首次顯示ID.</param>
    /// <returns>請存入通知ID.</returns>
    public int OffLineNoitification(int iSecond, int iTitleTextID, int iSubTitleTextID, int iFirstShowTextID)
    {
        // Returns the platform notification ID. The callers store it in mSchedule so the
        // notification can be cancelled later. TUITextManager.Self must be non-null here.
        return EtceteraAndroid.scheduleNotification(iSecond,
            TUITextManager.Self.GetUIText(iTitleTextID),
            TUITextManager.Self.GetUIText(iSubTitleTextID),
            TUITextManager.Self.GetUIText(iFirstShowTextID),
            string.Empty);
    }

    /// <summary> 清除本機通知. </summary> 
    private void CancelScheduleNotification()
    {
        // The allocation is replaced right away by the XML load, so mSchedule ends up as whatever
        // the file holds, possibly null.
        if (mSchedule == null)
        {
            mSchedule = new ScheduleNotification[mNotificationCount];
        }
        // 讀取上次發的通知ID
        mSchedule = XmlSaveLoad<ScheduleNotification[]>.LoadXml(EXMLKind.EXML_File, mScheduleNotificationXmlPath);
        if (mSchedule != null)
        {
            int aForCount = 0;
            // When FullEnergy is set, slot 0 holds no real notification and is skipped. Every
            // later slot is cancelled by its stored ID, including slots that were never filled.
            if (mSchedule[0].FullEnergy == true)
            {
                aForCount = 1;
            }
            else
            {
                aForCount = 0;
            }
            for (int i = aForCount, aScheduleLength = mSchedule.Length; i < aScheduleLength; i++)
            {
                EtceteraAndroid.cancelNotification(mSchedule[i].NotificationID);
            }
        }
    }

    /// <summary> 取得體力回復通知的秒數. </summary>
    /// <returns>要多少秒後才會發送體力回復通知</returns>
    private int GetScheduleNotificationTime()
    {
        // Returns 0 when there is no energy timer or no player. EnergyNotification treats 0 as
        // "nothing to schedule".
        if (Self.mEngeryTime == null)
        {
            return 0;
        }
        if (GManData.mPlayer.ManID == 0)
        {
            return 0;
        }
        // Seconds until energy is full: all but one of the missing points at cEnergySecond each,
        // plus the time left on the point now recovering. For example, 3 points missing gives 2
        // full intervals plus mNowShowTime.
        int aSendTime = (GManData.mPlayer.MaxEnergy - GManData.mPlayer.Energy - 1) * TEngeryTime.cEnergySecond + (int)Self.mEngeryTime.mNowShowTime.TotalSeconds;
        if (aSendTime <= 0)
        {
            return 0;
        }
        DateTime aDateTime = DateTime.Now.AddSeconds(aSendTime);
        // The minute and second checks always hold, so any send time before 08:00 is moved to
        // 08:00 on the same day. For example, 03:10 becomes 08:00.
        if (aDateTime.Hour <= 7 && aDateTime.Minute <= 59 && aDateTime.Second <= 59)
        {
            aDateTime = new DateTime(aDateTime.Year, aDateTime.Month, aDateTime.Day, 8, 0, 0);
            aSendTime = (int)aDateTime.Subtract(DateTime.Now).TotalSeconds;
        }
        return aSendTime;
    }

    /// <summary> 取得星期六20:00的秒數. </summary>
    private int GetSaturdayNotificationTime()
    {
        DateTime aDateTime = DateTime.Now;
        // Counts days to Saturday from DayOfWeek, where Sunday is 0. For example, Wednesday (3)
        // gives 3 days. Saturday before 20:00 gives 0, so today at 20:00, and Saturday at 20:00 or
        // later gives 7.
        int renewTime = 6 - (int)aDateTime.DayOfWeek;
        if (aDateTime.DayOfWeek == DayOfWeek.Saturday &&  aDateTime.Hour >= 20)
        {
            renewTime = 7;
        }
        aDateTime = aDateTime.AddDays(renewTime);
        aDateTime = new DateTime(aDateTime.Year, aDateTime.Month, aDateTime.Day, 20, 0, 0);
        return (int)aDateTime.Subtract(DateTime.Now).TotalSeconds;
    }

    /// <summary> 取得星期日12:00的秒數. </summary>
    private int GetSundayNotificationTime()
    {
        DateTime aDateTime = DateTime.Now;
        // Sunday before 12:00 gives 0, so today at noon. Any other Sunday time gives 7, and Monday
        // (1) gives 6.
        int renewTime = 7 - (int)aDateTime.DayOfWeek;
        if (aDateTime.DayOfWeek == DayOfWeek.Sunday && aDateTime.Hour < 12)
        {
            renewTime = 0;
        }
        aDateTime = aDateTime.AddDays(renewTime);
        aDateTime = new DateTime(aDateTime.Year, aDateTime.Month, aDateTime.Day, 12, 0, 0);
        return (int)aDateTime.Subtract(DateTime.Now).TotalSeconds;
    }

    /// <summary> 取得指定的時刻的秒數. </summary>
    public int GetNotificationTime(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond)
    {
        // Returns a negative value for a moment already past, which the festival code checks for.
        return (int)new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond).Subtract(DateTime.Now).TotalSeconds;
    }

    /// <summary> 
    /// 體力滿通知
    /// 只有發一次
    /// </summary> 
    private void EnergyNotification()
    {
        // When energy is already full or there is no timer, no notification is sent, and slot 0 is
        // marked FullEnergy with ID 0.
        if (GetScheduleNotificationTime() == 0)
        {
            mSchedule[0].NotificationID = 0;
            mSchedule[0].FullEnergy = true;
        }
        else
        {
            mSchedule[0].FullEnergy = false;
            mSchedule[0].NotificationID = OffLineNoitification(GetScheduleNotificationTime(),
                                          200585, 200586, 200614);
        }
    }

    /// <summary> 
    /// 假日通知
    /// 自動發送星期六、日8個通知
    /// </summary> 
    private void HolidayNotification()
    {
        // 604800 is the number of seconds in 7 days, so i from 0 to 3 schedules four weekly
        // Saturday notifications in slots 1 to 4 and four Sunday notifications in slots 5 to 8.
        for (int i = 0; i < 4; i++)
        {
            //星期六
            mSchedule[i + 1].NotificationID = OffLineNoitification(GetSaturdayNotificationTime() + 604800 * i,
                                                                   200585, 200613, 200613);
            //星期日
            mSchedule[i + 1 + 4].NotificationID = OffLineNoitification(GetSundayNotificationTime() + 604800 * i,
                                                                   200585, 200613, 200613);
        }
    }

    /// <summary> 
    /// 世界魔王通知
    /// 自動發送
    /// 12:00
    /// 20:00
    /// </summary> 
    private void WorldBossNotification()
    {
        // Before noon, both of today's boss times are scheduled. After noon, it schedules the next
        // 20:00 (tomorrow's from 20:00 on) and tomorrow at noon.
        if (DateTime.Now.Hour < 12)
        {
            mSchedule[9].NotificationID = OffLineNoitification(GetNotificationTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0),
                                                               200585, 200613, 200613);
            mSchedule[10].NotificationID = OffLineNoitification(GetNotificationTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 20, 0, 0),
                                                               200585, 200613, 200613);
        }
        else
        {
            DateTime aTomorrow = DateTime.Now.AddDays(1);
            DateTime aEvening = DateTime.Now.Hour < 20 ? DateTime.Now : aTomorrow;
            mSchedule[9].NotificationID = OffLineNoitification(GetNotificationTime(aEvening.Year, aEvening.Month, aEvening.Day, 20, 0, 0),
                                                               200585, 200613, 200613);
            mSchedule[10].NotificationID = OffLineNoitification(GetNotificationTime(aTomorrow.Year, aTomorrow.Month, aTomorrow.Day, 12, 0, 0),
                                                               200585, 200613, 200613);
        }
    }

    /// <summary> 
    /// 節慶通知
    /// 自動發送年末與年初的節慶通知
    /// </summary> 
    private void FestivalNotification()
    {
        // Each fixed moment is scheduled only if it is still in the future. Otherwise its slot
        // keeps the value it already had.
        int aSeconds = GetNotificationTime(2013,12,25,12,0,0);
        if (aSeconds > 0)
        {
            mSchedule[11].NotificationID = OffLineNoitification(aSeconds, 200585, 200660, 200660); // 聖誕節中午
        }
        aSeconds = GetNotificationTime(2013, 12, 25, 20, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[12].NotificationID = OffLineNoitification(aSeconds, 200585, 200661, 200661); // 聖誕節晚上
        }
        aSeconds = GetNotificationTime(2013, 12, 31, 12, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[13].NotificationID = OffLineNoitification(aSeconds, 200585, 200662, 200662); // 跨年夜中午
        }
        aSeconds = GetNotificationTime(2013, 12, 31, 20, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[14].NotificationID = OffLineNoitification(aSeconds, 200585, 200663, 200663); // 跨年夜晚上
        }
        aSeconds = GetNotificationTime(2014, 1, 30, 12, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[15].NotificationID = OffLineNoitification(aSeconds, 200585, 200664, 200664); // 過年中午
        }
        aSeconds = GetNotificationTime(2014, 1, 30, 20, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[16].NotificationID = OffLineNoitification(aSeconds, 200585, 200665, 200665); // 過年晚上
        }
        aSeconds = GetNotificationTime(2014, 2, 14, 12, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[17].NotificationID = OffLineNoitification(aSeconds, 200585, 200666, 200666); // 西洋情人節中午
        }
        aSeconds = GetNotificationTime(2014, 2, 14, 20, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[18].NotificationID = OffLineNoitification(aSeconds, 200585, 200667, 200667); // 西洋情人節晚上
        }
        aSeconds = GetNotificationTime(2014, 3, 14, 12, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[19].NotificationID = OffLineNoitification(aSeconds, 200585, 200668, 200668); // 白色情人節中午
        }
        aSeconds = GetNotificationTime(2014, 3, 14, 20, 0, 0);
        if (aSeconds > 0)
        {
            mSchedule[20].NotificationID = OffLineNoitification(aSeconds, 200585, 200669, 200669); // 白色情人節晚上
        }
    }
    #endregion
}

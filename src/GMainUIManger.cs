/*
 * Loads the main menu UI once and keeps it as a static singleton. Init creates Self and starts an
 * asset-bundle load whose callback, MainMenuFinishData, builds the menu object, attaches MMainUI,
 * restores atlases, parents it under the 2D anchor and initializes it. A repeated Init only
 * re-initializes the existing UI. Free undoes this in reverse and clears Self. The three BackBtn
 * overloads all end in the full version, which sets up the back button, the title and the
 * right-hand buttons.
 */
using System.Collections.Generic;
public enum eLobby
{
    ePlayer = 0,
    eBattle,
    eCharacter,
    /// <summary>
    /// These are aliases: None, War and Soldier reuse 0, 1 and 2, so Friend continues from Soldier
    /// as 3, and the members after it run up to Welcome = 11.
    /// </summary>
    None = ePlayer,
    War = eBattle,
    Soldier = eCharacter,
    Friend,
    Other,
    Kacha,
    KachaRoom,
    Gift,
    Chat,
    Store,
    Trophy,
    Welcome,
}
public class TMainUIManger
{
    //現在位置
    public static eLobby sLobbyState;
    //names
    public string[] mUINameAy = {string.Empty, "戰場", "武將" };
    public MMainUI mUI;

    public TMainUIManger()
    {
    }
    /// <summary>
    /// Stays null until Init runs and is set back to null by Free, so other classes check it before
    /// they touch mUI.
    /// </summary>
    public static TMainUIManger Self = null;
    public static System.Collections.IEnumerator Init()
    {
        yield return true;
        // If Self already exists, Init only re-runs mUI.Init and does not load the bundle again.
        if (Self != null)
        {
            Self.mUI.Init();
            yield break;
        }
        Self = new TMainUIManger();
        DebugTime.Start();
        // Waits for the bundle load, and MainMenuFinishData receives the loaded objects as its
        // callback.
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.MainMenu,
           new GAssetDLoad.TOnAssetBundle(Self.MainMenuFinishData)));
    }
    public static System.Collections.IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }
        yield return true;
        // Teardown order: detach the UI, release its atlas bundle references, free the MainMenu
        // bundle, free the UI, then clear Self so the next Init loads everything again.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.MainMenu);
        Self.mUI.Free();
        Self = null;
    }
    //處理主介面的初始化
    System.Collections.IEnumerator MainMenuFinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;
        //拿到檔案資料
        UnityEngine.GameObject aMainObj = iBundle.Build("MainMenu", "MainMenu");
        //加入UI
        mUI = aMainObj.AddComponent<MMainUI>();
        // The atlases must be plugged back first, because the next two lines copy the first right
        // button's atlas and title font onto the second button.
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.mRightBtn2Bg.atlas = mUI.mRightBtnBg.atlas;
        mUI.mRight2Title.font = mUI.mRightTitle.font;
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(UnityEngine.Vector3.one);
        mUI.Init();
    }
    public void BackBtn(string iFunctionName, UnityEngine.GameObject iTargetObj, string iTitle)
    {
        // Short form: star, EMK and No are 0, and there is no second button (empty function name,
        // null target, background kind 0).
        BackBtn(iFunctionName, iTargetObj, iTitle, 0, 0, 0, string.Empty, null, string.Empty, 0);
    }
    public void BackBtn(string iFunctionName, UnityEngine.GameObject iTargetObj, string iTitle, string iFunctionName2, UnityEngine.GameObject iTargetObj2, string iTitile2, int iRightBgKind)
    {
        BackBtn(iFunctionName, iTargetObj, iTitle, 0, 0, 0, iFunctionName2, iTargetObj2, iTitile2, iRightBgKind);
    }
    //建立右上角元件
    public void BackBtn(string iFunctionName, UnityEngine.GameObject iTargetObj, string iTitle, int iStar, byte iEMK, int iNo, string iFunctionName2, UnityEngine.GameObject iTargetObj2, string iTitile2, int iRightBgKind)
    {
        //設定按按到我
        mUI.mBackBtnEvent.functionName = iFunctionName;
        mUI.mBackBtnEvent.target = iTargetObj;
        mUI.mBackBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
        // The back button sends iFunctionName to iTargetObj when clicked.
        mUI.mBackBtnEvent.SetActiveRecursively(true);
        //設定Title
        mUI.mTilte.text = iTitle;
        mUI.SetRightBtn(iTargetObj2, iFunctionName2, iTitile2, iRightBgKind);
        mUI.ShowBack(iStar, iEMK, iNo);
        // After SetRightBtn and ShowBack, the number frame, its text and the second right button
        // are always hidden, whatever arguments were passed.
        mUI.mRightBtnNumFrame.gameObject.SetActive(false);
        mUI.mRightBtnNumWord.gameObject.SetActive(false);
        mUI.mRightBtn2.gameObject.SetActive(false);
    }

    public string NowUIName
    {
        get { return mUINameAy[(byte)sLobbyState]; }
    }
}

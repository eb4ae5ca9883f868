/*
 * Builds and runs a single modal message box from the SystemFrame asset bundle. Init creates the
 * host object and loads the bundle; FinishData and BuildUI then wire the title, content and up to
 * three buttons. Each ShowBox call writes its texts and callbacks into shared fields, lays out the
 * buttons for its box type and scales the box up from near zero. A button click or a backdrop
 * release starts a scale-down tween that deactivates the box when it finishes. Free releases the
 * bundle and clears Self.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MInfoBox : MonoBehaviour {

    /// <summary>
    /// Single instance; set by Init and cleared by Free, and used by the static methods and by code
    /// elsewhere.
    /// </summary>
    public static MInfoBox Self;

    GameObject mMainObj;
    UISlicedSprite mBox;
    UISlicedSprite mBlack;
    TextMesh mTitle;
    TextMesh mContent;
    UIButtonMessage mOkBtn;
    UIButtonMessage mCancelBtn;
    UIButtonMessage mMiddleBtn;
    TextMesh mOkText;
    TextMesh mCancelText;
    TextMesh mMiddleText;
    UISprite mBackObj;
    /// <summary>
    /// Callbacks from the last ShowBox call; each button handler invokes its own one if it is not
    /// null.
    /// </summary>
    TOnEvent mOkEvent;
    TOnEvent mCancelEvent;
    TOnEvent mMiddleEvent;

    List<TInfoBoxData> mBoxList;
    UIEventListener mBoxEvent;

    private void Awake() {
        mBoxList = new List<TInfoBoxData>();
    }

    /// <summary>
    /// A second call returns at once while Self exists. The bundle load runs on MGameSys's
    /// coroutine runner, and FinishData is passed as the callback that receives the loaded objects.
    /// </summary>
    public static IEnumerator Init() {
        if(Self != null) yield break;
        GameObject Lobj = new GameObject("InfoBox");
        Self = Lobj.AddComponent<MInfoBox>();

        yield return true;
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SystemFrame, Self.FinishData));
    }

    /// <summary>
    /// Assumes Init has completed, since it dereferences Self.mMainObj without a check.
    /// </summary>
    public static IEnumerator Free() {
        Self.mMainObj.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mMainObj);
        GAssetDLoad.FreeBundle(CBundle.SystemFrame);
        Destroy(Self.gameObject);
        Self = null;
        yield return true;
    }

    IEnumerator FinishData(UnityEngine.Object[] iBundle) {
        yield return true;
        mMainObj = iBundle.Build("SystemFrame", "SystemFrame");
        // The frame is moved 1000 units along x while the atlas coroutine runs and moved back
        // afterwards, so its net position is unchanged.
        mMainObj.transform.Translate( 1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mMainObj));
        mMainObj.transform.Translate(-1000, 0, 0);

        Self.AddChild(mMainObj);
        // Starts inactive; ShowBox activates it and CloseEvent deactivates it again.
        Self.gameObject.SetActive(false);
        MGameSys.Self.Anchor2D.AddChild(Self.gameObject);

        Self.gameObject.LocalScale(Vector3.one);
        mMainObj.LocalScale(Vector3.one);
        Self.gameObject.LocalPostion(new Vector3(0, 0, -528.3605f));

        BuildUI();
    }

    void BuildUI() {
        mBackObj = mMainObj.GetComponent<UISprite>("BlackFrame");
        // The backdrop is fully transparent but gets a 30000 by 30000 collider, so it receives
        // presses that fall outside the buttons.
        mBackObj.AddComponent<BoxCollider>().center = new Vector3(0.5f, -0.5f, 0);
        mBackObj.GetComponent<BoxCollider>().size = new Vector3(30000, 30000, 1);
        mBackObj.alpha = 0;

        mTitle = mMainObj.GetComponent<TextMesh>("Title_Word");
        TDynamicTextManager.Self.AddFont(mTitle);

        mContent = mMainObj.GetComponent<TextMesh>("Main_Word");
        TDynamicTextManager.Self.AddFont(mContent);

        // Button_2 serves as OK and Button_1 as Cancel; the matching text meshes are looked up
        // under each one's Word child.
        mOkBtn = mMainObj.AddComponent<UIButtonMessage>("Button_2");
        UnityEngine.Object.Destroy(mOkBtn.GetComponent<UIButtonOffset>());
        mCancelBtn = mMainObj.AddComponent<UIButtonMessage>("Button_1");
        UnityEngine.Object.Destroy(mCancelBtn.GetComponent<UIButtonOffset>());

        mOkText = mMainObj.GetComponent<TextMesh>("Button_2/Word");
        TDynamicTextManager.Self.AddFont(mOkText);
        mCancelText = mMainObj.GetComponent<TextMesh>("Button_1/Word");
        TDynamicTextManager.Self.AddFont(mCancelText);

        mBlack = mMainObj.GetComponent<UISlicedSprite>("InfoFrame_1_1");
        mBox = mMainObj.GetComponent<UISlicedSprite>("WoodFrame");

        mOkBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mOkBtn.target = this.gameObject;
        // The functionName strings are resolved by name at click time, so they must match OkEvent,
        // CancelEvent and MiddleEvent exactly.
        mOkBtn.functionName = "OkEvent";

        mCancelBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mCancelBtn.target = this.gameObject;
        mCancelBtn.functionName = "CancelEvent";

        // The middle button is a clone of the OK button made after its setup, so it inherits the
        // Word and Background children; it is then re-parented beside OK and given its own
        // handler.
        mMiddleBtn = GBuild.BuildGameObject(mOkBtn.gameObject).GetComponent<UIButtonMessage>();
        mMiddleBtn.transform.parent = mOkBtn.transform.parent;
        mMiddleBtn.LocalScale(Vector3.one);
        mMiddleBtn.LocalPostion(new Vector3(0, -103.1943f, 38.42269f));
        mMiddleBtn.name = "Button_3";
        mMiddleBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mMiddleBtn.target = this.gameObject;
        mMiddleBtn.functionName = "MiddleEvent";
        mMiddleText = mMiddleBtn.GetComponent<TextMesh>("Word");
        TDynamicTextManager.Self.AddFont(mMiddleText);
        mMiddleText.text = string.Empty;
        mMiddleBtn.FindChild("Background").localScale = new Vector3(135, 80, 1);

        var Lobj = mMainObj.transform.Find("BlackFrame").gameObject;
        mBoxEvent = Lobj.gameObject.AddComponent<UIEventListener>();
        // NoBtn keeps this handler and the other layouts clear it, so only button-less boxes close
        // from a backdrop press.
        mBoxEvent.onPress = OnPress;

        // For EN the inner frame and wood frame are resized and moved once here, and the title is
        // shifted.
        if (CSystem.cLanguage == "EN") {
            var Ltemp = mMainObj.FindChild("InfoFrame_1_1").gameObject;
            Ltemp.LocalScale(new Vector3(369, 200, 1));
            Ltemp.LocalPostion(new Vector3(-183.8989f, 153.0437f, 38.42267f));

            Ltemp = mMainObj.FindChild("WoodFrame").gameObject;
            Ltemp.LocalScale(new Vector3(428, 380, 1));
            Ltemp.LocalPostion(new Vector3(-210.8489f, 209.2854f, 38));

            mTitle.gameObject.LocalPostion(new Vector3(5.513057f, 175.4617f, 68.98969f));
        }
    }

    void OnPress(GameObject go, bool aPress) {
        // Acts on release only, so pressing and letting go on the backdrop closes the box once.
        if(aPress == false) {
            CloseInfoBox();
        }
    }

    void SetBox() {
        // Only the z of the local position changes, and it depends on whether the current scene is
        // Game; this replaces the z set in FinishData.
        if(MMapChanSys.Self.mScene == EScene.Game) {
            Self.gameObject.transform.localPosition = new Vector3(Self.gameObject.transform.localPosition.x, Self.gameObject.transform.localPosition.y, -434.6907f);
        } else {
            Self.gameObject.transform.localPosition = new Vector3(Self.gameObject.transform.localPosition.x, Self.gameObject.transform.localPosition.y, -513.882f);
        }
    }

    public void ShowBox(TInfoBoxData iData) {
        SetBox();
        // The title text is wrapped in black color markup.
        mTitle.text = iData.TitleText.ToHtmlColor("#000000");

        if(CSystem.cLanguage == "EN") {
            // EN text is passed 40 to ToNewline and every other language 28.
            mContent.text = iData.ContentText.ToNewline(40);
        }
        else {
            mContent.text = iData.ContentText.ToNewline(28);
        }
        mOkText.text = iData.OkText;
        mCancelText.text = iData.CancelText;
        mMiddleText.text = iData.MiddleText;
        mOkEvent = iData.OkEvent;
        mCancelEvent = iData.CancelEvent;
        mMiddleEvent = iData.MiddleEvent;

        // Activates first, then drops the scale to 0.01 and tweens it back to one over 0.2
        // seconds.
        gameObject.SetActive(true);
        transform.localScale = new Vector3(0.01f, 0.01f, 1);
        TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        // SetBlack must run after mContent.text is set, because it wraps whatever text is already
        // there in color markup.
        SetBlack(iData.IsBlack);
        SetTitle(iData.IsTitle);
        if(iData.IsTextMiddle) {
            mContent.anchor = TextAnchor.MiddleCenter;
            mContent.alignment = TextAlignment.Center;
            mContent.transform.localPosition = new Vector3(5.513098f, 0.1103322f, 68.98965f);
        }
        else {
            mContent.anchor = TextAnchor.UpperLeft;
            mContent.alignment = TextAlignment.Left;
            mContent.transform.localPosition = new Vector3(-140.9328f, 67.42941f, 68.98965f);
        }
        // For EN the content is raised 35 units from the position chosen just above.
        if(CSystem.cLanguage == "EN") {
            mContent.transform.localPosition = new Vector3(mContent.transform.localPosition.x, mContent.transform.localPosition.y + 35, 68.98965f);
        }

        // A BoxType outside these four cases leaves every button as the previous box had it.
        switch(iData.BoxType) {
            case eBoxType.NoBtn:      NoBtn();   break;
            case eBoxType.OnlyBtn:    OnlyBtn(); break;
            case eBoxType.TwoBtn:     TwoBtn();  break;
            case eBoxType.ThreeBtn:   ThreeBtn(); break;
        }
    }

    public void ShowMessage(string iContent, string iTitle, TOnEvent iOkEvent = null) {
        // OK text comes from UI text 100001 and cancel text from 100002, but the OnlyBtn layout
        // hides the cancel button.
        TInfoBoxData Ldata = new TInfoBoxData(eBoxType.OnlyBtn, TUITextManager.Self.GetUIText(100001), TUITextManager.Self.GetUIText(100002), iTitle, iContent, iOkEvent, null, true, true, true, string.Empty, null);
        ShowBox(Ldata);
    }

    public void ShowBox(string iContent, string iTitle, string iOkText, TOnEvent iOkEvent) {
        // The given OK text is shown with Cancel labelled from UI text 100002; only OK has a
        // callback.
        TInfoBoxData Ldata = new TInfoBoxData(eBoxType.TwoBtn, iOkText, TUITextManager.Self.GetUIText(100002), iTitle, iContent, iOkEvent, null, true, true, true, string.Empty, null);
        ShowBox(Ldata);
    }

    public void ShowBox(string iContent, string iTitle) {
        // Builds a box without buttons, closed by releasing a press on the backdrop.
        TInfoBoxData Ldata = new TInfoBoxData(eBoxType.NoBtn, string.Empty, string.Empty, iTitle, iContent, null, null, false, false, false, string.Empty, null);
        ShowBox(Ldata);
    }

    void NoBtn() {
        mBoxEvent.onPress = OnPress;
        mOkBtn.gameObject.SetActive(false);
        mCancelBtn.gameObject.SetActive(false);
        mMiddleBtn.gameObject.SetActive(false);
    }

    void OnlyBtn() {
        mBoxEvent.onPress = null;
        mOkBtn.gameObject.SetActive(true);
        mCancelBtn.gameObject.SetActive(false);
        mMiddleBtn.gameObject.SetActive(false);
        mOkBtn.transform.localPosition = new Vector3(7.40661f, -103.1943f, 38.42269f);
        // Each layout sets the OK background scale again, because ThreeBtn shrinks it to 135 and
        // the next box reuses the same objects.
        mOkBtn.FindChild("Background").localScale = new Vector3(150, 80, 1);
    }

    void TwoBtn() {
        mBoxEvent.onPress = null;
        mOkBtn.gameObject.SetActive(true);
        mCancelBtn.gameObject.SetActive(true);
        mMiddleBtn.gameObject.SetActive(false);
        mCancelBtn.transform.localPosition = new Vector3(-91.22567f, -103.1943f, 38.42269f);
        mOkBtn.transform.localPosition = new Vector3(91.96891f, -103.1943f, 38.42269f);
        mOkBtn.FindChild("Background").localScale = new Vector3(150, 80, 1);
        mCancelBtn.FindChild("Background").localScale = new Vector3(150, 80, 1);
    }

    void ThreeBtn() {
        mBoxEvent.onPress = null;
        mOkBtn.gameObject.SetActive(true);
        mCancelBtn.gameObject.SetActive(true);
        mMiddleBtn.gameObject.SetActive(true);
        // With three buttons the outer two move to x = -125 and 125, leaving room for the clone
        // placed at x = 0 in BuildUI.
        mCancelBtn.transform.localPosition = new Vector3(-125, -103.1943f, 38.42269f);
        mOkBtn.transform.localPosition = new Vector3(125, -103.1943f, 38.42269f);
        mOkBtn.FindChild("Background").localScale = new Vector3(135, 80, 1);
        mCancelBtn.FindChild("Background").localScale = new Vector3(135, 80, 1);
    }

    void OkEvent() {
        // The close tween starts before the callback runs, so a callback that opens another box
        // does so while the box is still active.
        EventEnd();
        if(mOkEvent != null) mOkEvent();
    }

    void CancelEvent() {
        EventEnd();
        if(mCancelEvent != null) mCancelEvent();
    }

    void MiddleEvent() {
        EventEnd();
        if(mMiddleEvent != null) mMiddleEvent();
    }

    void EventEnd() {
        CloseInfoBox();
    }

    public void CloseInfoBox() {
        // An inactive box is left alone; an active one, even mid-close, restarts the shrink tween.
        if(!gameObject.activeSelf) return;

        TweenScale.Begin(gameObject, 0.2f, new Vector3(0.01f, 0.01f , 1));
        // Begin adds or reuses a TweenScale on this object; its finish hook then calls CloseEvent
        // by name.
        TweenScale Ltween = GetComponent<TweenScale>();
        Ltween.callWhenFinished = "CloseEvent";
        Ltween.eventReceiver = gameObject;
    }

    /// <summary>
    /// Must stay public and keep this name, since the tween's callWhenFinished looks it up by
    /// string.
    /// </summary>
    public void CloseEvent() {
        gameObject.SetActive(false);
    }

    void SetTitle(bool iVisible) {
        mTitle.gameObject.SetActive(iVisible);
    }

    void SetBlack(bool iVisible) {
        mBlack.gameObject.SetActive(iVisible);
        // Visible means white content text and hidden means black.
        if(iVisible == true){
            mContent.text = mContent.text.ToHtmlColor("#FFFFFF");
        } else {
            mContent.text = mContent.text.ToHtmlColor("#000000");
        }
    }
}

/*
 * Drives a settings screen with paired on and off buttons for music, sound effects, graphics
 * quality and weather effects, plus a confirm button. Init rebuilds and rewires the prefab once.
 * Each Show calls RefreshUI, which paints the buttons from TSettingManager and takes its values
 * into mTempSetting. Clicks reach the handlers by method name through UIButtonMessage and edit
 * only mTempSetting, except the weather toggle, which also sets PuzzleConst.IsWeatherOpen at once.
 * ComfirmChange pushes mTempSetting into TSettingManager, saves and applies it, and then leaves
 * through SettingToCollectionMenu, which resyncs the weather flag from the stored settings.
 */
using UnityEngine;

public class MSettingUI : MBaseUI
{
    private TextMesh mText_Title;
    private TextMesh mText_Bgm;
    private UIButtonMessage mBtn_BgmOn;
    private UIButtonMessage mBtn_BgmOff;

    private TextMesh mText_Se;
    private UIButtonMessage mBtn_SeOn;
    private UIButtonMessage mBtn_SeOff;

    private TextMesh mText_Quality;
    private UIButtonMessage mBtn_QualityHigh;
    private UIButtonMessage mBtn_QualityLow;

    private TextMesh mText_WeatherEffect;
    private UIButtonMessage mBtn_WeatherEffectOn;
    private UIButtonMessage mBtn_WeatherEffectOff;

    private TextMesh mText_Comfirm;
    private UIButtonMessage mBtn_Comfirm;

    /// <summary>
    /// Working copy of the settings, filled by RefreshUI from TSettingManager.GetSettings and
    /// changed by the click handlers; nothing is stored until ComfirmChange passes its fields to
    /// TSettingManager.
    /// </summary>
    private sConfigSetting mTempSetting;

    /// <summary>
    /// Must run before the first Show, since RefreshUI and the SetBtn_ methods use the button
    /// fields assigned here.
    /// </summary>
    public void Init ()
    {
        // Moves the quality row and the confirm button down and enlarges both frames, making room
        // for the weather row added below at y -394.
        this.FindChild("Frame/Skill").gameObject.LocalPostion(new Vector3(27.62056f, -314, 156.3515f));
        this.FindChild("Frame/BackBtn").gameObject.LocalPostion(new Vector3(213.7886f, -506, 156.3515f));

        this.GetComponent<UISlicedSprite>("Frame/InfoFrame").gameObject.LocalScale(new Vector3(502.1766f, 350, 1));
        this.GetComponent<UISlicedSprite>("Frame/WoodFrame").gameObject.LocalScale(new Vector3(556.2f, 535, 1));
        this.GetComponent<UIButtonOffset>("Frame/BackBtn").enabled = false;


        // The weather row is a copy of the BGM row. It must be renamed WeatherEffect and parented
        // under Frame before the Frame/WeatherEffect lookups further down, or those paths will not
        // resolve.
        GameObject aObj = GBuild.BuildGameObject(this.FindChild("Frame/BGM").gameObject);
        aObj.transform.parent = this.FindChild("Frame");
        aObj.name = "WeatherEffect";
        aObj.LocalPostion(new Vector3(27.62033f, -394f, 156.3517f));
        aObj.LocalScale(Vector3.one);

        // 設定BgmBTN
        mBtn_BgmOn = this.AddComponent<UIButtonMessage>("Frame/BGM/OnBtn");

        // All eight option buttons get the same treatment: a UIButton is added and takes the tween
        // target, pressed colour and duration from the prefab's UIButtonColor; it uses white when
        // disabled and grey by default and on hover; the old UIButtonColor is then destroyed. The
        // SetBtn_ methods rely on these colours to show the current choice.
        UIButton nUIButton = mBtn_BgmOn.AddComponent<UIButton>();
        UIButtonColor nUIButtonColor = mBtn_BgmOn.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        mBtn_BgmOff = this.AddComponent<UIButtonMessage>("Frame/BGM/OffBtn");

        nUIButton = mBtn_BgmOff.AddComponent<UIButton>();
        nUIButtonColor = mBtn_BgmOff.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        // 設定SeBTN

        mBtn_SeOn = this.AddComponent<UIButtonMessage>("Frame/Sort/OnBtn");

        nUIButton = mBtn_SeOn.AddComponent<UIButton>();
        nUIButtonColor = mBtn_SeOn.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        mBtn_SeOff = this.AddComponent<UIButtonMessage>("Frame/Sort/OffBtn");

        nUIButton = mBtn_SeOff.AddComponent<UIButton>();
        nUIButtonColor = mBtn_SeOff.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        //設定graphic
        mBtn_QualityHigh = this.AddComponent<UIButtonMessage>("Frame/Skill/OnBtn");

        nUIButton = mBtn_QualityHigh.AddComponent<UIButton>();
        nUIButtonColor = mBtn_QualityHigh.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        mBtn_QualityLow = this.AddComponent<UIButtonMessage>("Frame/Skill/OffBtn");

        nUIButton = mBtn_QualityLow.AddComponent<UIButton>();
        nUIButtonColor = mBtn_QualityLow.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);


        //設定WeatherEffect

        mBtn_WeatherEffectOn = this.AddComponent<UIButtonMessage>("Frame/WeatherEffect/OnBtn");

        nUIButton = mBtn_WeatherEffectOn.AddComponent<UIButton>();
        nUIButtonColor = mBtn_WeatherEffectOn.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        mBtn_WeatherEffectOff = this.AddComponent<UIButtonMessage>("Frame/WeatherEffect/OffBtn");

        nUIButton = mBtn_WeatherEffectOff.AddComponent<UIButton>();
        nUIButtonColor = mBtn_WeatherEffectOff.GetComponent<UIButtonColor>();
        nUIButton.tweenTarget = nUIButtonColor.tweenTarget;
        nUIButton.hover = Color.grey;
        nUIButton.pressed = nUIButtonColor.pressed;
        nUIButton.duration = nUIButtonColor.duration;
        nUIButton.disabledColor = Color.white;
        nUIButton.defaultColor = Color.grey;
        Destroy(nUIButtonColor);

        // The prefab's back button becomes the confirm button, and its click goes to
        // ComfirmChange.
        mBtn_Comfirm = this.AddComponent<UIButtonMessage>("Frame/BackBtn");

        mText_Bgm = this.GetComponent<TextMesh>("Frame/BGM/Word");
        // Each label is registered with TDynamicTextManager before its localized text from
        // TUITextManager is set, and the same pattern repeats for every TextMesh below.
        TDynamicTextManager.Self.AddFont(mText_Bgm);
        mText_Bgm.text = TUITextManager.Self.GetUIText(200420);

        mText_Se = this.GetComponent<TextMesh>("Frame/Sort/Word");
        TDynamicTextManager.Self.AddFont(mText_Se);
        mText_Se.text = TUITextManager.Self.GetUIText(200421);

        mText_Quality = this.GetComponent<TextMesh>("Frame/Skill/Word");
        TDynamicTextManager.Self.AddFont(mText_Quality);
        mText_Quality.text = TUITextManager.Self.GetUIText(200422);

        //WeatherEffect
        mText_WeatherEffect = this.GetComponent<TextMesh>("Frame/WeatherEffect/Word");
        TDynamicTextManager.Self.AddFont(mText_WeatherEffect);
        mText_WeatherEffect.text = TUITextManager.Self.GetUIText(200651);

        mText_Comfirm = this.GetComponent<TextMesh>("Frame/BackBtn/Word");
        TDynamicTextManager.Self.AddFont(mText_Comfirm);
        mText_Comfirm.text = TUITextManager.Self.GetUIText(10247);

        mText_Title = this.GetComponent<TextMesh>("Frame/Word_Title");
        TDynamicTextManager.Self.AddFont(mText_Title);
        // The title text is also passed through ToHtmlColor with black.
        mText_Title.text = TUITextManager.Self.GetUIText(10299).ToHtmlColor("#000000");

        // Each UIButtonMessage calls the named method on this object when clicked, so the
        // functionName strings below must match the public handler names at the end of the class.
        // Renaming a handler without updating its string disconnects the button.
        mBtn_BgmOn.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_BgmOff.trigger = UIButtonMessage.Trigger.OnClick;

        mBtn_SeOn.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_SeOff.trigger = UIButtonMessage.Trigger.OnClick;

        mBtn_QualityHigh.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_QualityLow.trigger = UIButtonMessage.Trigger.OnClick;
        //WeatherEffect
        mBtn_WeatherEffectOn.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_WeatherEffectOff.trigger = UIButtonMessage.Trigger.OnClick;

        mBtn_BgmOn.target = gameObject;
        mBtn_BgmOff.target = gameObject;

        mBtn_SeOn.target = gameObject;
        mBtn_SeOff.target = gameObject;

        mBtn_QualityHigh.target = gameObject;
        mBtn_QualityLow.target = gameObject;

        //WeatherEffect
        mBtn_WeatherEffectOn.target = gameObject;
        mBtn_WeatherEffectOff.target = gameObject;

        mBtn_BgmOn.functionName = "BgmOnEvent";
        mBtn_BgmOff.functionName = "BgmOffEvent";

        mBtn_SeOn.functionName = "SeOnEvent";
        mBtn_SeOff.functionName = "SeOffEvent";

        mBtn_QualityHigh.functionName = "QualityHighEvent";
        mBtn_QualityLow.functionName = "QualityLowEvent";
//WeatherEffect
        mBtn_WeatherEffectOn.functionName = "WeatherEffectOnEvent";
        mBtn_WeatherEffectOff.functionName = "WeatherEffectOffEvent";


        mBtn_Comfirm.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_Comfirm.target = gameObject;
        mBtn_Comfirm.functionName = "ComfirmChange";

        TextMesh aText;
        // The music, sound effect and weather rows share the same on and off label ids, while the
        // quality row uses its own pair.
        aText = this.GetComponent<TextMesh>("Frame/BGM/OnBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200425);
        aText = this.GetComponent<TextMesh>("Frame/BGM/OffBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200426);

        aText = this.GetComponent<TextMesh>("Frame/Sort/OnBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200425);
        aText = this.GetComponent<TextMesh>("Frame/Sort/OffBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200426);

        aText = this.GetComponent<TextMesh>("Frame/Skill/OnBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200423);
        aText = this.GetComponent<TextMesh>("Frame/Skill/OffBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200424);

        //WeatherEffect
        aText = this.GetComponent<TextMesh>("Frame/WeatherEffect/OnBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200425);
        aText = this.GetComponent<TextMesh>("Frame/WeatherEffect/OffBtn/Word");
        TDynamicTextManager.Self.AddFont(aText);
        aText.text = TUITextManager.Self.GetUIText(200426);
    }

    /// <summary>
    /// Destroys the whole screen object. TSettingManager.Free calls this only after detaching the
    /// object and releasing its atlas and bundle.
    /// </summary>
    public void Free()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Reloads the button states before the panel moves to mOrinPos and plays its animation, so
    /// each opening shows the stored settings and drops any choices left unconfirmed.
    /// </summary>
    public override void Show()
    {
        gameObject.SetActive(true);
        RefreshUI();
        this.LocalPostion(mOrinPos);
        animation.Play();
    }

    /// <summary>
    /// Parks the panel at HidePos before deactivating it.
    /// </summary>
    public override void UnShow()
    {
        this.LocalPostion(HidePos);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks this as the current UI, shows it, and registers the shared back button to send
    /// SettingToCollectionMenu to this object, so backing out leaves without saving. It also shows
    /// the version object, which SettingToCollectionMenu hides again.
    /// </summary>
    public void ToSetting()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn("SettingToCollectionMenu", this.gameObject, TUITextManager.Self.GetUIText(10247));

        TMainUIManger.Self.mUI.mVersion.gameObject.SetActive(true);
    }

    public void SettingToCollectionMenu()
    {
        // Resets the weather flag to the stored value. After a back press this undoes an
        // unconfirmed weather toggle; after ComfirmChange it equals the newly saved value.
        PuzzleConst.IsWeatherOpen = TSettingManager.Self.isWeatherEffectOn();
        TMainUIManger.Self.mUI.mVersion.gameObject.SetActive(false);
        TCollectionMenuMgr.Self.mUI.gameObject.SetActive(true);
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack(TCollectionMenuMgr.Self.mUI.gameObject, "ToCollectionMenu");
        
    }

    /// <summary>
    /// Reads the stored settings into mTempSetting, which the handlers edit until ComfirmChange
    /// writes them back.
    /// </summary>
    private void RefreshUI()
    {
        // The buttons are painted from the stored values before mTempSetting is taken, so the
        // display and the working copy start out equal.
        SetBtn_Bgm(TSettingManager.Self.isMusicOn());
        SetBtn_Se(TSettingManager.Self.isSoundEffectOn());
        SetBtn_HighQuality(TSettingManager.Self.isHighQuality());
        //WeatherEffect
        SetBtn_WeatherEffect(TSettingManager.Self.isWeatherEffectOn());
        // This must come before the quality check below, which overrides mIsQualityHigh in the
        // working copy.
        mTempSetting = TSettingManager.Self.GetSettings();

        // When high quality is not allowed, the buttons show low and the working copy is forced to
        // false. The high button's message, scale, offset and colour components are disabled, and
        // its label is replaced. The else branch undoes each of these changes, because RefreshUI
        // runs on every Show.
        if (!MGameSys.Self.IsDefaultQualityHigh)
        {
            SetBtn_HighQuality(false);
            mBtn_QualityHigh.enabled = false;
            mTempSetting.mIsQualityHigh = false;
            mBtn_QualityHigh.GetComponent<UIButtonScale>().enabled = false;
            mBtn_QualityHigh.GetComponent<UIButtonOffset>().enabled = false;
            mBtn_QualityHigh.GetComponent<UIButton>().enabled = false;

            TextMesh nProhibitText = this.GetComponent<TextMesh>("Frame/Skill/OnBtn/Word");
            nProhibitText.text = TUITextManager.Self.GetUIText(200427);
        }
        else
        {
            mBtn_QualityHigh.enabled = true;
            mBtn_QualityHigh.GetComponent<UIButtonScale>().enabled = true;
            mBtn_QualityHigh.GetComponent<UIButtonOffset>().enabled = true;
            mBtn_QualityHigh.GetComponent<UIButton>().enabled = true;

            TextMesh nProhibitText = this.GetComponent<TextMesh>("Frame/Skill/OnBtn/Word");
            nProhibitText.text = TUITextManager.Self.GetUIText(200423);
        }
    }

    /// <summary>
    /// iBool is the current state. The button for that state gets isEnabled false and shows the
    /// white disabled colour, while the other button stays enabled in grey. For example,
    /// SetBtn_Bgm(true) whites out On and leaves Off grey. The other SetBtn_ methods follow the
    /// same rule for their pairs.
    /// </summary>
    private void SetBtn_Bgm(bool iBool)
    {
        UIButton nCheckBox = mBtn_BgmOn.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = !iBool;
        nCheckBox.UpdateColor(!iBool, true);

        nCheckBox = mBtn_BgmOff.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = iBool;
        nCheckBox.UpdateColor(iBool, true);
    }

    private void SetBtn_Se(bool iBool)
    {
        UIButton nCheckBox = mBtn_SeOn.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = !iBool;
        nCheckBox.UpdateColor(!iBool, true);

        nCheckBox = mBtn_SeOff.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = iBool;
        nCheckBox.UpdateColor(iBool, true);
    }

    private void SetBtn_HighQuality(bool iBool)
    {
        UIButton nCheckBox = mBtn_QualityHigh.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = !iBool;
        nCheckBox.UpdateColor(!iBool, true);

        nCheckBox = mBtn_QualityLow.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = iBool;
        nCheckBox.UpdateColor(iBool, true);
    }
    //WeatherEffect
    private void SetBtn_WeatherEffect(bool iBool)
    {
        UIButton nCheckBox = mBtn_WeatherEffectOn.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = !iBool;
        nCheckBox.UpdateColor(!iBool, true);

        nCheckBox = mBtn_WeatherEffectOff.GetComponent<UIButton>();
        nCheckBox.disabledColor = Color.white;
        nCheckBox.defaultColor = Color.grey;
        nCheckBox.isEnabled = iBool;
        nCheckBox.UpdateColor(iBool, true);
    }

    #region int signal event
    /// <summary>
    /// Each handler below updates one field of mTempSetting and repaints its pair of buttons,
    /// leaving storage untouched until ComfirmChange.
    /// </summary>
    public void BgmOnEvent ()
    {
        mTempSetting.mIsMusicOn = true;
        SetBtn_Bgm(true);
    }

    public void BgmOffEvent ()
    {
        mTempSetting.mIsMusicOn = false;
        SetBtn_Bgm(false);
    }

    public void SeOnEvent ()
    {
        mTempSetting.mIsSeOn = true;
        SetBtn_Se(true);
    }

    public void SeOffEvent ()
    {
        mTempSetting.mIsSeOn = false;
        SetBtn_Se(false);
    }

    public void QualityHighEvent ()
    {
        // Ignores the click when high quality is not allowed, in addition to the disabling done in
        // RefreshUI.
        if (!MGameSys.Self.IsDefaultQualityHigh)
            return;

        mTempSetting.mIsQualityHigh = true;
        SetBtn_HighQuality(true);
    }

    public void QualityLowEvent ()
    {
        mTempSetting.mIsQualityHigh = false;
        SetBtn_HighQuality(false);
    }
	//WeatherEffect
	public void WeatherEffectOnEvent()
    {
		// Turning weather on does nothing while DefineCenter.sIsFallDownload is set; turning it
		// off has no such check.
		if(DefineCenter.sIsFallDownload)
			return;
        mTempSetting.mISWeatherEffectOn = true;
        SetBtn_WeatherEffect(true);
		// The weather flag takes effect immediately, before confirm, unlike the other toggles;
		// leaving without confirming puts it back.
		PuzzleConst.IsWeatherOpen = mTempSetting.mISWeatherEffectOn;
    }
	
	public void WeatherEffectOffEvent()
    {
        mTempSetting.mISWeatherEffectOn = false;
        SetBtn_WeatherEffect(false);
		PuzzleConst.IsWeatherOpen = mTempSetting.mISWeatherEffectOn;
    }

    public void ComfirmChange ()
    {
        // The values are copied into TSettingManager, then saved to Config.xml, then applied;
        // SetWeatherEffect also updates PuzzleConst.IsWeatherOpen. ApplySetting(false) changes
        // music and sound effects now but not the quality level, which only ApplySetting(true) in
        // the TSettingManager constructor sets.
        TSettingManager.Self.SetMusic(mTempSetting.mIsMusicOn);
        TSettingManager.Self.SetSoundEffect(mTempSetting.mIsSeOn);
        TSettingManager.Self.SetHighQuality(mTempSetting.mIsQualityHigh);
		//WeatherEffect
		TSettingManager.Self.SetWeatherEffect(mTempSetting.mISWeatherEffectOn);
        TSettingManager.Self.SaveSetting();
        TSettingManager.Self.ApplySetting(false);
        // Leaves the screen the same way the back button does.
        SettingToCollectionMenu();
    }
    #endregion
}

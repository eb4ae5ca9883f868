/*
 * Holds the persistent settings loaded from Config.xml and pushes them into the music player, the
 * quality level and PuzzleConst.IsWeatherOpen. Init creates Self, and the constructor loads and
 * applies the settings at once, so they take effect before any screen exists. InitUI loads the
 * Setting bundle on demand, and SettingFinishData builds the MSettingUI, which Free tears down.
 * The getters and setters only touch the in-memory copy until SaveSetting writes it out.
 */
using UnityEngine;
using System.Collections;

public class TSettingManager
{
    public static TSettingManager Self;
    public MSettingUI mUI;

    private sConfigSetting mSettings;

    public TSettingManager ()
    {
        LoadSetting();
        ApplySetting(true);
    }

    public static IEnumerator Init ()
    {
        if (Self != null)
        {
            yield break;
        }

        Self = new TSettingManager();
    }

    public static IEnumerator InitUI ()
    {
        if (Self == null)
        {
            yield return MGameSys.DoStartCoroutine(Init());
        }
        // The screen bundle is loaded only once, and later calls reuse mUI.
        if (Self.mUI == null)
        {
            yield return MGameSys.DoStartCoroutine(GAssetDLoad.LoadAsset(CBundle.Setting, Self.SettingFinishData));
        }
    }

    public static IEnumerator Free ()
    {
        if (Self == null)
        {
            yield break;
        }
        // The screen and its bundle are there only once InitUI has loaded them.
        if (Self.mUI == null)
        {
            Self = null;
            yield break;
        }

        Self.mUI.RemoveParent();

        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.Setting);

        Self.mUI.Free();
        Self = null;
    }

    /// <summary>
    /// set the setting to engine
    /// </summary>
    public void ApplySetting (bool UpdateGraphics)
    {
        // Music is started or stopped only when the flag differs from what MMusic already has, so
        // repeated applies do not restart the background track.
        if (mSettings.mIsMusicOn)
        {
            if (MMusic.Self.mPlayMusic != mSettings.mIsMusicOn)
            {
                MMusic.Self.mPlayMusic = mSettings.mIsMusicOn;
                MMusic.Self.PlayBack();
            }
        }
        else
        {
            if (MMusic.Self.mPlayMusic != mSettings.mIsMusicOn)
            {
                MMusic.Self.mPlayMusic = mSettings.mIsMusicOn;
                MMusic.Self.StopBack();
                MMusic.Self.StopAndClearAllMusic();
            }
        }

        // The sound effect flag is copied on every call, and any effects still playing are stopped
        // when it is off.
        MMusic.Self.mPlayEffect = mSettings.mIsSeOn;

        if (mSettings.mIsSeOn == false)
        {
            MMusic.Self.StopEff();
            MMusic.Self.StopAndClearAllEff();
        }
        
        if (UpdateGraphics)
        {
            // Level 1 is used only when high quality is both chosen and allowed by
            // IsDefaultQualityHigh; every other case uses level 0.
            if (mSettings.mIsQualityHigh)
            {
                if (MGameSys.Self.IsDefaultQualityHigh)
                    QualitySettings.SetQualityLevel(1, false);
                else
                    QualitySettings.SetQualityLevel(0, false);
            }
            else
            {
                QualitySettings.SetQualityLevel(0, false);
            }
        }
    }

    /// <summary>
    /// Load Setting From Xml
    /// </summary>
    public void LoadSetting ()
    {
        mSettings = XmlSaveLoad<sConfigSetting>.LoadXml(EXMLKind.ELocal, "Config.xml");

        // mIsConfig false marks a file without saved settings. Defaults are filled in, with high
        // quality following the device default and weather off, and written back at once.
        if (mSettings.mIsConfig == false)
        {
            mSettings.mIsConfig = true;
            mSettings.mIsMusicOn = true;
            mSettings.mIsSeOn = true;
            mSettings.mIsQualityHigh = MGameSys.Self.IsDefaultQualityHigh;
            mSettings.mISWeatherEffectOn = false;
            SaveSetting();
        }
		
		// Keeps the weather flag in step with the loaded value.
		PuzzleConst.IsWeatherOpen = mSettings.mISWeatherEffectOn;
    }

    /// <summary>
    /// Save Setting to Xml
    /// </summary>
    public void SaveSetting ()
    {
        XmlSaveLoad<sConfigSetting>.SaveXML(EXMLKind.ELocal, "Config.xml", mSettings);
    }

    public bool isMusicOn ()
    {
        return mSettings.mIsMusicOn;
    }

    public bool isSoundEffectOn ()
    {
        return mSettings.mIsSeOn;
    }

    public bool isHighQuality ()
    {
        return mSettings.mIsQualityHigh;
    }
	
	//WeatherEffect
	public bool isWeatherEffectOn()
    {
        return mSettings.mISWeatherEffectOn;
    }

    public void SetMusic (bool iBool)
    {
        mSettings.mIsMusicOn = iBool;
    }

    public void SetSoundEffect (bool iBool)
    {
        mSettings.mIsSeOn = iBool;
    }

    public void SetHighQuality (bool iBool)
    {
        mSettings.mIsQualityHigh = iBool;
    }
	
	//WeatherEffect
	public void SetWeatherEffect (bool iBool)
    {
        mSettings.mISWeatherEffectOn = iBool;
		PuzzleConst.IsWeatherOpen = mSettings.mISWeatherEffectOn;
    }


    public sConfigSetting GetSettings ()
    {
        return mSettings;
    }

    IEnumerator SettingFinishData (Object[] iBundle)
    {
        yield return true;

        // The screen is built 1000 units aside and stays active while its atlases are plugged back
        // and Init runs, then it is deactivated. Show later brings it on screen by moving it to
        // mOrinPos.
        GameObject aObj = iBundle.Build("Setting", "Setting");

        mUI = aObj.AddComponent<MSettingUI>();
        aObj.transform.Translate(1000, 0, 0);
        aObj.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        mUI.mOrinPos = new Vector3(0, 0, -100);
        mUI.HidePos = new Vector3(1000, 0, -100);
        mUI.Init();
        aObj.SetActive(false);
    }
}

using UnityEngine;
using System.Collections;
using System;

public class TWarSettingManager
{
    /// <summary>
    /// Saved state for the five toggles and the mWarSet flag. Each setter also copies its value
    /// into a PuzzleConst static, so the two stay in step only when changes go through these
    /// methods.
    /// </summary>
    private sWarSetting mSettings;
    /// <summary>
    /// The single instance. Init creates it, Free clears it, and the static coroutines work through
    /// it.
    /// </summary>
    public static TWarSettingManager Self;
    public MWarSettingUI mUI;

    public TWarSettingManager()
    {
        LoadSetting();
    }
    /// <summary>
    /// Does nothing when an instance already exists, so calling it twice keeps the first instance
    /// and its loaded settings.
    /// </summary>
    public static IEnumerator Init()
    {
        if (Self != null)
        {
            yield break;  
        }
        Self = new TWarSettingManager();
    }
    /// <summary>
    /// Creates the instance first if needed, then loads the Setting bundle only when no screen
    /// exists yet. WarSettingFinishData receives the loaded objects and sets mUI.
    /// </summary>
    public static IEnumerator InitUI()
    {
        if (Self == null)
        {
            yield return MGameSys.DoStartCoroutine(Init());
        }
        if (Self.mUI == null)
        {
            yield return MGameSys.DoStartCoroutine(GAssetDLoad.LoadAsset(CBundle.Setting,Self.WarSettingFinishData));
        }
    }
    public static IEnumerator Free()
    {
        if (Self ==  null)
        {
            yield break;
        }
        // The screen and its bundle are there only once InitUI has loaded them.
        if (Self.mUI == null)
        {
            Self = null;
            yield break;
        }
        // Detaches the screen and releases its atlases and the Setting bundle while the object
        // still exists, then frees the screen and drops the instance.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.Setting);
        Self.mUI.Free();
        Self = null;
    }
    public  void LoadSetting()
    {
        mSettings = XmlSaveLoad<sWarSetting>.LoadXml(EXMLKind.EXK_LOCAL, "WarSet.xml", TXMLLoadType.XLT_Bundle);
        // A false mWarSet marks settings that were never filled in. Defaults are set, the flag is
        // raised and the file is saved, so later loads of that file skip this block.
        if (!mSettings.mWarSet)
        {
            mSettings.mWarSet = true;
            // Example: quality level 0 with language "EN" ends with the 3D fight NPC toggle on and
            // the three-eliminate, NPC effect, weapon effect and cute-picture toggles all off.
            if (QualitySettings.GetQualityLevel() == 0)
            {
                mSettings.mThreeEliminatePlay = true;
                mSettings.mIs3DFightNPC = true;
                mSettings.mNPCSpecialEffect = false;
                mSettings.mWeaponSpecialEffect = false;
                mSettings.mCutePicEff = false;
            }
            else
            {
                mSettings.mThreeEliminatePlay = true;
                mSettings.mIs3DFightNPC = true;
                mSettings.mNPCSpecialEffect = true;
                mSettings.mWeaponSpecialEffect = true;
                mSettings.mCutePicEff = false;
            }

            if (CSystem.cLanguage == "EN")
            {
                mSettings.mThreeEliminatePlay = false;
            }

            SaveSetting();
        }

        //本地PuzzleConst缓存修改
        PuzzleConst.Is3DFightNPC = mSettings.mIs3DFightNPC;
        PuzzleConst.IsEleChange = mSettings.mThreeEliminatePlay;
        PuzzleConst.IsFlashLight = mSettings.mNPCSpecialEffect;
        PuzzleConst.IsWeaponLight = mSettings.mWeaponSpecialEffect;
        PuzzleConst.IsCutePic = mSettings.mCutePicEff;
    }
    public void SaveSetting()
    {
        XmlSaveLoad<sWarSetting>.SaveXML(EXMLKind.EXK_LOCAL, "WarSet.xml", mSettings, TXMLLoadType.XLT_Bundle);
    }

    public bool ThreeEliminatePlay()
    {
        return mSettings.mThreeEliminatePlay;
    }
    public bool Is3DFightNPC()
    {
        return mSettings.mIs3DFightNPC;
    }
    public bool NPCSpecialEffect()
    {
        return mSettings.mNPCSpecialEffect;
    }
    public bool WeaponSpecialEffect()
    {
        return mSettings.mWeaponSpecialEffect;
    }
    public bool CutePicEff()
    {
        return mSettings.mCutePicEff;
    }

    /// <summary>
    /// The setters change memory and PuzzleConst only; nothing is written to WarSet.xml until
    /// SaveSetting runs.
    /// </summary>
    public  void SetThreeEliminatePlay(bool iBool)
    {
        mSettings.mThreeEliminatePlay = iBool;
        PuzzleConst.IsEleChange = mSettings.mThreeEliminatePlay;
    }
    public  void SetIs3DFightNPC(bool iBool)
    {
        mSettings.mIs3DFightNPC = iBool;
        PuzzleConst.Is3DFightNPC = mSettings.mIs3DFightNPC;
    }
    public  void SetNPCSpecialEffect(bool iBool)
    {
        mSettings.mNPCSpecialEffect = iBool;
        PuzzleConst.IsFlashLight = mSettings.mNPCSpecialEffect;
    }
    public  void SetWeaponSpecialEffect(bool iBool)
    {
        mSettings.mWeaponSpecialEffect = iBool;
        PuzzleConst.IsWeaponLight = mSettings.mWeaponSpecialEffect;
    }
    public void SetCutePicEff(bool iBool)
    {
        mSettings.mCutePicEff = iBool;
        PuzzleConst.IsCutePic = mSettings.mCutePicEff;
    }
    public sWarSetting GetSettings()
    {
        return mSettings;
    }

    IEnumerator WarSettingFinishData(UnityEngine.Object[] iBundle)
    {
        // Waits one frame before building the screen.
        yield return true;

        GameObject aObj = iBundle.Build("Setting","Setting");
        mUI = aObj.AddComponent<MWarSettingUI>();
        // Shifted 1000 along x, the same offset later used as HidePos.
        aObj.transform.Translate(1000f, 0f, 0f);
        aObj.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        // Shown at the origin and hidden 1000 along x, both at depth -100.
        mUI.mOrinPos = new Vector3(0f, 0f, -100f);
        mUI.HidePos = new Vector3(1000f, 0f, -100f);
        mUI.Init();
        // Left inactive after Init, so the screen starts hidden once loading ends.
        aObj.SetActive(false);

        aObj.name = "WarSetting";
    }
}

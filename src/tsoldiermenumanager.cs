/*
 * Owns the soldier menu UI and the sell menu UI, both built from the Soldier prefab in the Soldier
 * bundle, which Init loads once for each screen. Each callback offsets its copy by 2000 while
 * atlases are plugged back, attaches its controller, initializes it, and leaves it inactive at
 * local x 1000. Free detaches both screens, frees the atlases and bundle for each, and clears
 * Self.
 */
using UnityEngine;
using System.Collections;

public class TSoldierMenuManager  
{
    //当前实例普通武将选择界面, 强化, 神话强化, 增值, 转换
    public static TSoldierMenuManager Self;
    public MSoldierMenuUI mUI;
    public GameObject mObj;
    //出售实例选择UI
    public MSellMenuUI mSellMenuUI;
    public GameObject mSellMenuObj;

    public TIconInfo mSoldierInfo;

    /******************************************************************/
    TSoldierMenuManager()
    {
    }

    /******************************************************************/
    public static IEnumerator Init()
    {
        // Self is assigned before the loads, so a repeat Init returns immediately even while
        // loading is still under way.
        if (Self == null) 
        {
            Self = new TSoldierMenuManager();
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Soldier, Self.SoldierFinishData));
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Soldier, Self.SellMenuFinishData));
        }
    }

    public static IEnumerator Free()
    {
        if (Self == null) { yield break; }

        Self.mUI.RemoveParent();
        Self.mSellMenuUI.RemoveParent();

        yield return true;

        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.Soldier);
        Self.mUI.Free();

        GAltasManger.FreeAltasBundle(Self.mSellMenuUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.Soldier);
        Self.mSellMenuUI.Free();

        Self = null;
    }

    IEnumerator SoldierFinishData(Object[] iBundle)
    {
        yield return true;

        mObj = iBundle.Build("Soldier", "Soldier");
        mObj.transform.Translate(2000, 0, 0);
        mObj.gameObject.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mObj));

        // The controller is added only after the atlases are back, and its Init runs while the
        // object is still active, before it is hidden.
        mUI = mObj.AddComponent<MSoldierMenuUI>();
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        mUI.mOrinPos = new Vector3(25, 0, 0);
        mUI.HidePos = new Vector3(1000, 0, 0);
        mUI.Init();

        mObj.SetActive(false);
        // The position is set after deactivation and overrides whatever AddChild placed, so each
        // menu starts at its HidePos of (1000, 0, 0).
        mUI.gameObject.transform.localPosition = new Vector3(1000, 0, 0);

    }

    IEnumerator SellMenuFinishData(Object[] iBundle)
    {
        yield return true;

        mSellMenuObj = iBundle.Build("Soldier", "Soldier");
        mSellMenuObj.transform.Translate(2000, 0, 0);
        mSellMenuObj.gameObject.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mSellMenuObj));

        mSellMenuUI = mSellMenuObj.AddComponent<MSellMenuUI>();
        MGameSys.Self.Anchor2D.AddChild(mSellMenuUI.gameObject);
        mSellMenuUI.LocalScale(Vector3.one);
        mSellMenuUI.mOrinPos = new Vector3(25, 0, 0);
        mSellMenuUI.HidePos = new Vector3(1000, 0, 0);
        mSellMenuUI.Init();

        mSellMenuObj.SetActive(false);
        mSellMenuUI.gameObject.transform.localPosition = new Vector3(1000, 0, 0);
    }

    /// <summary>
    /// Only mUI is toggled; mSellMenuUI is not touched here.
    /// </summary>
    public void Visible(bool iBool)
    {
        if (iBool)
        {
            mUI.Show();
        }
        else
        {
            mUI.UnShow();
        }
    }

}

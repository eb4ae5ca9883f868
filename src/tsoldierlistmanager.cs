/*
 * Owns the soldier list and sell screens. Init loads the list bundle and then the sell bundle. The
 * sell callback runs mUI.Init, so the list UI is initialized only after both bundles have loaded,
 * and both objects end up inactive. Free detaches both objects, releases their atlases and
 * bundles, frees both UIs and clears Self.
 */
using UnityEngine;
using System.Collections;

public class TSoldierListManager
{
    public static TSoldierListManager Self;
    public MSoldierListUI       mUI;
    public GameObject                mObj;
    public MSoldierSellUI       mSellUI;
    public GameObject                mSellObj;
    public int mSerial;
    public int mSoldierCount;
    public int mSoldierCountMax;
    public TIconInfo[] mSoldierInfo;

    TSoldierListManager()
    {
        // The constructor sets fixed counts and fills 300 icon entries at random. Unity's integer
        // Random.Range excludes its maximum, so serials fall in 1 to 999, IDs are 1 or 2, and
        // IsUse is true about half the time.
        mSerial = 15;
        mSoldierCount = 50;
        mSoldierCountMax = 100;
        mSoldierInfo = new TIconInfo[300];
        for (int i = 0; i < 300; i++)
        {
            mSoldierInfo[i].Serial = System.Convert.ToUInt32(Random.Range(1, 1000));
            mSoldierInfo[i].ID = System.Convert.ToUInt16(Random.Range(1, 3));
            mSoldierInfo[i].IsUse = Random.Range(1, 3) == 1;
        }
    }

    /******************************************************************/
    public static IEnumerator Init()
    {
        // A second Init while Self is set does nothing, even while the first load is still
        // running.
        if (Self == null)
        {
            Self = new TSoldierListManager();
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierList, Self.SoldierListFinishData));
            yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SellSoldier, Self.SellSoldierFinishData));
        }
    }

    public static IEnumerator Free()
    {
        if (Self == null) { yield break; }

        Self.mUI.RemoveParent();
        Self.mSellObj.transform.parent = null;

        yield return true;

        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.SoldierList);
        Self.mUI.Free();

        GAltasManger.FreeAltasBundle(Self.mSellObj);
        GAssetDLoad.FreeBundle(CBundle.SellSoldier);
        Self.mSellUI.Free();

        Self = null;
    }

    IEnumerator SoldierListFinishData(Object[] iBundle)
    {
        yield return true;
        mObj = iBundle.Build("SoldierList", "SoldierList");

        mUI = mObj.AddComponent<MSoldierListUI>();
        mObj.transform.Translate(1000, 0, 0);
        // The list object is kept active and offset by 1000 while atlases load. It stays active
        // until the sell callback turns it off.
        mObj.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mObj));
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        mUI.mOrinPos = new Vector3(25, 0, 100);
        mUI.HidePos = new Vector3(1000, 0, 100);

    }

    IEnumerator SellSoldierFinishData(Object[] iBundle)
    {
        yield return true;
        mSellObj = iBundle.Build("SellSoldier", "SellSoldier");

        mSellUI = mSellObj.AddComponent<MSoldierSellUI>();
        mSellObj.transform.Translate(1000, 0, 0);
        mSellObj.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(mSellObj));
        MGameSys.Self.Anchor2D.AddChild(mSellObj);
        mSellUI.LocalScale(Vector3.one);
        mSellUI.mOrinPos = new Vector3(25, 0, -50);
        mSellUI.HidePos = new Vector3(1025, 0, -50);
        mSellUI.Init();

        // mUI.Init is awaited here because this callback runs after the list bundle's callback, so
        // mUI already exists.
        yield return MGameSys.DoStartCoroutine(mUI.Init());

        mSellObj.SetActive(false);
        mObj.SetActive(false);
    }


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

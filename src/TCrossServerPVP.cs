/*
 * Loads the cross-server PVP panel the same way as the add-friend manager, but keeps the object
 * active while atlases attach and puts both the shown and hidden positions 100 units back on z.
 * TCrossServerPVPTime counts a cooldown down in static fields shared by all instances; its
 * constructor resets them, and each Update call takes off one frame's time and pushes the whole
 * seconds to the panel while it is active.
 */
using UnityEngine;
using System.Collections;
using System;

public class TCrossServerPVPManager
{
    public static TCrossServerPVPManager Self;

    public MCrossServerPVPUI mUI;

    public static IEnumerator Init()
    {
        yield return true;
        if (Self != null)
            yield break;

        Self = new TCrossServerPVPManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DSPVP, Self.FinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null)
            yield break;

        yield return true;
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.DSPVP);
        Self.mUI.Free();
        Self = null;
    }

    private IEnumerator FinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = iBundle.Build("DSPVP", "DSPVP");
        mUI = aMainObj.AddComponent<MCrossServerPVPUI>();
        mUI.transform.Translate(1000, 0, 0);
        mUI.gameObject.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        // The anchored position moved 100 back on z, matching HidePos's z; (0,0,0) becomes
        // (0,0,-100).
        mUI.mOrinPos = new Vector3(mUI.transform.localPosition.x, mUI.transform.localPosition.y, mUI.transform.localPosition.z - 100);
        mUI.HidePos = new Vector3(724.29f, 0, -100);
        mUI.Init();
    }

}

public class TCrossServerPVPTime
{

    public static float mCDSecond;
    public static bool mCDTimeIsZero;
    public TCrossServerPVPTime()
    {
        mCDSecond = 0;
        mCDTimeIsZero = false;
    }

    public void Update()
    {
        // With 0.01 left and deltaTime 0.02 this frame leaves -0.01 with the flag still false; the
        // next Update clamps it to 0 and sets the flag.
        if (mCDSecond > 0)
        {
            mCDTimeIsZero = false;
            mCDSecond -= Time.deltaTime;
        }
        else if (mCDSecond <= 0)
        {
            mCDSecond = 0;
            mCDTimeIsZero = true;
        }

        if (TCrossServerPVPManager.Self != null && TCrossServerPVPManager.Self.mUI != null && TCrossServerPVPManager.Self.mUI.gameObject.activeSelf)
        {
            // The cast truncates toward zero, so 3.7 shows as 3 and -0.01 as 0.
            TCrossServerPVPManager.Self.mUI.SetCDTime((int)mCDSecond);
        }

    }

    public static int GetChallengeNum()
    {
        // 15 minus DSPVP.CHN, so CHN 4 gives 11; the result goes negative if CHN exceeds 15.
        return 15 - GManData.mPlayer.DSPVP.CHN;
    }

}

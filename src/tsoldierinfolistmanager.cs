/*
 * Creates the single soldier info list controller. Init loads the bundle, and its callback builds
 * the UI, plugs atlases back and parks the UI hidden under the 2D anchor. Free detaches the UI,
 * releases the atlases and bundle, frees the UI and clears Self.
 */
using UnityEngine;
using System.Collections;

public class TSoldierInfoListManager
{
    public static TSoldierInfoListManager Self;
    public MSoldierInfoList mUI;

    public TSoldierInfoListManager()
    {
    }

    /******************************************************************/
    public static IEnumerator Init()
    {
        yield return true;

        // Self is set before loading finishes, so a second Init during the load returns at once
        // while mUI is still null.
        if (Self != null) { yield break; }

        Self = new TSoldierInfoListManager();

        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SoldierInfoList, Self.FinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null) { yield break; }

        yield return true;

        Self.mUI.RemoveParent();

        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.SoldierInfoList);

        Self.mUI.Free();

        Self = null;
    }

    private IEnumerator FinishData(Object[] iBundle)
    {
        yield return true;

        GameObject aMainObj = iBundle.Build("SoldierInfoList", "SoldierInfoList");

        mUI = aMainObj.AddComponent<MSoldierInfoList>();
        // The object is moved 1000 units aside while atlases are plugged back, then moved back and
        // hidden before it is parented and mOrinPos is recorded.
        mUI.transform.Translate(1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3(724.29f, 0, 0);

        mUI.Init();
    }
}

/*
 * Loads the DayAward bundle once and builds the login reward panel from it as a singleton. Free
 * undoes this and clears Self so that Init can load the panel again.
 */
using UnityEngine;
using System.Collections;
public class TLoginAwardManager
{
    public static TLoginAwardManager Self;
    public MLoginAwardUI mUI;

    public TLoginAwardManager() { Self = this; }

    public static IEnumerator Init()
    {
        yield return true;

        // Self is set before the load finishes, so a second Init call returns early even while the
        // first is still loading.
        if (Self != null)
            yield break;

        Self = new TLoginAwardManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.DayAward, Self.FinishData));
    }
    public static IEnumerator Free() 
    {
        if (Self == null)
            yield break;

        yield return true;

        // The panel is detached and its atlas and bundle are released before the UI object is
        // destroyed. Self is cleared last.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.DayAward);
        Self.mUI.Free();
        Self = null; 
    }

    IEnumerator FinishData(Object[] iBundle)
    {
        yield return true;

        GameObject aObj = iBundle.Build("DayAward","DayAward");

        mUI = aObj.AddComponent<MLoginAwardUI>();
        // The panel is moved 1000 units aside while the atlas is plugged back. It is then hidden
        // and moved back before being parented, and Init runs last.
        mUI.transform.Translate(1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        mUI.LocalPostion(new Vector3(0, 0, 0));

        mUI.Init();
    }
}

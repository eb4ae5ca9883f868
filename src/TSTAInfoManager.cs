/*
 * Holds the single MSTAInfoUI. Init waits one step, creates Self and loads the STAInfo bundle.
 * STAInfoFinishData builds the UI, attaches atlases, hides it, puts it under Anchor2D and calls
 * its Init. Free detaches the UI, releases atlases and bundle, destroys it and clears Self.
 */
using System.Collections;
using UnityEngine;

public class TSTAInfoManager
{
    public static TSTAInfoManager Self = null;

    public MSTAInfoUI mUI;


    public static IEnumerator Init()
    {
        yield return true;
        if (Self != null)
        {
            yield break;
        }

        // Set before the load, so a repeated Init during loading exits early.
        Self = new TSTAInfoManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.STAInfo, Self.STAInfoFinishData));

    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }
        yield return true;

        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.STAInfo);
        Self.mUI.Free();
        Self = null;

    }


    IEnumerator STAInfoFinishData(Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = iBundle.Build("STAInfo", "STAInfo");
        mUI = aMainObj.AddComponent<MSTAInfoUI>();
        // The 1000-unit offset is undone once the atlases are attached.
        mUI.transform.Translate(1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        // No HidePos is assigned for this panel.
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.Init();
    }
}

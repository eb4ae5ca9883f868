/*
 * Owns a single MResetUI screen. Init creates the manager once and loads the Reset bundle, and the
 * callback ResetFinishData builds, parents and initializes the screen. Free detaches the screen,
 * releases its atlases and bundle, and clears Self.
 */
using UnityEngine;
using System.Collections;

public class TResetManager
{
    public static TResetManager Self;
    public MResetUI mUI;

    public static IEnumerator Init()
    {
        yield return true;

        if (Self != null)
        {
            yield break;
        }

        Self = new TResetManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Reset, Self.ResetFinishData));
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
        GAssetDLoad.FreeBundle(CBundle.Reset);

        Self.mUI.Free();
        Self = null;
    }

    IEnumerator ResetFinishData(Object[] iBundle)
    {
        yield return true;

        GameObject aMainObj = iBundle.Build("Reset", "Reset");

        mUI = aMainObj.AddComponent<MResetUI>();

        // The screen sits 1000 units aside while PlugBackAlta runs. It is then hidden and moved
        // back before being parented, and its hide position is set before Init.
        mUI.transform.Translate(1000, 0, 0);

        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3(46.18361f, -27.41017f, -442.9243f);
        mUI.Init();
    }
}

/*
 * Holds the single MBuyPointUI. Init creates Self and loads the MyCardList bundle. The callback
 * builds the UI, attaches atlases while it is shifted 1000 units, then puts it hidden under
 * Anchor2D and runs its Init. Free takes these steps down in reverse and clears Self, so Init can
 * run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class TBuyPointManager
{
    public static TBuyPointManager Self = null;

    public MBuyPointUI mUI;

    public static IEnumerator Init()
    {
        if (Self != null)
        {
            yield break;
        }

        // Self is set before the load starts, so a repeat Init during loading returns at once; mUI
        // stays null until the callback finishes.
        Self = new TBuyPointManager();
        yield return MGameSys.DoStartCoroutine(GAssetDLoad.LoadAsset(CBundle.MyCardList, Self.MyCardListFinishData));
    }

    public static IEnumerator Free()
    {
        if (Self == null)
        {
            yield break;
        }

        // Detaches the UI, frees its atlases and the bundle, and only then destroys the object.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.MyCardList);
        Self.mUI.Free();
        Self = null;

    }
    IEnumerator MyCardListFinishData(UnityEngine.Object[] iBundle)
    {
        yield return true;
        GameObject aObj = iBundle.Build("MyCardList", "MyCardList");
        mUI = aObj.AddComponent<MBuyPointUI>();
        // The UI is moved 1000 units while atlases are attached, then moved back and hidden.
        mUI.transform.Translate(1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        // The local position after parenting is saved as mOrinPos, and HidePos is set before Init
        // runs.
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3(724.29f, 0);
        mUI.Init();
    }
}

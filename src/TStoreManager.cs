/*
 * Holds the single MStoreUI. Init waits one step, creates Self and loads the Store bundle.
 * StoreFinishData builds the UI, attaches atlases while it is offset, hides it under Anchor2D and
 * calls its Init. Free detaches the UI, releases atlases and bundle, destroys it and clears Self.
 */
using System.Collections;
using UnityEngine;

public class TStoreManager
{
    public static TStoreManager Self = null;

    public MStoreUI mUI;

    public static IEnumerator Init()
    {
        yield return true;
        if (Self != null)
        {
            yield break;
        }

        // Self is set before loading, so a second Init during the load returns early.
        Self = new TStoreManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Store, Self.StoreFinishData));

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
        GAssetDLoad.FreeBundle(CBundle.Store);
        Self.mUI.Free();
        Self = null;

    }



    IEnumerator StoreFinishData(Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = iBundle.Build("Store", "Store");
        mUI = aMainObj.AddComponent<MStoreUI>();
        // The UI is moved 1000 units for atlas attaching and moved back once that finishes.
        mUI.transform.Translate(1000, 0, 0);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));

        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        // The local position after parenting is saved as mOrinPos, and HidePos is set before Init.
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3(724.29f, 0);
        mUI.Init();
    }
}

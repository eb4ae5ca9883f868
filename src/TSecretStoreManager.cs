/*
 * Holds the single MSecretStoreUI. Init waits one step, creates Self and loads the JewelStore
 * bundle. The callback builds and attaches the UI, hides it under Anchor2D and runs its Init. Free
 * reverses this and clears Self, which StoreBtnEvent in the energy panel checks to choose between
 * loading the store and showing it.
 */
using System.Collections;
using UnityEngine;

public class TSecretStoreManager
{
    public static TSecretStoreManager Self = null;

    public MSecretStoreUI mUI;

    public static IEnumerator Init()
    {
        yield return true;
        if (Self != null)
        {
            yield break;
        }

        // Self is set before loading, so repeated Init calls during the load do nothing.
        Self = new TSecretStoreManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.JewelStore, Self.SecretStoreFinishData));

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
        GAssetDLoad.FreeBundle(CBundle.JewelStore);
        Self.mUI.Free();
        Self = null;

    }

    IEnumerator SecretStoreFinishData(Object[] iBundle)
    {
        yield return true;
        GameObject aMainObj = iBundle.Build("JewelStore", "JewelStore");
        mUI = aMainObj.AddComponent<MSecretStoreUI>();
        mUI.transform.Translate(1000, 0, 0);
        // The object is switched on while atlases are attached, then switched off again.
        mUI.gameObject.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);

        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);

        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3(724.29f, 0);
        // Init runs only after atlases are attached and the UI is parented, so MSecretStoreUI
        // clones its rows inside the final hierarchy.
        mUI.Init();


        // The built object is renamed to "SecretStore" after Init; the bundle and prefab still use
        // "JewelStore".
        aMainObj.name = "SecretStore";
    }

}

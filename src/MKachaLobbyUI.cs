/*
 * Runs the capsule-toy draw screen. Init wires the back and go buttons, loads one of three machine
 * models from an asset bundle, then builds the icon slots, layout positions, avatars, egg
 * materials and a full-screen touch catcher, in that order. GoBtnEvent checks the requirements for
 * the current kind and opens a confirm box whose handlers hide the buttons and send a capsule-toy
 * message code. The PlayTurnEgg coroutines take the drawn IDs, stage camera, cutscenes, machine
 * animation and a running character, reveal the results and show the buttons again. A screen touch
 * sets mSkipped, which skips every staging step still ahead.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Init, the button handlers and all Play coroutines share one set of fields (mSkipped, mTouchFlag,
/// mTimeCount, the icon slots and the tween components on the content, mBado and the icons). Two
/// draw animations running at once would overwrite each other's tween settings and flags.
/// </summary>
public class MKachaLobbyUI : MBaseUI
{   
    GameObject mBackBtn;
    GameObject mGoBtn;
    UILabel mTitle;
    GameObject mTitleBg;

    /// <summary>
    /// UIButtonMessage calls the method named in functionName on target, which is this object, so
    /// renaming BackBtnEvent, GoBtnEvent or ScreenTouchEvent breaks the wiring set up in Init and
    /// PrepareTouchScreen. mGoBtnMsg is disabled whenever a box or message opens and turned back on
    /// by OnMsgBoxOk or at the end of each Play coroutine.
    /// </summary>
    UIButtonMessage mBackBtnMsg;
    public UIButtonMessage mGoBtnMsg;
    /// <summary>
    /// Full-screen catcher built by PrepareTouchScreen. WaitForTouchOrTime and the reveal loops
    /// enable it while they listen. Each click on it calls ScreenTouchEvent.
    /// </summary>
    public UIButtonMessage mScreenTouch;

    /// <summary>
    /// Instance of the machine prefab built by BuildKachaMachine. It holds the j4001_k renderer
    /// whose materials become the eggs, and the CAPSULE TOY animations. The capsule content and the
    /// effect are parented to it.
    /// </summary>
    GameObject mTurnEggMachine;
    /// <summary>
    /// Slots 0–10 are the egg materials whose textures are swapped for each draw. Slots 11–18 only
    /// supply the source textures copied into mEggTextures, and no draw writes to them.
    /// </summary>
    Material[] mEggMats;
    /// <summary>
    /// Texture palette read once from mEggMats[11..18]. The star and element rule in the Play
    /// coroutines picks from indices 0–6.
    /// </summary>
    Texture2D[] mEggTextures;
    /// <summary>
    /// Effect loaded from Resources and parented to the machine. It stays hidden until the capsule
    /// content has finished rising.
    /// </summary>
    GameObject mEffectObj;

    /// <summary>
    /// Empty parent under the machine that holds mAvatar. Its TweenScale and TweenPosition make the
    /// drawn character rise out of the machine, grow, and later slide or drop away.
    /// </summary>
    GameObject mCapsuleContent;
    /// <summary>
    /// mAvatar shows the drawn unit or weapon model. mBado is a second avatar placed on the lobby
    /// map. It runs to the machine and back during staging, and its NPC is chosen from the result's
    /// EME or Status value.
    /// </summary>
    SangoAvatar mAvatar;
    SangoAvatar mBado;
    /// <summary>
    /// Set only by ScreenTouchEvent and cleared at the start of each Play coroutine. After one
    /// touch, every later staging step in that coroutine is passed over.
    /// </summary>
    bool mSkipped=false;
    /// <summary>
    /// Exit flag shared by WaitForTouchOrTime and the reveal loops. It is set either by a touch or
    /// by a loop's own timeout.
    /// </summary>
    bool mTouchFlag = false;
    /// <summary>
    /// Seconds since the last random pose in the reveal loop. A new pose plays each time it passes
    /// 5.
    /// </summary>
    float mTimeCount;

    /// <summary>
    /// Eleven 2D icon slots under this UI. Slots 0–9 show multi-draw results and slot 10 the
    /// featured result of the eleven-draw. Slot 0 also serves as the single weapon icon and as a
    /// scratch transform in PreparePosArray_Circle.
    /// </summary>
    GameObject[] mIconArray;
    /// <summary>
    /// Per-icon start, rest and exit positions used by PlayTurnEgg11Anim. They are filled by
    /// PreparePosArray_Rectangle or PreparePosArray_Circle, which Init calls only for kinds 2–5 and
    /// 11–30.
    /// </summary>
    Vector3[] mPosAy1;
    Vector3[] mPosAy2;
    Vector3[] mPosAy3;

    /// <summary>
    /// Poses picked at random by the unit reveal loops while they wait for a touch.
    /// </summary>
    eSangoAnim[] mAnimAy = new eSangoAnim[]{eSangoAnim.Smile,eSangoAnim.Wave,eSangoAnim.Dull,eSangoAnim.Cheer,
                                            eSangoAnim.Angry,eSangoAnim.Kiss,eSangoAnim.SitDown,eSangoAnim.Surprise,
                                            eSangoAnim.Lol,eSangoAnim.Pride};

    /// <summary>
    /// Draw kind set by SetKachaKind. GoBtnEvent branches on it, and kinds 11–30 are sent as their
    /// own message code through OnComfirmCardPackageKacha.
    /// </summary>
    public int mKind = 0;
    /// <summary>
    /// When true, GoBtnEvent sends the draw message right after the first requirement checks and
    /// opens no confirm box.
    /// </summary>
    bool mSkipCheck = false;
    public bool mDebugUI = false;
    /// <summary>
    /// The machine number minus one indexes this array. Each name is both the bundle file name
    /// (plus .unity3d) and the name of the asset loaded from it. For example, BuildKachaMachine(3)
    /// reads capsule_toy_03.unity3d and loads its asset capsule_toy_03.
    /// </summary>
    static readonly string[] PrefabNameAy = new string[]{
        "capsule_toy_01",
        "capsule_toy_02",
        "capsule_toy_03",
    };
    
    /// <summary>
    /// Folder URL under the app's save path. BuildKachaMachine tries this location first.
    /// </summary>
    static string BundleBaseURL{
        get{
            return "file://" + CSystem.cSavePath + "/" + CSystem.SaveLoadPath + "/";
        }
    }

    static string BundleBaseURL_Default
    {
        get
        {
            if (Application.isEditor)
                return "file://" + Application.dataPath + "/StreamingAssets/Android/";
            else
                return "jar:file://" + Application.dataPath + "!/assets/Android/";
        }
    }

    /// <summary>
    /// Coroutine, so callers have to wait for it to finish. BuildKachaMachine loads asynchronously,
    /// and every Prepare step after it reads mTurnEggMachine. It starts by labelling the back
    /// button, placing the go button and its arrow, and pointing both UIButtonMessage components at
    /// this object.
    /// </summary>
    public IEnumerator Init()
    {
        UILabel aLabel = Extension.GetComponent<UILabel>(this, "BackBtn/Word");
        aLabel.text = TUITextManager.Self.GetUIText(10009);
		mBackBtn = gameObject.FindChild("BackBtn").gameObject;
        mGoBtn = gameObject.FindChild("KachaBtn").gameObject;
        mGoBtn.transform.localPosition = new Vector3(85, -320, 0);
        mGoBtn.FindChild("KachaTurnArrow").localPosition = new Vector3(-52, 4, 0); 
        mBackBtnMsg = mBackBtn.AddComponent<UIButtonMessage>();
        mGoBtnMsg = mGoBtn.AddComponent<UIButtonMessage>();
        mBackBtnMsg.target = gameObject;
        mBackBtnMsg.functionName = "BackBtnEvent";
        mGoBtnMsg.target = gameObject;
        mGoBtnMsg.functionName = "GoBtnEvent";
        (mGoBtn.collider as BoxCollider).center = new Vector3(-47.4f, 200, 0);
        (mGoBtn.collider as BoxCollider).size = new Vector3(300, 600, 250);

        GameObject aObj = this.FindChild("Word_Title").gameObject;
        mTitle = aObj.GetComponent<UILabel>();
        mTitle.pivot = UIWidget.Pivot.Center;

        mTitleBg = this.FindChild("TitleBg").gameObject;

        // Both button colliders get a depth of 250. For the go button this repeats the depth set
        // just above.
        BoxCollider aBox = mBackBtn.GetComponent<BoxCollider>();
        Vector3 aVec3 = aBox.size;
        aVec3.z = 250;
        aBox.size = aVec3;

        aBox = mGoBtn.GetComponent<BoxCollider>();
        aVec3 = aBox.size;
        aVec3.z = 250;
        aBox.size = aVec3;


        // Turns off the main UI's buttons while this screen is open.
        TMainUIManger.Self.mUI.SwitchAllBtn(false);

        // The icon slots must exist before PreparePosArray_Circle runs, because it moves icon 0
        // and scales icon 10.
        PrepareIconArray();

        // Machine and layout are chosen from MKachaUI.mKind, a static on another class, not from
        // this.mKind. Kinds 2 and 3 load machines 3 and 2 with the rectangle grid. Kinds 4, 5 and
        // 11–30 load machine 1 with the ring. Kind 1 and any other value load machine 1 and leave
        // mPosAy1–3 unset.
        switch (MKachaUI.mKind)
        { 
            case 1:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(1));
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(3));
                PreparePosArray_Rectangle();
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(2));
                PreparePosArray_Rectangle();
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(1));
                PreparePosArray_Circle();
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(1));
                PreparePosArray_Circle();
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(1));
                PreparePosArray_Circle();
                break;
            default:
                yield return MGameSys.DoStartCoroutine(BuildKachaMachine(1));
                break;

        }

        // These must follow BuildKachaMachine. The avatars and effect are parented to the loaded
        // machine, the egg materials are read from its renderer, and the touch catcher comes last.
        PrepareAvatars();
        PrepareEggMats();
        PrepareTouchScreen();
    }

    /// <summary>
    /// Tears down what Init built. It drops the material and texture references without destroying
    /// them, destroys the icons, both avatars, the effect, the capsule content, the machine and the
    /// touch catcher, and finally destroys this UI object.
    /// </summary>
    public void Free()
    {
        for(int i=0;i<mEggMats.Length;i++)
        {
            mEggMats[i] = null;
        }
        mEggMats = null;


        for (int i = 0; i < mEggTextures.Length; i++)
        {
            mEggTextures[i] = null;
        }
        mEggTextures = null;

        for (int i = 0; i < mIconArray.Length; i++)
        {
            Destroy(mIconArray[i]);
        }
        mIconArray = null;
        mPosAy1 = null;
        mPosAy2 = null;
        mPosAy3 = null;


        Destroy(mAvatar.gameObject);
        Destroy(mBado.gameObject);
        Destroy(mEffectObj);

        Destroy(mCapsuleContent);
        Destroy(mTurnEggMachine);
        // The touch catcher sits under MGameSys's 2D anchor and mBado sits on the lobby map, not
        // under this UI, so destroying this object alone would leave them behind.
        Destroy(mScreenTouch.gameObject);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Loads machine prefab number iMachineNo (1-based) from an asset bundle, instantiates it into
    /// mTurnEggMachine and places it on the lobby map. It tries the save-path folder first and the
    /// shipped folder second. If both loads fail or the asset is missing, it ends without setting
    /// mTurnEggMachine.
    /// </summary>
    IEnumerator BuildKachaMachine(int iMachineNo)
	{
        // Converts the number to an array index, so 1 becomes 0. Values below 1 end the coroutine
        // at once.
        iMachineNo--;
        if (iMachineNo < 0)
            yield break;

        if (PrefabNameAy[iMachineNo] == null)
            yield break;

        string aPath = BundleBaseURL;
        bool aLoaded = false;
        WWW aWWW = null;

        bool aExist = isFileExist(aPath.Replace("file://", string.Empty).Replace("jar:", string.Empty) + PrefabNameAy[iMachineNo] + ".unity3d");
        if (!aExist)
        {
            Debug.Log("Find Download" + PrefabNameAy[iMachineNo] + " Error");
        }
        else
        {
            // Yielding the WWW suspends the coroutine until the read finishes.
            aWWW = new WWW(BundleBaseURL + PrefabNameAy[iMachineNo] + ".unity3d");
            yield return aWWW;

            // An error counts only when it is non-null and non-empty. On failure the WWW is
            // disposed and aLoaded stays false, which sends control to the fallback block below.
            if (aWWW.error != null && aWWW.error != string.Empty)
            {
                Debug.Log(aWWW.url + " " + aWWW.error);
                aWWW.Dispose();
                Debug.Log("Load Download" + PrefabNameAy[iMachineNo] + " Error");
            }
            else
            {
                aLoaded = true;
            }
        }

        // Second attempt, from the shipped folder. It follows the same steps as above and is
        // reached only if the save-path load did not succeed.
        if (!aLoaded)
        {
            aPath = BundleBaseURL_Default;

            aExist = isFileExist(aPath.Replace("file://", string.Empty).Replace("jar:", string.Empty) + PrefabNameAy[iMachineNo] + ".unity3d");
            if (!aExist)
            {
                Debug.Log("Find" + PrefabNameAy[iMachineNo] + " Error");
            }
            else
            {
                // aWWW is replaced here, so every step after this point uses the second request.
                aWWW = new WWW(aPath + PrefabNameAy[iMachineNo] + ".unity3d");
                yield return aWWW;

                if (aWWW.error != null && aWWW.error != string.Empty)
                {
                    Debug.Log(aWWW.url + " " + aWWW.error);
                    aWWW.Dispose();
                    Debug.Log("Load" + PrefabNameAy[iMachineNo] + " Error");
                }
                else
                {
                    aLoaded = true;
                }
            }
        }

        // Neither location produced a bundle, so nothing is built and the machine stays unset.
        if(!aLoaded)
            yield break;

        AssetBundleRequest aRequest = null;

        // The asset inside the bundle is requested by the same name as the bundle file. The async
        // request is yielded just like the download.
        aRequest = aWWW.assetBundle.LoadAsync(PrefabNameAy[iMachineNo], typeof(GameObject));
        yield return aRequest;

        // A missing or non-GameObject asset ends the coroutine. An exception thrown while building
        // the instance is logged and also ends it.
        try
        {
            GameObject aGO = aRequest.asset as GameObject;

            if (aGO == null)
                yield break;

            mTurnEggMachine = GBuild.BuildGameObject(aGO);
        }
        catch (Exception e)
        {
            Debug.Log(PrefabNameAy[iMachineNo] + "  " + e);
            yield break;
        }

        aRequest = null;

        // Unload(false) releases the bundle but keeps the assets already loaded from it, so the
        // instantiated machine keeps its meshes and materials. The WWW is disposed after that.
        aWWW.assetBundle.Unload(false);

        aWWW.Dispose();

        aWWW = null;

        // Editor only. Each material on j4001_k whose shader name contains "custom" (in any case)
        // or "echoLogin" gets the shader that Shader.Find returns for that same name, replacing
        // the shader reference that came with the bundle.
        if (Application.isEditor)
        {
            SkinnedMeshRenderer[] aRAy = mTurnEggMachine.FindChild("j4001_k").GetComponents<SkinnedMeshRenderer>();

            foreach (SkinnedMeshRenderer aR in aRAy)
            {
                foreach (Material aM in aR.materials)
                {
                    if (aM.shader.name.ToLower().Contains("custom") || aM.shader.name.Contains("echoLogin"))
                    {
                        aM.shader = Shader.Find(aM.shader.name);
                    }
                }
            }
        }

        // The machine is parented to the lobby map first, so the position, rotation and 0.1 scale
        // that follow are all relative to the map.
        MLobbyMap.Self.mMapObj.AddChild(mTurnEggMachine);
        mTurnEggMachine.gameObject.LocalPostion(new Vector3(-0.198423f, -0.1902745f, 0));
        mTurnEggMachine.gameObject.transform.localEulerAngles = new Vector3(23.42784f, 90, 90);
        mTurnEggMachine.gameObject.LocalScale(new Vector3(0.1f, 0.1f, 0.1f));
    }

    /// <summary>
    /// Reads the j4001_k renderer's materials. Renderer.materials hands back this renderer's own
    /// material instances, so later texture swaps affect only this machine. Slot 0 is material 2,
    /// slots 1–10 are materials 11–20, and slots 11–18 are materials 3–10. For example, mEggMats[5]
    /// is materials[15].
    /// </summary>
    void PrepareEggMats()
    {
        mEggMats = new Material[19];

        mEggMats[0] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[2];

        mEggMats[1] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[11];
        mEggMats[2] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[12];
        mEggMats[3] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[13];
        mEggMats[4] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[14];
        mEggMats[5] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[15];
        mEggMats[6] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[16];
        mEggMats[7] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[17];
        mEggMats[8] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[18];
        mEggMats[9] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[19];
        mEggMats[10] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[20];

        mEggMats[11] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[3];
        mEggMats[12] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[4];
        mEggMats[13] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[5];
        mEggMats[14] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[6];
        mEggMats[15] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[7];
        mEggMats[16] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[8];
        mEggMats[17] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[9];
        mEggMats[18] = mTurnEggMachine.FindChild("j4001_k").renderer.materials[10];

        // mEggTextures[i] is the main texture of slot i + 11. For example, index 0 comes from
        // materials[3] and index 7 from materials[10]. A main texture that is not a Texture2D is
        // stored as null by the as cast.
        mEggTextures = new Texture2D[8];

        for(int i=0;i<8;i++)
        {
            mEggTextures[i] = mEggMats[i + 11].mainTexture as Texture2D;
        }
    }

    /// <summary>
    /// Builds three objects: the capsule content under the machine, holding mAvatar; mBado on the
    /// lobby map at a 0.1 scale; and the effect under the machine. The content starts at a scale of
    /// 0.0001, so it stays effectively invisible until a Play coroutine tweens it up.
    /// </summary>
    void PrepareAvatars()
    {
        mCapsuleContent = new GameObject("Capsule_Content");      
        mTurnEggMachine.AddChild(mCapsuleContent);
        mCapsuleContent.LocalPostion(Vector3.zero);
        mCapsuleContent.LocalScale(new Vector3(0.0001f, 0.0001f, 0.0001f));
        mCapsuleContent.AddComponent<TweenScale>();
        mCapsuleContent.AddComponent<TweenPosition>();

        GameObject aObj = new GameObject("Avatar");
        mCapsuleContent.AddChild(aObj);
        aObj.LocalPostion(Vector3.zero);
        aObj.LocalScale(Vector3.one);
        aObj.AddComponent<Avatar>();
        mAvatar = aObj.AddComponent<SangoAvatar>();
        // Both avatars hide their shadow(Clone) child. The Play coroutines also hide mShadow after
        // each load.
        mAvatar.gameObject.FindChild("shadow(Clone)").gameObject.SetActive(false);

        aObj = new GameObject("Bado");
        MLobbyMap.Self.mMapObj.AddChild(aObj);
        aObj.LocalPostion(Vector3.zero);
        aObj.LocalScale(new Vector3(0.1f, 0.1f, 0.1f));
        aObj.AddComponent<Avatar>();
        mBado = aObj.AddComponent<SangoAvatar>();
        mBado.gameObject.FindChild("shadow(Clone)").gameObject.SetActive(false);
        // Only mBado gets a TweenPosition here. The Play coroutines set its from, to and duration
        // for the run to the machine and the walk back.
        Extension.AddComponent<TweenPosition>(mBado);

        // The effect is built from the Resources prefab Puzzle/E00619_e and kept inactive until a
        // reveal turns it on.
        GameObject aEffect = Resources.Load("Puzzle/E00619_e") as GameObject;
        mEffectObj = GBuild.BuildGameObject(aEffect);
        mTurnEggMachine.AddChild(mEffectObj);
        mEffectObj.SetActive(false);
    }

    /// <summary>
    /// Creates 11 inactive icon objects under this UI, each at the origin with unit scale. Every
    /// icon carries a disabled TweenPosition and TweenScale that the Play coroutines configure, and
    /// TSoldierPicManager fills in the icon content during a draw.
    /// </summary>
    void PrepareIconArray()
    {
        mIconArray = new GameObject[11];

        for(int i=0;i<mIconArray.Length;i++)
        {
            mIconArray[i] = new GameObject("Icon_" + i);
            mIconArray[i].transform.parent = transform;
            mIconArray[i].LocalScale(Vector3.one);
            mIconArray[i].LocalPostion(Vector3.zero);
            mIconArray[i].AddComponent<TweenPosition>().enabled = false;
            mIconArray[i].AddComponent<TweenScale>().enabled = false;
            mIconArray[i].SetActive(false);

        }
    }

    /// <summary>
    /// Lays out the 11 slots five per row, 110 units apart horizontally and 125 apart vertically,
    /// in three copies shifted in x: start at 890, rest at -210, exit at -1210. For i = 7 (column
    /// 2, row 1) this gives (1110,-145), (10,-145) and (-990,-145). Slot 10 opens a third row at y
    /// -270.
    /// </summary>
    void PreparePosArray_Rectangle()
    {
        mPosAy1 = new Vector3[11];
        mPosAy2 = new Vector3[11];
        mPosAy3 = new Vector3[11];

        for (int i = 0; i < 11; i++)
        {
            mPosAy1[i] = new Vector3(890 + i % 5 * 110, -20 - 125*(i/5),0);
            mPosAy2[i] = new Vector3(-210 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            mPosAy3[i] = new Vector3(-1210 + i % 5 * 110, -20 - 125 * (i / 5), 0);
        }
    }


    /// <summary>
    /// Ring layout. Slots 0–9 start at the centre, rest on a ring 240 units from this UI's position
    /// and all exit to (0,-240). Slot 10 goes from the centre to (0,-240) and then to (0,-255).
    /// </summary>
    void PreparePosArray_Circle()
    {
        mPosAy1 = new Vector3[11];
        mPosAy2 = new Vector3[11];
        mPosAy3 = new Vector3[11];

        for(int i=0;i<10;i++)
        {
            mPosAy1[i] = new Vector3(0, 0, 0);
            mPosAy3[i] = new Vector3(0, -240, 0);
        }

        // Uses icon 0 as a scratch transform. It is reset to (0,240) and rotated about this UI's
        // position by 30*i-135 degrees, so entry 0 sits at -135°, entry 9 at +135°, and they are
        // 30° apart. The reveals later move icon 0 to its own position; its turn is undone below.
        for (int i = 0; i < 10; i++)
        {
            mIconArray[0].LocalPostion(new Vector3(0, 240, 0));
            mIconArray[0].transform.RotateAround(transform.position, Vector3.back, 30 * i - 135);

            mPosAy2[i] = mIconArray[0].transform.localPosition;
        }

        // Icon 10 starts at double size. PlayTurnEgg11Anim later tweens its scale to (2,2,1)
        // regardless.
        mIconArray[10].LocalScale(new Vector3(2, 2, 2));
        mIconArray[0].LocalPostion(new Vector3(0, 240, 0));
        mIconArray[0].transform.RotateAround(transform.position,Vector3.back,180);
        mIconArray[0].transform.localRotation = Quaternion.identity;
        mPosAy1[10] = new Vector3(0, 0, 0);
        mPosAy2[10] = new Vector3(0, -240, 0);
        mPosAy3[10] = new Vector3(0, -255, 0);
    }

    /// <summary>
    /// Creates the KachaTouchScreen catcher under the 2D anchor: a unit BoxCollider scaled to
    /// 660×1000, whose UIButtonMessage calls ScreenTouchEvent on this object. It starts disabled,
    /// and the wait loops enable it only while they listen.
    /// </summary>
    void PrepareTouchScreen()
    {
        GameObject aObj = new GameObject("KachaTouchScreen");
        BoxCollider aCollider = aObj.AddComponent<BoxCollider>();
        MGameSys.Self.Anchor2D.AddChild(aObj);
        aObj.LocalPostion(Vector3.zero);
        aObj.LocalScale(new Vector3(660, 1000, 1));
        mScreenTouch = aObj.AddComponent<UIButtonMessage>();
        mScreenTouch.target = gameObject;
        mScreenTouch.functionName = "ScreenTouchEvent";
        mScreenTouch.enabled = false;
    }

    /// <summary>
    /// Handles the go button in two passes over mKind. The first pass checks requirements. Kind 2
    /// needs FShip of at least 100 and kind 3 needs SMoney of at least 1000; otherwise a message
    /// opens with the go button disabled until OnMsgBoxOk. Kind 1 records whether Edicts is above
    /// 0. Unknown kinds leave through BackBtnEvent. The second pass either sends at once or opens a
    /// confirm box.
    /// </summary>
    public void GoBtnEvent()
    {
        bool aRare = false;
        bool aMoney10 = false;

        // Kinds 4, 5 and 10–30 have no requirement check in this pass. Kind 10's Diamond check
        // happens later, in the confirm pass.
        switch (mKind)
        { 
            case 1:
                if (GManData.mPlayer.Edicts > 0)
                {
                    aRare = true;
                }
                break;
            case 5:
                break;
            case 2:
                if (GManData.mPlayer.FShip < 100)
                {
                    mGoBtnMsg.enabled = false;
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200054), TUITextManager.Self.GetUIText(100009), OnMsgBoxOk);
                    return ;
                }
                break;
            case 3:
                if (GManData.mPlayer.SMoney < 1000)
                {
                    mGoBtnMsg.enabled = false;
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200055), TUITextManager.Self.GetUIText(100009), OnMsgBoxOk);
                    return ;
                }
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 4:
                break;
            default:
                BackBtnEvent();
                return;
        }

        // Direct send path. It hides the buttons and picks the same code the confirm handlers
        // would, with two differences: kind 1 always sends 1 whatever its Edicts count, and kind
        // 25 always sends 25. Kind 10 is not listed here, so it leaves through BackBtnEvent.
        if (mSkipCheck)
        {
			SetUiVisible(false);

			switch (mKind)
            { 
                case 1:
                    GMsgStore.Send_CapsuleToy_Msg(1);
                    break;
                case 2:
                    // With 1000 or more FShip, kind 2 sends code 5 instead of 2. With 10000 or
                    // more SMoney, kind 3 sends code 6 instead of 3.
                    if (GManData.mPlayer.FShip >= 1000)
                    {
                        GMsgStore.Send_CapsuleToy_Msg(5);
                    }
                    else
                    {
                        GMsgStore.Send_CapsuleToy_Msg(2);
                    }
                    break;
                case 3:
                    if (GManData.mPlayer.SMoney >= 10000)
                    {
                        GMsgStore.Send_CapsuleToy_Msg(6);
                    }
                    else
                    {
                        GMsgStore.Send_CapsuleToy_Msg(3);
                    }
                    break;
                case 4:
                    GMsgStore.Send_CapsuleToy_Msg(4);
                    break;
                case 5:
                    GMsgStore.Send_CapsuleToy_Msg(7);
                    break;
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                    GMsgStore.Send_CapsuleToy_Msg((byte)mKind);
                    break;
                default:
                    BackBtnEvent();
                    return;
            }
			return; //no confirm dlg
        }

        // aData is filled field by field without new, so TInfoBoxData is a struct and every field
        // must be assigned before ShowBox can take it. These lines set the defaults. Each case
        // below sets OkEvent and overrides the texts it needs. Cancel always goes to OnMsgBoxOk.
        TInfoBoxData aData;

        aData.BoxType = eBoxType.TwoBtn;
        aData.OkText = TUITextManager.Self.GetUIText(100001);
        aData.CancelText = TUITextManager.Self.GetUIText(100002);
        aData.TitleText = string.Empty;
        aData.IsTitle = true;
        aData.IsBlack = true;
        aData.IsTextMiddle = false;
        aData.ContentText = string.Empty;
        aData.CancelEvent = OnMsgBoxOk;
        aData.MiddleText = string.Empty;
        aData.MiddleEvent = null;

        switch (mKind)
        {
            case 1:
                // Every case disables the go button message before its box opens. OnMsgBoxOk or
                // the end of a Play coroutine turns it back on.
                mGoBtnMsg.enabled = false;

                // With 10 or more Edicts the box becomes three-button: the middle button sends
                // code 9 and OK gets another label. OK always sends code 1. With no Edicts, only a
                // notice is shown.
                if (aRare)
                {
                    if (GManData.mPlayer.Edicts >= 10)
                    {
                        aData.BoxType = eBoxType.ThreeBtn;
                        aData.MiddleText = TUITextManager.Self.GetUIText(200770);
                        aData.MiddleEvent = OnComfirm10EdictKacha;
                        aData.OkText = TUITextManager.Self.GetUIText(200771);
                    }

                    aData.TitleText = TUITextManager.Self.GetUIText(10053);
                    aData.OkEvent = OnComfirmRareKacha;
                    aData.ContentText = TUITextManager.Self.GetUIText(200765).ToNewline(26);

                    MInfoBox.Self.ShowBox(aData);
                }
                else
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200766), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                }

                break;
            case 4:
                mGoBtnMsg.enabled = false;

                aData.TitleText = TUITextManager.Self.GetUIText(10053);
                aData.ContentText = TUITextManager.Self.GetUIText(200124).ToNewline(26);

                aData.OkEvent = OnComfirmRareKacha10;
                MInfoBox.Self.ShowBox(aData);
                break;
            case 5:
                mGoBtnMsg.enabled = false;

                aData.TitleText = TUITextManager.Self.GetUIText(10053);
                aData.ContentText = TUITextManager.Self.GetUIText(200124).ToNewline(26);

                aData.OkEvent = OnComfirmRareKacha10_2;
                MInfoBox.Self.ShowBox(aData);
                break;
            case 2:
                mGoBtnMsg.enabled = false;
                aData.TitleText = TUITextManager.Self.GetUIText(10054);
                // The 1000 FShip and 10000 SMoney thresholds choose the ten-pull handlers, which
                // send codes 5 and 6. Below them, the single handlers send 2 and 3.
                if (GManData.mPlayer.FShip >= 1000)
                {
                    aData.ContentText = TUITextManager.Self.GetUIText(200125).ToNewline(26);
                    aData.OkEvent = OnComfirmFriendKacha10;
                    MInfoBox.Self.ShowBox(aData);
                }
                else
                {
                    aData.ContentText = TUITextManager.Self.GetUIText(200109).ToNewline(26);
                    aData.OkEvent = OnComfirmFriendKacha;
                    MInfoBox.Self.ShowBox(aData);
                }
                break;

            case 3:
                mGoBtnMsg.enabled = false;
                aData.TitleText = TUITextManager.Self.GetUIText(10055);
                if (GManData.mPlayer.SMoney >= 10000)
                {
                    aData.ContentText = TUITextManager.Self.GetUIText(200126).ToNewline(26);
                    aData.OkEvent = OnComfirmSilverKacha10;
                    MInfoBox.Self.ShowBox(aData);
                }
                else
                {
                    aData.ContentText = TUITextManager.Self.GetUIText(200110).ToNewline(26);
                    aData.OkEvent = OnComfirmSilverKacha;
                    MInfoBox.Self.ShowBox(aData);
                }
                break;
            // Kind 10 needs at least 150 Diamond, or only a notice is shown. OK sends code 10.
            case 10:
                mGoBtnMsg.enabled = false;
                if (GManData.mPlayer.KeepData.Diamond < 150)
                {
                    MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200053), TUITextManager.Self.GetUIText(100009), OnMsgBoxOk);
                    return;
                }
                aData.TitleText = TUITextManager.Self.GetUIText(200767);
                aData.ContentText = TUITextManager.Self.GetUIText(200108).ToNewline(26);
                aData.OkEvent = OnComfirmDiamondKacha;
                MInfoBox.Self.ShowBox(aData);
                break;

            // Card-package kinds offset their text IDs by the kind. Kind 13, for example, uses
            // title text 240003 followed by text 10003, and item name 240403 inside the 200593
            // format. OK sends the kind itself as the code.
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                {
                    mGoBtnMsg.enabled = false;
                    aData.TitleText = TUITextManager.Self.GetUIText(240000 + mKind - 10) + TUITextManager.Self.GetUIText(10003);

                    aData.ContentText =string.Format(TUITextManager.Self.GetUIText(200593) , TUITextManager.Self.GetUIText(240400 + mKind - 10));
                    aData.OkEvent = OnComfirmCardPackageKacha;
                    MInfoBox.Self.ShowBox(aData);
                }
                break;
            // Kind 25 stops with a notice when GDNum2 equals GetMoneyGodCount(). The middle
            // ten-pull button (code 8) appears only with at least 90 Diamond and at least 10 left
            // in that count; a count of 30 with GDNum2 at 18 leaves 12, so it appears. OK still
            // sends 25.
            case 25:
                {
                    mGoBtnMsg.enabled = false;
                    if (GManData.mPlayer.GDNum2 == GManData.GetMoneyGodCount())
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200184), TUITextManager.Self.GetUIText(100009), TKachaLobbyManager.Self.mUI.OnMsgBoxOk);
                        return;
                    }

                    if (GManData.mPlayer.KeepData.Diamond >= 90 && (GManData.GetMoneyGodCount() - GManData.mPlayer.GDNum2 >= 10))
                    {
                        aMoney10 = true;
                    }

                    if (aMoney10)
                    {
                        aData.BoxType = eBoxType.ThreeBtn;
                        aData.ContentText = string.Format(TUITextManager.Self.GetUIText(200769), TUITextManager.Self.GetUIText(240400 + mKind - 10), TUITextManager.Self.GetUIText(200764));
                        aData.MiddleText = TUITextManager.Self.GetUIText(200770);
                        aData.MiddleEvent = OnComfirm10MoneyGodKacha;
                        aData.OkText = TUITextManager.Self.GetUIText(200771);
                    }
                    else
                    {
                        aData.ContentText = string.Format(TUITextManager.Self.GetUIText(200593), TUITextManager.Self.GetUIText(240400 + mKind - 10));
                    }

                    aData.TitleText = TUITextManager.Self.GetUIText(240000 + mKind - 10) + TUITextManager.Self.GetUIText(10003);
                    
                    aData.OkEvent = OnComfirmCardPackageKacha;
                    MInfoBox.Self.ShowBox(aData);
                }
                break;

            default:
                BackBtnEvent();
                return;
        }
    }

    /// <summary>
    /// Sends a PlayerAction with StatusIcon.None, then starts the lobby map's KachaBackProcess
    /// without waiting for it.
    /// </summary>
    public void BackBtnEvent()
    {
        GMsgCommon.Send_PlayerAction_Msg(StatusIcon.None); // Return Idle; 
        MGameSys.DoStartCoroutine(MLobbyMap.Self.KachaBackProcess());
    }

    /// <summary>
    /// Close and cancel handler for every box and message opened by GoBtnEvent. It re-enables the
    /// go button message and shows the UI again, undoing what GoBtnEvent or a confirm handler did.
    /// </summary>
    public void OnMsgBoxOk()
    {
        mGoBtnMsg.enabled = true;
		SetUiVisible(true);
    }

    /// <summary>
    /// Stores the kind and sets the title text. Kinds 1, 4 and 5 share one title, and kinds 11–30
    /// share another. Unknown kinds get an empty title. mTitle is assigned in Init, so this must be
    /// called after Init.
    /// </summary>
    public void SetKachaKind(int iKind)
    {
        mKind = iKind;

        switch (iKind)
        { 
            case 1:
                mTitle.text = TUITextManager.Self.GetUIText(10053);
                break;
            case 4:
                mTitle.text = TUITextManager.Self.GetUIText(10053);
                break;
            case 5:
                mTitle.text = TUITextManager.Self.GetUIText(10053);
                break;
            case 2:
                mTitle.text = TUITextManager.Self.GetUIText(10054);
                break;
            case 3:
                mTitle.text = TUITextManager.Self.GetUIText(10055);
                break;
            case 10:
                mTitle.text = TUITextManager.Self.GetUIText(200767);
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
                mTitle.text = TUITextManager.Self.GetUIText(200511);
                break;
            default:
                mTitle.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Each confirm handler hides the buttons and sends one capsule-toy code, and the code alone
    /// decides the draw. The codes used are 0, 1, 4, 7, 2, 5, 3, 6, the kind itself, 8, 9 and 10.
    /// The result animation is started elsewhere.
    /// </summary>
    public void OnComfirmKacha()
    {
		SetUiVisible(false);
		GMsgStore.Send_CapsuleToy_Msg(0);
	}

	public void OnComfirmRareKacha()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(1);

	}
	public void OnComfirmRareKacha10()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(4);

	}
	public void OnComfirmRareKacha10_2()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(7);

	}
	public void OnComfirmFriendKacha()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(2);
	}

	public void OnComfirmFriendKacha10()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(5);
	}
	public void OnComfirmSilverKacha()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(3);

	}
	public void OnComfirmSilverKacha10()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(6);

	}
	/// <summary>
	/// Sends mKind cast to a byte. GoBtnEvent routes only kinds 11–30 here.
	/// </summary>
	public void OnComfirmCardPackageKacha()
    {
		SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg((byte)mKind);
	}

    void OnComfirm10MoneyGodKacha()
    {
        SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(8);
    }

    void OnComfirm10EdictKacha()
    {
        SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(9);
    }

    void OnComfirmDiamondKacha()
    {
        SetUiVisible(false);
        GMsgStore.Send_CapsuleToy_Msg(10);
    }

    void OnGUI()
    {
    }

    bool isFileExist(string iPath)
    {
        return true;
    }

    /// <summary>
    /// Waits until a touch arrives or iTime seconds of scaled time pass, checking once per frame.
    /// It enables the touch catcher but leaves it enabled on return. A timeout sets only
    /// mTouchFlag, so only a real touch sets mSkipped. Time.deltaTime follows Time.timeScale: at
    /// 0.35, a 0.5 s wait lasts about 1.43 real seconds.
    /// </summary>
    IEnumerator WaitForTouchOrTime(float iTime)
    { 
        float aTime = 0;
        float aTargetTime = iTime;
        mTouchFlag = false;
        mScreenTouch.enabled = true;
        while (!mTouchFlag)
        {
            aTime += Time.deltaTime;

            if (aTime >= aTargetTime)
            {
                mTouchFlag = true;
            }
            yield return true;
        }
    }

    /// <summary>
    /// Called through the touch catcher's UIButtonMessage. It ends whichever wait is running and
    /// marks the current draw as skipped.
    /// </summary>
    void ScreenTouchEvent()
    {
        mTouchFlag = true;
        mSkipped = true;
    }

    /// <summary>
    /// Hides or shows the go and back buttons, the title and its background together.
    /// </summary>
    public void SetUiVisible(bool iVisible)
    {
        mGoBtn.SetActive(iVisible);
        mBackBtn.SetActive(iVisible);
        mTitle.gameObject.SetActive(iVisible);
        mTitleBg.SetActive(iVisible);
    }

    /// <summary>
    /// Single unit draw. It labels the result, picks the egg texture, and loads the unit into
    /// mAvatar and an NPC into mBado. Then it runs the staging steps (intro cutscene, run, turn,
    /// machine animation, return, pause), each passed over once mSkipped is set. After that the
    /// capsule rises, the effect and result UI appear, the unit poses until a touch or 10 s, and
    /// the machine, camera and UI are reset.
    /// </summary>
    public IEnumerator PlayTurnEggAnim(ushort iGetID,ushort iGetWID,byte iWFlag,byte iMark,ushort iBonus,byte iSoldierLV)
    {
        TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(iGetID);

        TweenScale aContentScale = mCapsuleContent.GetComponent<TweenScale>();
        TweenPosition aContentPos = mCapsuleContent.GetComponent<TweenPosition>();

        TweenPosition aBadoPos = mBado.GetComponent<TweenPosition>();

        // Counts how many of bits 0–7 GMark.Is reports set in iWFlag. The count appears as "+n" in
        // the name.
        int aCount = 0;

        for (int i = 0; i < 8; i++)
        {
            if (GMark.Is(iWFlag, i))
                aCount++;
        }

        // The name is built as level, flag count and bonus. With level 12, three flags and bonus 5
        // it reads NAME LV:12(+3◎  5), because {0,3} right-aligns the bonus in three characters.
        // With no flags and no bonus it is just NAME LV:12.
        if (aCount > 0)
        {
            if(iBonus>0)
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData.NameID) + " LV:" + iSoldierLV + "(+" + aCount.ToString() + string.Format("◎{0,3}",iBonus) + ")");
            else
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData.NameID) + " LV:" + iSoldierLV + "(+" + aCount.ToString()  + ")");
        }
        else
        {
            if(iBonus > 0)
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData.NameID) + " LV:" + iSoldierLV + "(" + string.Format("◎{0,3}",iBonus) + ")");
            else
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData.NameID) + " LV:" + iSoldierLV);
        }

        // The star count shown uses STAR before the clamp below. The clamped value drives the
        // texture choice and the slow-motion check.
        TKachaLobbyManager.Self.mOpenUI.SetStarCount(aData.STAR);

        if (aData.STAR < 0)
            aData.STAR = 0;

        if (aData.STAR > 10)
            aData.STAR = 10;


        // Egg texture rule: 3 stars or fewer picks by EME (1→2, 2→1, 3→0, 4→4, 5→3, anything else
        // →0). Exactly 4 stars picks 6, and 5 or more picks 5. Every Play coroutine that colours
        // eggs repeats this rule, except that the weapon draws use StarLv and Status.
        if (aData.STAR <= 3)
        { 
            switch (aData.EME)
            {
                case 1:
                    mEggMats[0].mainTexture = mEggTextures[2];
                    break;
                case 2:
                    mEggMats[0].mainTexture = mEggTextures[1];
                    break;
                case 3:
                    mEggMats[0].mainTexture = mEggTextures[0];
                    break;
                case 4:
                    mEggMats[0].mainTexture = mEggTextures[4];
                    break;
                case 5:
                    mEggMats[0].mainTexture = mEggTextures[3];
                    break;
                default:
                    mEggMats[0].mainTexture = mEggTextures[0];
                    break;
            }
        }
        else
        {
            if (aData.STAR == 4)
                mEggMats[0].mainTexture = mEggTextures[6];
            else
                mEggMats[0].mainTexture = mEggTextures[5];
        }

        // Both tweens are configured but left disabled; they start only after staging, through
        // Reset and enabled. The scale tween waits 2 s, so the content grows tenfold in 0.1 s just
        // as the 2 s rise to y 0.28 ends.
        aContentScale.from = new Vector3(0.0002f, 0.0002f, 0.0002f);
        aContentScale.to = new Vector3(0.002f, 0.002f, 0.002f);
        aContentScale.duration = 0.1f;
        aContentScale.delay = 2.0f;
        aContentScale.enabled = false;

        aContentPos.from = new Vector3(0.1022435f, 0.01f, 0.864431f);
        aContentPos.to = new Vector3(0.1022435f, 0.28f, 0.864431f);
        aContentPos.duration = 2f;
        aContentPos.method = UITweener.Method.EaseInOut;
        aContentPos.enabled = false;

        // Clears the skip flag left over from an earlier draw.
        mSkipped = false;

        mCapsuleContent.LocalPostion(Vector3.zero);
        mCapsuleContent.LocalScale(new Vector3(0.0001f, 0.0001f, 0.0001f));
        mCapsuleContent.SetActive(true);
        mEffectObj.SetActive(false);
        mAvatar.Clear();

        // The unit and its weapon are loaded before anything is shown. Bit 1 of iMark is passed as
        // SetNPCID's second argument.
        yield return MGameSys.DoStartCoroutine(mAvatar.SetNPCID(iGetID, GMark.Is(iMark, 1)));
        yield return MGameSys.DoStartCoroutine(mAvatar.SetWeapon(iGetWID, true));

        mAvatar.mAvatar.LocalScale(mAvatar.mAvatar.mOrigScale);

        MGameSys.DoStartCoroutine(mAvatar.PlayAnim(eSangoAnim.Idle));

        mAvatar.mShadow.SetActive(false);
        mAvatar.SetBossParticleVisible(false);

        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.gameObject.SetActive(true);

        // mBado's NPC ID follows the result's EME. Unknown values use the same ID as EME 3.
        switch (aData.EME)
        {
            case 1:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(59)); 
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(51));
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(67));
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(63));
                break;
            default:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
        }
        
        // After mBado's model has loaded, its role gets the original scale, its shadow is hidden,
        // and its start position and tilted rotation are applied.
        mBado.oRole.LocalScale(mBado.mAvatar.mOrigScale);
        mBado.mShadow.SetActive(false);
        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.transform.localRotation = Quaternion.Euler(new Vector3(47, 270, 270));


        // Intro cutscene with a fixed camera. The wait lasts the cutscene's total time unless the
        // player touches first.
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_3);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.056653f, -97.34373f, 42.43713f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 180.0f, 0);


        yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime()));

        // The run tween starts even when the intro was skipped; the skip branch below then moves
        // mBado away and hides it. Reset puts the tween back at its from value.
        aBadoPos.from = new Vector3(0.2286675f,0,0);
        aBadoPos.to = new Vector3(-0.03630665f, -0.260291f, 0);
        aBadoPos.duration = 1.3f;

        aBadoPos.Reset();
        aBadoPos.enabled = true;

        // Each stage below runs only while mSkipped is false. Once a touch in any wait sets it,
        // all remaining stages are passed over and control falls through to the skip branch.
        if (!mSkipped)
        {
            mBado.gameObject.SetActive(true);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Run));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.3f));
        }

        if (!mSkipped)
        {
            TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Turn));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(2.5f));
        }

        if (!mSkipped)
        {
            // The machine animation starts only in this stage, so a skip before it means it never
            // plays. The rewind after the reveal resets the machine either way.
            mTurnEggMachine.animation.Play("CAPSULE TOY 01");
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1f));
        }

        if (!mSkipped)
        { 
            // mBado stops, idles, tweens back to its start over 1.5 s and is then hidden.
            mBado.mAvatar.StopAnim();
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Idle));

            aBadoPos.from = new Vector3(-0.03630665f, -0.260291f, 0);
            aBadoPos.to = new Vector3(0.2286675f, 0, 0);
            aBadoPos.duration = 1.5f;

            aBadoPos.Reset();
            aBadoPos.enabled = true;
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));


            mBado.gameObject.SetActive(false);
        }

        // Slow motion for 5 stars or more. A timeScale of 0.35 stretches this 0.5 s scaled wait to
        // about 1.43 real seconds. timeScale returns to 1 whether or not the wait was cut short.
        if (!mSkipped)
        {
            if (aData.STAR >= 5)
            {
                Time.timeScale = 0.35f;
            }
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(0.5f));
            Time.timeScale = 1;
        }

        if (!mSkipped)
        {
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1f));
        }

        // Skip path: mBado is moved to a fixed spot and hidden, the camera jumps to the reveal
        // view, and the active cutscene is freed.
        if (mSkipped)
        {
            mBado.gameObject.LocalPostion(new Vector3(3.5f, -98.8f, 32.0f));
            mBado.gameObject.SetActive(false);

            MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.447815f, -98.50779f, 38.13783f);
            MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(337.7472f, 190.8534f, 0);

            TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        }
        // Reset rewinds each tween to its from value, so the rise and growth replay from the start
        // on every draw.
        aContentPos.Reset();
        aContentScale.Reset();

        aContentPos.enabled = true;
        aContentScale.enabled = true;

        mAvatar.SetBossParticleVisible(false);

        // The 2.1 s wait covers the scale tween's 2 s delay plus its 0.1 s growth. The effect then
        // appears at the point where the rise ends.
        yield return new WaitForSeconds(2.1f);

        mEffectObj.LocalPostion(new Vector3(0.1022435f, 0.28f, 0.864431f));
        mEffectObj.LocalScale(new Vector3(0.2f, 0.2f, 0.2f));
        mEffectObj.SetActive(true);


        yield return new WaitForSeconds(1f);
        TKachaLobbyManager.Self.mOpenUI.Show();

        yield return new WaitForSeconds(2);

        // Starting the counter at 3 makes the first random pose come about 2 s in, then every 5 s.
        // aWaitCount ends the wait after 10 s even without a touch.
        mTimeCount = 3;
        mTouchFlag = false;
        mScreenTouch.enabled = true;

        float aWaitCount = 0;

        while (!mTouchFlag)
        {
            mTimeCount += Time.deltaTime;
            aWaitCount += Time.deltaTime;
            // A random pose plays whenever the counter passes 5 s. The integer Random.Range
            // excludes its upper bound, so any of the 10 poses can come.
            if (mTimeCount > 5)
            {
                int aIdx = UnityEngine.Random.Range(0, mAnimAy.Length);
                MGameSys.DoStartCoroutine(mAvatar.PlayAnim(mAnimAy[aIdx]));
                mTimeCount = 0;
            }
            yield return true;

            // The 10 s timeout is checked after the yield, so a touch and a timeout both end the
            // loop on the next condition check.
            if (aWaitCount > 10)
            {
                mTouchFlag = true;
            }
        }

        // The catcher is switched off here because WaitForTouchOrTime and this loop leave it
        // enabled.
        mScreenTouch.enabled = false;

        TKachaLobbyManager.Self.mOpenUI.UnShow();

        // Rewinds the machine: the state time is set to 0, SampleAnimation applies the frame-0
        // pose to the objects at once, and Stop ends playback.
        mTurnEggMachine.animation["CAPSULE TOY 01"].time = 0;
        mTurnEggMachine.SampleAnimation(mTurnEggMachine.animation["CAPSULE TOY 01"].clip, 0);
        mTurnEggMachine.animation.Stop();

        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_2);

        // While the exit cutscene runs, the content slides 5 units along local x in 0.5 s,
        // starting at y 0.21.
        aContentPos.from = new Vector3(0.1022435f, 0.21f, 0.864431f);
        aContentPos.to = new Vector3(5.1022434f, 0.21f, 0.864431f);
        aContentPos.duration = 0.5f;

        aContentPos.Reset();
        aContentPos.enabled = true;

        // Waits the exit cutscene's total time in scaled time. Then it frees the cutscene, hides
        // the content and restores the lobby camera.
        yield return new WaitForSeconds(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime());
        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();

        mCapsuleContent.SetActive(false);
        MGameSys.Self.mCamera3D.transform.position = new Vector3(-1.54f, -97.835f, 38.06f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 246.7f, 0);
        mEffectObj.SetActive(false);
        aBadoPos.enabled = false;

        // The go button and UI return only here, at the very end of the draw.
        mGoBtnMsg.enabled = true;
        SetUiVisible(true);
    }


    /// <summary>
    /// Ten unit draws shown as 2D icons instead of the 3D avatar. The egg slots are coloured, the
    /// icons are filled one at a time, and mBado's NPC follows the first result. Staging uses
    /// CAPSULE TOY 10; then the icons jump into a grid and stay there until a touch, with no
    /// timeout.
    /// </summary>
    public IEnumerator PlayTurnEgg10Anim(ushort[] iGetID, ushort[] iGetWID, byte[] iWFlag, byte[] iMark, ushort[] iBonus, byte[] iSoldierLV)
    { 
        // Maps each result index to an egg material slot. Result 3 colours slot 7 and result 6
        // colours slot 10. Slot 6 is not in this mapping.
        ushort[] aConvertArray = new ushort[]{0,1,2,7,3,8,10,4,5,9};

        TFileMonsterDataC[] aData = new TFileMonsterDataC[10];

        for (int i = 0; i < 10; i++)
        {
            aData[i] = TFileMonster.Self.mMonster.FindData(iGetID[i]);
        }

        TweenPosition aBadoPos = mBado.GetComponent<TweenPosition>();

        TweenPosition[] aIconPos = new TweenPosition[11];

        for (int i = 0; i < 11; i++)
        {
            aIconPos[i] = mIconArray[i].GetComponent<TweenPosition>();
        }

        for (int i = 0; i < 10; i++)
        {
            if (aData[i].STAR < 0)
                aData[i].STAR = 0;

            if (aData[i].STAR > 10)
                aData[i].STAR = 10;

            if (aData[i].STAR <= 3)
            { 
                switch (aData[i].EME)
                {
                    case 1:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[2];
                        break;
                    case 2:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[1];
                        break;
                    case 3:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                    case 4:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[4];
                        break;
                    case 5:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[3];
                        break;
                    default:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                }
            }
            else
            {
                if (aData[i].STAR == 4)
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[6];
                else
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[5];
            }
        }

        // All 11 icons are hidden before filling, including slot 10, which this path never shows.
        for (int i = 0; i < 11; i++)
        {
            mIconArray[i].SetActive(false);
        }

        for (int i = 0; i < 10; i++)
        {
            byte aWeaponCount = 0;

            for (int j = 0; j < 8; j++)
            {
                if (GMark.Is(iWFlag[i], j))
                    aWeaponCount++;
            }

            // Icons are filled one after another. Each SetMonterPic call gets that result's level,
            // weapon flag count, mark and bonus.
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mIconArray[i], iGetID[i], true, true, iSoldierLV[i], 0, 0, aWeaponCount, iMark[i], iBonus[i]));
        }

        mSkipped = false;


        // The capsule content stays hidden for the whole ten-draw; mAvatar is only cleared.
        mCapsuleContent.SetActive(false);
        mEffectObj.SetActive(false);
        mAvatar.Clear();

        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.gameObject.SetActive(true);

        // mBado's NPC is chosen from the first result's EME alone.
        switch (aData[0].EME)
        {
            case 1:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(59)); 
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(51));
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(67));
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(63));
                break;
            default:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
        }

        mBado.oRole.LocalScale(mBado.mAvatar.mOrigScale);
        mBado.mShadow.SetActive(false);
        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.transform.localRotation = Quaternion.Euler(new Vector3(47, 270, 270));

        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_3);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.056653f, -97.34373f, 42.43713f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 180.0f, 0);

        yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime()));

        aBadoPos.from = new Vector3(0.2286675f, 0, 0);
        aBadoPos.to = new Vector3(-0.03630665f, -0.260291f, 0);
        aBadoPos.duration = 1.3f;

        aBadoPos.Reset();
        aBadoPos.enabled = true;

        if (!mSkipped)
        {
            mBado.gameObject.SetActive(true);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Run));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.3f));
        }

        if (!mSkipped)
        {
            // The turn stage also starts the CY_Kacha_10 cutscene and the CAPSULE TOY 10
            // animation. There is no separate machine step and no slow motion in this path.
            TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_10);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Turn));
            mTurnEggMachine.animation.Play("CAPSULE TOY 10");
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(2.5f));
        }

        if (!mSkipped)
        {
            mBado.mAvatar.StopAnim();
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Idle));

            aBadoPos.from = new Vector3(-0.03630665f, -0.260291f, 0);
            aBadoPos.to = new Vector3(0.2286675f, 0, 0);
            aBadoPos.duration = 1.5f;

            aBadoPos.Reset();
            aBadoPos.enabled = true;
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));


            mBado.gameObject.SetActive(false);
        }

        if (!mSkipped)
        {
            // An extra 1.5 s pause takes the place of the single draw's slow-motion and 1 s steps.
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));
        }

        if (mSkipped)
        {
            mBado.gameObject.LocalPostion(new Vector3(3.5f, -98.8f, 32.0f));
            mBado.gameObject.SetActive(false);

            MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.447815f, -98.50779f, 38.13783f);
            MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(337.7472f, 190.8534f, 0);

            TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        }

        yield return new WaitForSeconds(1f);

        // With a 0.00001 s duration, each icon effectively jumps from x 890+ into the grid after a
        // delay of i × 0.25 s. Icon 7 starts at (1110,-145) and lands at (-20,-145) at 1.75 s.
        // Icon 9 lands last at 2.25 s, which the 0.75 + 1.5 wait below matches.
        for (int i = 0; i < 10; i++)
        {
            mIconArray[i].LocalPostion(new Vector3(890 + i % 5 * 110, -20 - 125 * (i / 5), 0));
            aIconPos[i].from = new Vector3(890 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].to = new Vector3(-240 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].duration = 0.00001f;
            aIconPos[i].delay = i * 0.25f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;
            mIconArray[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.75f + 1.5f);

        mTouchFlag = false;
        mScreenTouch.enabled = true;

        // No timeout here: the grid stays on screen until the player touches.
        while (!mTouchFlag)
        {
            yield return true;
        }

        mScreenTouch.enabled = false;

        // The icons jump out to x -1210+ with delays 0.002 s apart. Icon 9 leaves at 0.018 s,
        // inside the 0.022 s wait that follows.
        for (int i = 0; i < 10; i++)
        {
            aIconPos[i].from = new Vector3(-240 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].to = new Vector3(-1210 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].duration = 0.00001f;
            aIconPos[i].delay = i * 0.002f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;
        }

        yield return new WaitForSeconds(0.022f); 

        // Rewinds the ten-draw machine clip to frame 0 before the exit cutscene, as in the single
        // draw.
        mTurnEggMachine.animation["CAPSULE TOY 10"].time = 0;
        mTurnEggMachine.SampleAnimation(mTurnEggMachine.animation["CAPSULE TOY 10"].clip, 0);
        mTurnEggMachine.animation.Stop();

        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_2);
                
        yield return new WaitForSeconds(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime());
        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();

        // The content was already hidden; this restores the lobby camera, hides the effect and
        // stops mBado's tween.
        mCapsuleContent.SetActive(false);
        MGameSys.Self.mCamera3D.transform.position = new Vector3(-1.54f, -97.835f, 38.06f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 246.7f, 0);
        mEffectObj.SetActive(false);
        aBadoPos.enabled = false;

        mGoBtnMsg.enabled = true;
        SetUiVisible(true);
    }



    /// <summary>
    /// Eleven unit draws. Results 0–9 are icons that pop from mPosAy1 to mPosAy2 and leave to
    /// mPosAy3. Result 10 is the featured one: it is shown as a double-size icon, in the 3D avatar
    /// and in the result UI. The method needs mPosAy1–3 from Init and uses CAPSULE TOY 11 and its
    /// own capsule tweens.
    /// </summary>
    public IEnumerator PlayTurnEgg11Anim(ushort[] iGetID, ushort[] iGetWID, byte[] iWFlag, byte[] iMark, ushort[] iBonus, byte[] iSoldierLV)
    {
        // Index 0 uses slot 6 and the rest follow the ten-draw order, so all egg slots 0–10 are
        // coloured. Result 10, the featured one, goes to slot 9.
        ushort[] aConvertArray = new ushort[] { 6, 0, 1, 2, 7, 3, 8, 10, 4, 5, 9 };

        TFileMonsterDataC[] aData = new TFileMonsterDataC[11];

        for (int i = 0; i < 11; i++)
        {
            aData[i] = TFileMonster.Self.mMonster.FindData(iGetID[i]);
        }

        TweenScale aContentScale = mCapsuleContent.GetComponent<TweenScale>();
        TweenPosition aContentPos = mCapsuleContent.GetComponent<TweenPosition>();

        TweenPosition aBadoPos = mBado.GetComponent<TweenPosition>();

        TweenScale[] aIconScale = new TweenScale[11];

        for (int i = 0; i < 11; i++)
        {
            aIconScale[i] = mIconArray[i].GetComponent<TweenScale>();
        }


        TweenPosition[] aIconPos = new TweenPosition[11];

        for (int i = 0; i < 11; i++)
        {
            aIconPos[i] = mIconArray[i].GetComponent<TweenPosition>();
        }

        // The name, flag count, bonus and star count all come from the featured result at index
        // 10, built the same way as in the single draw.
        int aCount = 0;

        for (int i = 0; i < 8; i++)
        {
            if (GMark.Is(iWFlag[10], i))
                aCount++;
        }

        if (aCount > 0)
        {
            if (iBonus[10] > 0)
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData[10].NameID) + " LV:" + iSoldierLV[10] + "(+" + aCount.ToString()+ string.Format("◎{0,3}", iBonus[10]) + ")");
            else
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData[10].NameID) + " LV:" + iSoldierLV[10] + "(+" + aCount.ToString() + ")");
        }
        else
        {
            if(iBonus[10] > 0)
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData[10].NameID) + " LV:" + iSoldierLV[10] + "(" + string.Format("◎{0,3}", iBonus[10]) + ")");
            else
                TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData[10].NameID) + " LV:" + iSoldierLV[10]);

        }

        TKachaLobbyManager.Self.mOpenUI.SetStarCount(aData[10].STAR);


        for (int i = 0; i < 11; i++)
        {
            if (aData[i].STAR < 0)
                aData[i].STAR = 0;

            if (aData[i].STAR > 10)
                aData[i].STAR = 10;

            if (aData[i].STAR <= 3)
            {
                switch (aData[i].EME)
                {
                    case 1:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[2];
                        break;
                    case 2:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[1];
                        break;
                    case 3:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                    case 4:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[4];
                        break;
                    case 5:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[3];
                        break;
                    default:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                }
            }
            else
            {
                if (aData[i].STAR == 4)
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[6];
                else
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[5];
            }
        }

        for (int i = 0; i < 11; i++)
        {
            byte aWeaponCount = 0;

            for (int j = 0; j < 8; j++)
            {
                if (GMark.Is(iWFlag[i], j))
                    aWeaponCount++;
            }

            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetMonterPic(mIconArray[i], iGetID[i], true, true,iSoldierLV[i],0,0, aWeaponCount, iMark[i], iBonus[i]));
			
		}

        // Capsule tweens for the featured unit: it grows from 0.0002 to 0.0015 in 0.2 s after a 2
        // s delay, while rising from y 0.1 to 0.23 over 1.5 s at x -0.394.
        aContentScale.from = new Vector3(0.0002f, 0.0002f, 0.0002f);
        aContentScale.to = new Vector3(0.0015f, 0.0015f, 0.0015f);
		aContentScale.duration = 0.2f;
        aContentScale.delay = 2.0f;
        aContentScale.enabled = false;

        aContentPos.from = new Vector3(-0.3937947f, 0.1f, 0.9341955f);
        aContentPos.to = new Vector3(-0.3937947f, 0.23f, 0.9341955f);
        aContentPos.duration = 1.5f;
        aContentPos.method = UITweener.Method.EaseInOut;
        aContentPos.enabled = false;

        mSkipped = false;

        mCapsuleContent.LocalPostion(Vector3.zero);
        mCapsuleContent.LocalScale(new Vector3(0.0001f, 0.0001f, 0.0001f));
        mCapsuleContent.SetActive(true);
        mEffectObj.SetActive(false);
        mAvatar.Clear();

        // mAvatar and mBado both follow the featured result at index 10.
        yield return MGameSys.DoStartCoroutine(mAvatar.SetNPCID(iGetID[10], GMark.Is(iMark[10], 1)));
        yield return MGameSys.DoStartCoroutine(mAvatar.SetWeapon(iGetWID[10], true));

        mAvatar.mAvatar.LocalScale(mAvatar.mAvatar.mOrigScale);
        MGameSys.DoStartCoroutine(mAvatar.PlayAnim(eSangoAnim.Idle));

        mAvatar.mShadow.SetActive(false);
        mAvatar.SetBossParticleVisible(false);

        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.gameObject.SetActive(true);

        switch (aData[10].EME)
        {
            case 1:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(59)); 
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(51));
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(67));
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(63));
                break;
            default:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
        }

        mBado.oRole.LocalScale(mBado.mAvatar.mOrigScale);
        mBado.mShadow.SetActive(false);
        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.transform.localRotation = Quaternion.Euler(new Vector3(47, 270, 270));

        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_3);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.056653f, -97.34373f, 42.43713f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 180.0f, 0);


        yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime()));

        aBadoPos.from = new Vector3(0.2286675f, 0, 0);
        aBadoPos.to = new Vector3(-0.03630665f, -0.260291f, 0);
        aBadoPos.duration = 1.3f;

        aBadoPos.Reset();
        aBadoPos.enabled = true;

        if (!mSkipped)
        {
            mBado.gameObject.SetActive(true);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Run));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.3f));
        }

        if (!mSkipped)
        {
            TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_10);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Turn));
            mTurnEggMachine.animation.Play("CAPSULE TOY 11");
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(2.5f));
        }

        if (!mSkipped)
        {
            mBado.mAvatar.StopAnim();
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Idle));

            aBadoPos.from = new Vector3(-0.03630665f, -0.260291f, 0);
            aBadoPos.to = new Vector3(0.2286675f, 0, 0);
            aBadoPos.duration = 1.5f;

            aBadoPos.Reset();
            aBadoPos.enabled = true;
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));


            mBado.gameObject.SetActive(false);
        }


        if (!mSkipped)
        {
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));
        }

        // The skip view here uses a different camera position and angle from the single and
        // ten-draw skips.
        if (mSkipped)
        {
            mBado.gameObject.LocalPostion(new Vector3(3.5f, -98.8f, 32.0f));
            mBado.gameObject.SetActive(false);

            MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.419564f, -98.26398f, 38.69468f);
            MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(12.06315f, 202.5815f, 0);

            TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        }

        // Icons 0–9 grow from 0.001 to full size while moving from start to rest. Each takes 0.15
        // s, and they start 0.1 s apart, so icon 9 runs from 0.9 s to 1.05 s.
        for (int i = 0; i < 10; i++)
        {
            mIconArray[i].LocalPostion(mPosAy1[i]);
            aIconPos[i].from = mPosAy1[i];
            aIconPos[i].to = mPosAy2[i];
            aIconPos[i].duration = 0.15f;

            aIconPos[i].delay = i * 0.1f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;

            aIconScale[i].from = new Vector3(0.001f, 0.001f, 0.001f);
            aIconScale[i].to = new Vector3(1.0f, 1.0f, 1.0f);
            aIconScale[i].duration = 0.15f;
            aIconScale[i].delay = i * 0.1f;
            aIconScale[i].Reset();
            aIconScale[i].enabled = true;
            mIconArray[i].SetActive(true);
        }

        // The featured icon starts at 1.0 s and grows to (2,2,1), finishing at 1.15 s. The 1.75 s
        // wait lets it settle before it moves on to mPosAy3 over 1 s, which the following 1.25 s
        // wait covers.
        mIconArray[10].LocalPostion(mPosAy1[10]);
        aIconPos[10].from = mPosAy1[10];
        aIconPos[10].to = mPosAy2[10];
        aIconPos[10].duration = 0.15f;
        aIconPos[10].delay = 1.0f;
        aIconPos[10].Reset();
        aIconPos[10].enabled = true;

        aIconScale[10].from = new Vector3(0.001f, 0.001f, 0.001f);
        aIconScale[10].to = new Vector3(2.0f, 2.0f, 1.0f);
        aIconScale[10].duration = 0.15f;
        aIconScale[10].delay = 1.0f;
        aIconScale[10].Reset();
        aIconScale[10].enabled = true;
        mIconArray[10].SetActive(true);

        yield return new WaitForSeconds(1.75f);
        aIconPos[10].from = mPosAy2[10];
        aIconPos[10].to = mPosAy3[10];
        aIconPos[10].duration = 1.0f;
        aIconPos[10].delay = 0f;
        aIconPos[10].Reset();
        aIconPos[10].enabled = true;

        yield return new WaitForSeconds(1.25f);


        // The capsule rise starts only after the icon sequence. The 2.1 s wait then covers its 2 s
        // scale delay plus the 0.2 s growth, short of the last 0.1 s.
        aContentPos.Reset();
        aContentScale.Reset();

        aContentPos.enabled = true;
        aContentScale.enabled = true;

        mAvatar.SetBossParticleVisible(false);

        yield return new WaitForSeconds(2.1f);

        mEffectObj.LocalPostion(new Vector3(0.1022435f, 0.28f, 0.864431f));
        mEffectObj.LocalScale(new Vector3(0.2f, 0.2f, 0.2f));
        mEffectObj.SetActive(true);

        yield return new WaitForSeconds(1f);
        TKachaLobbyManager.Self.mOpenUI.Show();

        yield return new WaitForSeconds(2);

        // Same reveal loop as the single draw: a random pose about every 5 s, ending on a touch or
        // after 10 s.
        mTimeCount = 3;
        mTouchFlag = false;
        mScreenTouch.enabled = true;

        float aWaitCount = 0;

        while (!mTouchFlag)
        {
            mTimeCount += Time.deltaTime;
            aWaitCount += Time.deltaTime;
            if (mTimeCount > 5)
            {
                int aIdx = UnityEngine.Random.Range(0, mAnimAy.Length);
                MGameSys.DoStartCoroutine(mAvatar.PlayAnim(mAnimAy[aIdx]));
                mTimeCount = 0;
            }
            yield return true;

            if (aWaitCount > 10)
            {
                mTouchFlag = true;
            }
        }

        mScreenTouch.enabled = false;

        // Icons 0–9 shrink while moving from rest to exit, starting 0.1 s apart. The last starts
        // at 0.9 s and ends at 1.05 s, just past the 1.0 s wait.
        for (int i = 0; i < 10; i++)
        {
            mIconArray[i].LocalPostion(mPosAy2[i]);
            aIconPos[i].from = mPosAy2[i];
            aIconPos[i].to = mPosAy3[i];
            aIconPos[i].duration = 0.15f;

            aIconPos[i].delay = i * 0.1f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;

            aIconScale[i].from = new Vector3(1.0f, 1.0f, 1.0f);
            aIconScale[i].to = new Vector3(0.001f, 0.001f, 0.001f);
            aIconScale[i].duration = 0.15f;
            aIconScale[i].delay = i * 0.1f;
            aIconScale[i].Reset();
            aIconScale[i].enabled = true;
            mIconArray[i].SetActive(true);

        }

        yield return new WaitForSeconds(0.75f + 0.25f);

        // The featured icon then shrinks after a 0.15 s delay. At the same time the capsule
        // content drops from y 0.16 to -1.34 and shrinks to 0.0002, both over 0.2 s. The 1 s wait
        // covers all of this before the content is hidden.
        aIconScale[10].from = new Vector3(2.0f, 2.0f, 1.0f);
        aIconScale[10].to = new Vector3(0.001f, 0.001f, 0.001f);
        aIconScale[10].duration = 0.15f;
        aIconScale[10].delay = 0.15f;
        aIconScale[10].Reset();
        aIconScale[10].enabled = true;
        mIconArray[10].SetActive(true);
        aContentPos.from = new Vector3(-0.3937947f, 0.16f, 0.9341955f);
        aContentPos.to = new Vector3(-0.3937947f, -1.34f, 0.9341955f);
        aContentPos.duration = 0.2f;

        aContentScale.from = new Vector3(0.0015f, 0.0015f, 0.0015f);
        aContentScale.to = new Vector3(0.0002f, 0.0002f, 0.0002f);
        aContentScale.duration = 0.2f;
        aContentScale.delay = 0f;

        aContentPos.Reset();
        aContentScale.Reset();

        aContentPos.enabled = true;
        aContentScale.enabled = true;


        yield return new WaitForSeconds(1f);
        mCapsuleContent.SetActive(false);
        TKachaLobbyManager.Self.mOpenUI.UnShow();

        // Rewinds the eleven-draw machine clip to frame 0 before the exit cutscene.
        mTurnEggMachine.animation["CAPSULE TOY 11"].time = 0;
        mTurnEggMachine.SampleAnimation(mTurnEggMachine.animation["CAPSULE TOY 11"].clip, 0);
        mTurnEggMachine.animation.Stop();

        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_2);

        yield return new WaitForSeconds(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime());
        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        
        MGameSys.Self.mCamera3D.transform.position = new Vector3(-1.54f, -97.835f, 38.06f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 246.7f, 0);
        mEffectObj.SetActive(false);
        aBadoPos.enabled = false;

        mGoBtnMsg.enabled = true;
        SetUiVisible(true);
    }

    /// <summary>
    /// Single equipment draw. With CSystem.cIsModelFullAnim off, the weapon appears as a 2D icon in
    /// slot 0, rising from y -300 to -200 over 1 s. With it on, the weapon model is loaded into
    /// mAvatar and the capsule content rises as in the unit draw. mBado follows the equipment's
    /// Status, and staging matches the unit draw.
    /// </summary>
    public IEnumerator PlayTurnEggWeaponAnim(ushort iGetWID, byte iMark)
    {
        TFileEquipDataC aData = TEquip.Self.mData.FindData(iGetWID);

        TweenScale aContentScale = mCapsuleContent.GetComponent<TweenScale>();
        TweenPosition aContentPos = mCapsuleContent.GetComponent<TweenPosition>();

        TweenPosition aBadoPos = mBado.GetComponent<TweenPosition>();
        TweenPosition aIconPos = mIconArray[0].GetComponent<TweenPosition>();

        TKachaLobbyManager.Self.mOpenUI.SetName(TUITextManager.Self.GetUIText(aData.NameID));
        // StarLv is shown as given; this method does not clamp it.
        TKachaLobbyManager.Self.mOpenUI.SetStarCount(aData.StarLv);

        aContentScale.from = new Vector3(0.0002f, 0.0002f, 0.0002f);
        aContentScale.to = new Vector3(0.002f, 0.002f, 0.002f);
        aContentScale.duration = 0.1f;
        aContentScale.delay = 2.0f;
        aContentScale.enabled = false;

        aContentPos.from = new Vector3(0.1022435f, 0.01f, 0.864431f);
        aContentPos.to = new Vector3(0.1022435f, 0.28f, 0.864431f);
        aContentPos.duration = 2f;
        aContentPos.method = UITweener.Method.EaseInOut;
        aContentPos.enabled = false;

        aIconPos.from = new Vector3(-10, -300, 0);
        aIconPos.to = new Vector3(-10, -200, 0);
        aIconPos.duration = 1.0f;
        aIconPos.delay = 0f;

        aIconPos.enabled = false;

        mSkipped = false;

        mCapsuleContent.LocalPostion(Vector3.zero);
        mCapsuleContent.LocalScale(new Vector3(0.0001f, 0.0001f, 0.0001f));
        mCapsuleContent.SetActive(true);
        mEffectObj.SetActive(false);
        mAvatar.Clear();

        // The mode flag decides whether the weapon is drawn as an icon or loaded as a model. The
        // tween started after staging follows the same choice.
        if (!CSystem.cIsModelFullAnim)
        {
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mIconArray[0], iGetWID, true, true,0, iMark));
        }
        else
        {
            yield return MGameSys.DoStartCoroutine(mAvatar.SetWeapon(iGetWID, true));
        }

        mAvatar.mShadow.SetActive(false);

        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.gameObject.SetActive(true);

        // mBado's NPC ID follows Status, with the same IDs the unit draws use for EME.
        switch (aData.Status)
        {
            case 1:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(59));
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(51));
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(67));
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(63));
                break;
            default:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
        }
        mBado.oRole.LocalScale(mBado.mAvatar.mOrigScale);
        mBado.mShadow.SetActive(false);
        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.transform.localRotation = Quaternion.Euler(new Vector3(47, 270, 270));

        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_3);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.056653f, -97.34373f, 42.43713f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 180.0f, 0);


        yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime()));

        aBadoPos.from = new Vector3(0.2286675f, 0, 0);
        aBadoPos.to = new Vector3(-0.03630665f, -0.260291f, 0);
        aBadoPos.duration = 1.3f;

        aBadoPos.Reset();
        aBadoPos.enabled = true;

        if (!mSkipped)
        {
            mBado.gameObject.SetActive(true);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Run));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.3f));
        }

        if (!mSkipped)
        {
            TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Turn));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(2.5f));
        }

        if (!mSkipped)
        {
            mTurnEggMachine.animation.Play("CAPSULE TOY 01");
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1f));
        }

        if (!mSkipped)
        {
            mBado.mAvatar.StopAnim();
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Idle));

            aBadoPos.from = new Vector3(-0.03630665f, -0.260291f, 0);
            aBadoPos.to = new Vector3(0.2286675f, 0, 0);
            aBadoPos.duration = 1.5f;

            aBadoPos.Reset();
            aBadoPos.enabled = true;
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));


            mBado.gameObject.SetActive(false);
        }

        if (!mSkipped)
        {
            // Slow motion for StarLv 5 or more, with the same 0.35 timeScale and reset as the unit
            // draw.
            if (aData.StarLv >= 5)
            {
                Time.timeScale = 0.35f;
            }
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(0.5f));
            Time.timeScale = 1;
        }

        if (!mSkipped)
        {
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1f));
        }

        if (mSkipped)
        {
            mBado.gameObject.LocalPostion(new Vector3(3.5f, -98.8f, 32.0f));
            mBado.gameObject.SetActive(false);

            MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.447815f, -98.50779f, 38.13783f);
            MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(337.7472f, 190.8534f, 0);

            TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        }

        // Starts only the tween that matches the display chosen above: the icon rise or the
        // capsule rise and growth.
        if (!CSystem.cIsModelFullAnim)
        {
            aIconPos.Reset();
            aIconPos.enabled = true;
        }
        else
        {
            aContentPos.Reset();
            aContentScale.Reset();

            aContentPos.enabled = true;
            aContentScale.enabled = true;
        }

        mAvatar.SetBossParticleVisible(false);

        yield return new WaitForSeconds(2.1f);

        mEffectObj.LocalPostion(new Vector3(0.1022435f, 0.28f, 0.864431f));
        mEffectObj.LocalScale(new Vector3(0.2f, 0.2f, 0.2f));
        mEffectObj.SetActive(true);
        // Icon 0 becomes visible together with the effect after the 2.1 s wait. Its 1 s rise has
        // already finished by then.
        mIconArray[0].SetActive(true);

        yield return new WaitForSeconds(1f);
        TKachaLobbyManager.Self.mOpenUI.Show();

        yield return new WaitForSeconds(2);

        mTouchFlag = false;
        mScreenTouch.enabled = true;

        float aWaitCount = 0;

        // Waits for a touch or 10 s with no random poses, since no unit is shown.
        while (!mTouchFlag)
        {
            aWaitCount += Time.deltaTime;
            yield return true;
            if (aWaitCount > 10)
            {
                mTouchFlag = true;
            }
        }

        mScreenTouch.enabled = false;

        TKachaLobbyManager.Self.mOpenUI.UnShow();

        mTurnEggMachine.animation["CAPSULE TOY 01"].time = 0;
        mTurnEggMachine.SampleAnimation(mTurnEggMachine.animation["CAPSULE TOY 01"].clip, 0);
        mTurnEggMachine.animation.Stop();

        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_2);

        // The content slides out along x exactly as in the single unit draw.
        aContentPos.from = new Vector3(0.1022435f, 0.21f, 0.864431f);
        aContentPos.to = new Vector3(5.1022434f, 0.21f, 0.864431f);
        aContentPos.duration = 0.5f;

        aContentPos.Reset();
        aContentPos.enabled = true;

        yield return new WaitForSeconds(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime());
        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();

        mCapsuleContent.SetActive(false);
        // Icon 0 is hidden again here so it does not stay on screen after the draw.
        mIconArray[0].SetActive(false);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-1.54f, -97.835f, 38.06f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 246.7f, 0);
        mEffectObj.SetActive(false);
        aBadoPos.enabled = false;

        mGoBtnMsg.enabled = true;
        SetUiVisible(true);
    }

    /// <summary>
    /// Ten equipment draws, following PlayTurnEgg10Anim with equipment data. Textures are chosen by
    /// StarLv and Status, icons come from SetEquipPic, and mBado's NPC comes from the first item's
    /// Status. The capsule content stays hidden throughout.
    /// </summary>
    public IEnumerator PlayTurnEggWeapon10Anim(ushort[] iGetWID,byte[] iMark)
    {
        ushort[] aConvertArray = new ushort[] { 0, 1, 2, 7, 3, 8, 10, 4, 5, 9 };

        TFileEquipDataC[] aData = new TFileEquipDataC[10];

        for (int i = 0; i < 10; i++)
        {
            aData[i] = TEquip.Self.mData.FindData(iGetWID[i]);
        }

        TweenPosition aBadoPos = mBado.GetComponent<TweenPosition>();

        TweenPosition[] aIconPos = new TweenPosition[10];

        for (int i = 0; i < 10; i++)
        {
            aIconPos[i] = mIconArray[i].GetComponent<TweenPosition>();
        }

        // StarLv is clamped to 0–10 and then goes through the same texture rule as the unit draws,
        // with Status in place of EME.
        for (int i = 0; i < 10; i++)
        {
            if (aData[i].StarLv < 0)
                aData[i].StarLv = 0;

            if (aData[i].StarLv > 10)
                aData[i].StarLv = 10;

            if (aData[i].StarLv <= 3)
            {
                switch (aData[i].Status)
                {
                    case 1:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[2];
                        break;
                    case 2:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[1];
                        break;
                    case 3:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                    case 4:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[4];
                        break;
                    case 5:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[3];
                        break;
                    default:
                        mEggMats[aConvertArray[i]].mainTexture = mEggTextures[0];
                        break;
                }
            }
            else
            {
                if (aData[i].StarLv == 4)
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[6];
                else
                    mEggMats[aConvertArray[i]].mainTexture = mEggTextures[5];
            }
        }

        for (int i = 0; i < 11; i++)
        {
            mIconArray[i].SetActive(false);
        }

        for (int i = 0; i < 10; i++)
        {
            // Each equipment icon is filled one after another, passing that item's mark.
            yield return MGameSys.DoStartCoroutine(TSoldierPicManager.Self.SetEquipPic(mIconArray[i], iGetWID[i], true, true, 0, iMark[i]));
        }

        mSkipped = false;

        mCapsuleContent.LocalPostion(Vector3.zero);
        mCapsuleContent.LocalScale(new Vector3(0.0001f, 0.0001f, 0.0001f));
        mCapsuleContent.SetActive(false);
        mEffectObj.SetActive(false);
        mAvatar.Clear();
        mAvatar.mShadow.SetActive(false);

        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.gameObject.SetActive(true);

        switch (aData[0].Status)
        {
            case 1:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(59)); 
                break;
            case 2:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(51));
                break;
            case 3:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
            case 4:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(67));
                break;
            case 5:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(63));
                break;
            default:
                yield return MGameSys.DoStartCoroutine(mBado.SetNPCID(55));
                break;
        }
        mBado.oRole.LocalScale(mBado.mAvatar.mOrigScale);
        mBado.mShadow.SetActive(false);
        mBado.LocalPostion(new Vector3(0.2286675f, 0, 0));
        mBado.transform.localRotation = Quaternion.Euler(new Vector3(47, 270, 270));

        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_3);

        MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.056653f, -97.34373f, 42.43713f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 180.0f, 0);

        // The intro cutscene, run, turn and return stages follow the ten unit draw, including
        // CY_Kacha_10 and CAPSULE TOY 10.
        yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime()));

        aBadoPos.from = new Vector3(0.2286675f, 0, 0);
        aBadoPos.to = new Vector3(-0.03630665f, -0.260291f, 0);
        aBadoPos.duration = 1.3f;

        aBadoPos.Reset();
        aBadoPos.enabled = true;

        if (!mSkipped)
        {
            mBado.gameObject.SetActive(true);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Run));
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.3f));
        }

        if (!mSkipped)
        {
            TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_10);
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Turn));
            mTurnEggMachine.animation.Play("CAPSULE TOY 10");
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(2.5f));
        }

        if (!mSkipped)
        {
            mBado.mAvatar.StopAnim();
            MGameSys.DoStartCoroutine(mBado.PlayAnim(eSangoAnim.Idle));

            aBadoPos.from = new Vector3(-0.03630665f, -0.260291f, 0);
            aBadoPos.to = new Vector3(0.2286675f, 0, 0);
            aBadoPos.duration = 1.5f;

            aBadoPos.Reset();
            aBadoPos.enabled = true;
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));


            mBado.gameObject.SetActive(false);
        }

        if (!mSkipped)
        {
            yield return MGameSys.DoStartCoroutine(WaitForTouchOrTime(1.5f));
        }

        if (mSkipped)
        {
            mBado.gameObject.LocalPostion(new Vector3(3.5f, -98.8f, 32.0f));
            mBado.gameObject.SetActive(false);

            MGameSys.Self.mCamera3D.transform.position = new Vector3(-2.447815f, -98.50779f, 38.13783f);
            MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(337.7472f, 190.8534f, 0);

            TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        }

        yield return new WaitForSeconds(1f);

        // The icons jump into the same grid as the ten unit draw. Icon 9 lands last, at 2.25 s.
        for (int i = 0; i < 10; i++)
        {
            mIconArray[i].LocalPostion(new Vector3(890 + i % 5 * 110, -20 - 125 * (i / 5), 0));
            aIconPos[i].from = new Vector3(890 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].to = new Vector3(-240 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].duration = 0.00001f;
            aIconPos[i].delay = i * 0.25f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;
            mIconArray[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.75f + 1.5f);

        // The main UI's black frame collider is off only while waiting for the touch and is
        // switched back on right after it.
        TMainUIManger.Self.mUI.mBlackFrame.collider.enabled =false;

        mTouchFlag = false;
        mScreenTouch.enabled = true;

        while (!mTouchFlag)
        {
            yield return true;
        }

        mScreenTouch.enabled = false;
        TMainUIManger.Self.mUI.mBlackFrame.collider.enabled = true;

        for (int i = 0; i < 10; i++)
        {
            // Exit positions here start at x -1200. Icon 4, for example, goes to x -760 and row 0.
            aIconPos[i].from = new Vector3(-240 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].to = new Vector3(-1200 + i % 5 * 110, -20 - 125 * (i / 5), 0);
            aIconPos[i].duration = 0.00001f;
            aIconPos[i].delay = i * 0.002f;
            aIconPos[i].Reset();
            aIconPos[i].enabled = true;
        }

        yield return new WaitForSeconds(0.022f); 

        // Rewinds the ten-draw machine clip, then runs and frees the exit cutscene before the
        // camera and UI are restored.
        mTurnEggMachine.animation["CAPSULE TOY 10"].time = 0;
        mTurnEggMachine.SampleAnimation(mTurnEggMachine.animation["CAPSULE TOY 10"].clip, 0);
        mTurnEggMachine.animation.Stop();

        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();
        TCutsceneMgr.Self.StartCutscene(TCutsceneType.CY_Kacha_1_2);

        yield return new WaitForSeconds(TCutsceneMgr.Self.mCutsceneUI.GetTotalTime());
        TCutsceneMgr.Self.mCutsceneUI.FreeActiveCR();


        mCapsuleContent.SetActive(false);
        MGameSys.Self.mCamera3D.transform.position = new Vector3(-1.54f, -97.835f, 38.06f);
        MGameSys.Self.mCamera3D.transform.eulerAngles = new Vector3(0, 246.7f, 0);
        mEffectObj.SetActive(false);
        aBadoPos.enabled = false;

        mGoBtnMsg.enabled = true;
        SetUiVisible(true);
    }

}

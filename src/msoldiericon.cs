/*
 * Wraps a soldier card prefab. Initialize looks up optional children by name, caches them in
 * fields and adds a number label cloned from the USE child. The Switch methods toggle those
 * children, and each does nothing when its child was not found. The Show methods write a single
 * value into the LV label. Initialize must run first, because every other method reads the fields
 * it fills.
 */
using UnityEngine;

public class  MSoldierIcon : MonoBehaviour
{
    public UIButtonMessage mBtnMsg;
    public GameObject mBlackBg;
    public GameObject mCardBg;
    public GameObject mFrame;
    public GameObject mSoldier;
    public GameObject mUseIcon;
    public GameObject mInfoIcon;
    public GameObject mUpIcon;
    public UILabel mNumWord;

    public UILabel mLVText;
    public UILabel mStength;
    public bool mDarken;
    public bool mLocked;
    public int mIndex;
    public uint mSerial;
    public bool mUsed;
    public bool mNeedShow;
    public int mMaterialID;

    /*******************************************************************/
    public void Initialize()
    {
        // A collider is added when missing, and in either case it is then recentred and resized,
        // so the touch area is always 100 by 100 centred at (-10, 5, -55).
        if (collider == null)
        {
            this.AddComponent<BoxCollider>();
        }

        (collider as BoxCollider).center = new Vector3(-10, 5, -55);
        (collider as BoxCollider).size = new Vector3(100, 100, 0);
        
        Transform aBlackBg = gameObject.FindChild("BlackBg");
        if (aBlackBg != null) mBlackBg = aBlackBg.gameObject;

        Transform aCardBg = gameObject.FindChild("CardBg");
        if (aCardBg != null) mCardBg = aCardBg.gameObject;

        Transform aFrame = gameObject.FindChild("Frame");
        if (aFrame != null) mFrame = aFrame.gameObject;

        Transform aSoldier = gameObject.FindChild("Soldier");
        if (aSoldier != null) mSoldier = aSoldier.gameObject;

        Transform aUseIcon = gameObject.FindChild("USE");
        if (aUseIcon != null)
        {
            mUseIcon = aUseIcon.gameObject;
        }

        Transform aUpIcon = gameObject.FindChild("BonusUp");
        if (aUpIcon != null)
        {
            mUpIcon = aUpIcon.gameObject;
            // The BonusUp and Info labels, when they carry a UILabel, are registered in
            // TSoldierPicManager's mSpiritList and mExtendList each time Initialize runs.
            UILabel aLabel = aUpIcon.GetComponent<UILabel>();
            if (aLabel != null)
            {
                TSoldierPicManager.Self.mSpiritList.Add(aLabel);
            }
        }

        Transform aInfoIcon = gameObject.FindChild("Info");
        if (aInfoIcon != null)
        {
            mInfoIcon = aInfoIcon.gameObject;
            UILabel aLabel = aInfoIcon.GetComponent<UILabel>();
            if (aLabel != null)
            {
                TSoldierPicManager.Self.mExtendList.Add(aLabel);
            }
        }
       
        if (mUseIcon != null)
        {
            // mNumWord is a copy of the USE label built by GBuild. It is reparented to this icon
            // at a fixed local position, given USE's scale and named Num. Every later use of
            // mNumWord sits behind a check that USE was found here.
            mNumWord = GBuild.BuildGameObject(mUseIcon).GetComponent<UILabel>();
            mNumWord.transform.parent = transform;
            mNumWord.LocalPostion(new Vector3(-8, 0, -74.30054f));
            mNumWord.LocalScale(mUseIcon.transform.localScale);
            mNumWord.name = "Num";
        }

        Transform aLVTransform = gameObject.FindChild("LV");
        if (aLVTransform != null)
        {
            mLVText = aLVTransform.gameObject.GetComponent<UILabel>();
            // Strenth is looked up only when LV exists, so mStength stays unset on icons without
            // an LV child.
            mStength = this.GetComponent<UILabel>("Strenth");
        }

        if (gameObject.GetComponent<UIPanel>() != null)
        {
            Destroy(gameObject.GetComponent<UIPanel>());
        }

        // The flags are reset here, so initializing a reused icon clears its darken, lock and used
        // state. mBtnMsg is whatever UIButtonMessage the prefab already carries.
        mBtnMsg = gameObject.GetComponent<UIButtonMessage>();
        mDarken = false;
        mLocked = false;
        mUsed = false;
    }

    /*****************************************************/
    public void SetParent(GameObject iParent)
    {
        // Setting the parent keeps the world position by default, so local position and scale are
        // reset to place the icon exactly on its parent.
        transform.parent = iParent.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void SwitchBlackBg(bool iSwitch)
    {
        if(mBlackBg != null)
        {
            mBlackBg.SetActive(iSwitch);
        }
    }

    public void SwitchCardBg(bool iSwitch)
    {
        if (mCardBg != null)
        {
            mCardBg.SetActive(iSwitch);
        }
    }

    public void SwitchFrame(bool iSwitch)
    {
        if (mFrame != null)
        {
            mFrame.SetActive(iSwitch);
        }
    }

    public void SwitchSoldier(bool iSwitch)
    {
        if (mSoldier != null)
        {
            mSoldier.SetActive(iSwitch);
        }
    }

    public void SwitchUseIcon(bool iSwitch)
    {
        if (mUseIcon != null)
        {
            // When switched on, the USE label gets UI text 100003 in yellow. When switched off,
            // its text and color stay as last set. The number label is hidden in both cases.
            if (iSwitch)
            {
                mNumWord.gameObject.SetActive(false);
                mUseIcon.GetComponent<UILabel>().text = TUITextManager.Self.GetUIText(100003);
                mUseIcon.GetComponent<UILabel>().color = Color.yellow;
            }
            mNumWord.gameObject.SetActive(false);
            mUseIcon.SetActive(iSwitch);
        }
    }

    public void SwitchUseIcon(bool iSwitch, string iText, bool iTween)
    {
        if (mUseIcon != null)
        {

            // iTween chooses which label shows iText in red: true writes it into USE, false into
            // the Num copy, and only the chosen label is shown. mUsed is cleared whichever branch
            // runs.
            if (iSwitch)
            {
                if (iTween)
                {
                    mUseIcon.GetComponent<UILabel>().text = iText;
                    mUseIcon.GetComponent<UILabel>().color = Color.red;
                    mUseIcon.GetComponent<UILabel>().alpha = 1;
                    mNumWord.gameObject.SetActive(false);
                    mUseIcon.SetActive(true);
                }
                else
                {
                    mNumWord.text = iText;
                    mNumWord.color = Color.red;
                    mNumWord.alpha = 1;
                    mNumWord.gameObject.SetActive(true);
                    mUseIcon.SetActive(false);
                }
            }
            else
            {
                mUseIcon.SetActive(false);
                mNumWord.gameObject.SetActive(false);
            }

            mUsed = false;
        }
    }

    public void SwitchInfoIcon(bool iSwitch, string iText, bool iTween)
    {
        if (mInfoIcon != null)
        {

            if (iSwitch)
            {
                // The text goes in red with alpha 0, so once activated the label is present but
                // fully transparent.
                mInfoIcon.GetComponent<UILabel>().text = iText;
                mInfoIcon.GetComponent<UILabel>().color = Color.red;
                mInfoIcon.GetComponent<UILabel>().alpha = 0;
            }

            mInfoIcon.SetActive(iSwitch);
           
        }
    }

    public void SwitchUpIcon(bool iSwitch, string iText, bool iTween)
    {
        if (mUpIcon != null)
        {

            if (iSwitch)
            {
                // Works like the info label but in cyan, again with alpha 0.
                mUpIcon.GetComponent<UILabel>().text = iText;
                mUpIcon.GetComponent<UILabel>().color = Color.cyan;
                mUpIcon.GetComponent<UILabel>().alpha = 0;
            }

            mUpIcon.SetActive(iSwitch);

        }
    }

    /*当前显示变灰 */
    public void SwitchDarken(bool iSwitch)
    {
        if (mSoldier != null)
        {
            // Only the Soldier sprite's alpha changes, to 0.4 when darkened and 1 otherwise.
            // mDarken changes only when that sprite exists.
            UISprite sprite = mSoldier.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.alpha = iSwitch ? 0.4f : 1;
                mDarken = iSwitch;
            }
        }
    }
    public void SwitchUsed(bool iSwitch)
    {
        SwitchUseIcon(iSwitch);
        mUsed = iSwitch;
    }

    public void SwitchLock(bool iSwitch)
    {
        // This requires a child named Lock. The visible lock and mLocked are set together here,
        // while Lock and UnLock alone change only the flag.
        this.FindChild("Lock").gameObject.SetActive(iSwitch);
        if (iSwitch)
        {
            Lock();
        }
        else
        {
            UnLock();
        }
    }
    public void Lock()
    {
        mLocked = true;
    }
    public void UnLock()
    {
        mLocked = false;
    }
    public void ShowLV(int iLV,byte iBonus)
    {
        int aCount = 0;
        // The count is the number of i from 0 to 7 for which GMark.Is(iBonus, i) holds. Both
        // branches write the same LV text. Only a nonzero count also writes "+count" into the
        // strength label, and a zero count leaves that label as it was.
        for(int i=0;i<8;i++)
        {
            if(GMark.Is(iBonus,i)) aCount++;
        }

        if (aCount == 0)
        {
            mLVText.color = new Color(255, 255, 0);
            mLVText.text = "LV:" + iLV;
        }
        else
        {
            mLVText.color = new Color(255, 255, 0);
            mLVText.text = "LV:" + iLV;
            mStength.color = Color.green;
            mStength.text =  "+" + aCount.ToString();

        }
    }
    public void ShowATK(int iATK)
    {
        // ShowATK and the four Show methods after it each write their number into the LV label in
        // green, replacing the level text.
        mLVText.color = Color.green;
        mLVText.text = iATK.ToString();
    }
    public void ShowHP(int iHP)
    {
        mLVText.color = Color.green;
        mLVText.text = iHP.ToString();
    }
     public void ShowRHP(int iRHP)
     {
         mLVText.color = Color.green;
         mLVText.text = iRHP.ToString();
    }
    public void ShowSenTouRyoku(int iSen)
    {
        mLVText.color = Color.green;
        mLVText.text = iSen.ToString();
    }
    public void ShowDominance(int iGVR)
    {
        mLVText.color = Color.green;
        mLVText.text = iGVR.ToString();
    }
    public void ShowGroup(int iGroup)
    {
        string aText;
        // Groups 1 to 4 map to UI texts 10082 to 10085; any other value clears the label.
        switch (iGroup)
        {
            case 1: aText = TUITextManager.Self.GetUIText(10082); break;
            case 2: aText = TUITextManager.Self.GetUIText(10083); break;
            case 3: aText = TUITextManager.Self.GetUIText(10084); break;
            case 4: aText = TUITextManager.Self.GetUIText(10085); break;
            default:  aText = string.Empty; break;
        }
        mLVText.color = Color.green;
        mLVText.text = aText;
    }
}

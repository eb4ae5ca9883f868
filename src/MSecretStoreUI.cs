/*
 * Builds the secret store list: four purchase rows cloned from a template row, each tied by index
 * to an entry of mSecretStoreDataAy. Init prepares the template and BuildContent clones and labels
 * the rows. StoreToSecretStore fills the price and limit texts, then shows the panel with a back
 * button to the store. A click on a row reaches BuyGoodsEvent, which sends a buy request with the
 * entry's Kind or, for the fourth row, switches to the Kacha map.
 */
using UnityEngine;

/// <summary>
/// One store entry: the text shown after the name, the display name, and the Kind that is sent in
/// the buy request or handed to Kacha.
/// </summary>
public struct TSecretStoreData
{
    public string GoodsCount;
    public string Name;
    public byte Kind ;

    public TSecretStoreData( string iGoodsCount , string iName,byte iKind )
    {
        GoodsCount = iGoodsCount;
        Name = iName;
        Kind = iKind;
    }
}


public class MSecretStoreUI : MBaseUI
{
    private UIButtonMessage[] mBuyGoodsEventAy;
    private TextMesh[] mGoodsCountAy;
    public TextMesh[] mPriceAy;
    private MItem[] mMItemAy;
    private TextMesh[] mGoodsWordAy;
    private TextMesh[] mPriceWordAy;
    private TextMesh[] mBuyWord;

    /// <summary>
    /// Row count. It matches the four entries of mSecretStoreDataAy and the four icon assignments
    /// in BuildContent, so changing it means changing both.
    /// </summary>
    private int mMaxCount = 4;

    /// <summary>
    /// This is set up when AddComponent creates the component, so TUITextManager.Self must exist by
    /// then. The last entry has an empty count, so its row shows only the name, and its Kind 25
    /// goes to Kacha instead of into a buy message.
    /// </summary>
    private TSecretStoreData[] mSecretStoreDataAy = new TSecretStoreData[] 
    {
        new TSecretStoreData("+"+TUITextManager.Self.GetUIText(200640),TUITextManager.Self.GetUIText(200142) ,1),
        new TSecretStoreData("+"+TUITextManager.Self.GetUIText(200641),TUITextManager.Self.GetUIText(200143) ,3),
        new TSecretStoreData("+"+TUITextManager.Self.GetUIText(200642),TUITextManager.Self.GetUIText(200144) ,4),
        new TSecretStoreData(string.Empty,TUITextManager.Self.GetUIText(200643),25)
    };


    public void Init()
    {

        // The template's own buy button collider and the draggable panel are turned off, and the
        // whole row, with a 620x130 collider, takes the clicks. Because this happens before
        // BuildContent, the cloned rows inherit it.
        GetComponent<BoxCollider>(this, "Frame/Frame/BuyBtn").enabled = false;
        GetComponent<UIDraggablePanel>(this, "Frame").enabled = false;
        this.FindChild("Frame/Frame_Banner").gameObject.SetActive(false);

        mBuyGoodsEventAy = new UIButtonMessage[mMaxCount];
        mGoodsCountAy = new TextMesh[mMaxCount];
        mPriceAy = new TextMesh[mMaxCount];
        mMItemAy = new MItem[mMaxCount];
        mGoodsWordAy = new TextMesh[mMaxCount];
        mPriceWordAy = new TextMesh[mMaxCount];
        mBuyWord = new TextMesh[mMaxCount];

        // Row 0 is the existing template. Its message, MItem and hidden labels are set up here
        // first, so the GBuild copies carry them into rows 1 to 3.
        mBuyGoodsEventAy[0] = this.AddComponent<UIButtonMessage>("Frame/Frame");
        mBuyGoodsEventAy[0].trigger = UIButtonMessage.Trigger.OnClick;
        mBuyGoodsEventAy[0].target = this.gameObject;
        mBuyGoodsEventAy[0].functionName = "BuyGoodsEvent";
        mMItemAy[0] = mBuyGoodsEventAy[0].AddComponent<MItem>();
        mBuyGoodsEventAy[0].GetComponent<BoxCollider>().size = new Vector3(620, 130, 1);
        mBuyGoodsEventAy[0].FindChild("Word_Label_1").gameObject.SetActive(false);
        mBuyGoodsEventAy[0].FindChild("Label_1").gameObject.SetActive(false);
        mBuyGoodsEventAy[0].FindChild("Word_Label_2").gameObject.SetActive(false);
        mBuyGoodsEventAy[0].FindChild("Label_2").gameObject.SetActive(false);

        BuildContent();

    }

    public void Free()
    {
        GameObject.Destroy(this.gameObject);
    }

    void BuildContent()
    {


        // Starts at 1 because row 0 is the template. Rows are stacked 130 apart, the same as the
        // collider height: i=1 sits at y -449.7029, i=2 at -579.7029 and i=3 at -709.7029.
        for (int i = 1; i < mMaxCount; i++)
        {
            mBuyGoodsEventAy[i] = GBuild.BuildGameObject(mBuyGoodsEventAy[0].gameObject).GetComponent<UIButtonMessage>();
            mBuyGoodsEventAy[i].gameObject.transform.parent = this.FindChild("Frame");
            mBuyGoodsEventAy[i].LocalScale(Vector3.one);
            mBuyGoodsEventAy[i].LocalPostion(new Vector3(0, -319.7029f - 130 * i, 0));
            // The MItem copied with the clone is fetched, not added again.
            mMItemAy[i] = mBuyGoodsEventAy[i].GetComponent<MItem>();
        }

        for (int i = 0; i < mMaxCount; i++)
        {
            // mID is the row index that BuyGoodsEvent reads back to choose the data entry.
            mMItemAy[i].mID = i;

            mGoodsCountAy[i] = GetComponent<TextMesh>(mBuyGoodsEventAy[i], "Word_JewelNum");
            // The count text is hidden because the count is appended to the name further down.
            mGoodsCountAy[i].gameObject.SetActive(false);





            mPriceAy[i] = GetComponent<TextMesh>(mBuyGoodsEventAy[i], "Word_CoinsNum");
            TDynamicTextManager.Self.AddFont(mPriceAy[i]);
            // The price text is moved to a fixed spot and centred; it shows the "bought/limit"
            // value written by the Set*Price methods.
            mPriceAy[i].gameObject.LocalPostion(new Vector3(100.9672f, -37.63998f, 4.35147f));
            mPriceAy[i].anchor = TextAnchor.MiddleCenter;

            mPriceWordAy[i] = GetComponent<TextMesh>(mBuyGoodsEventAy[i], "Word_Prize");
            TDynamicTextManager.Self.AddFont(mPriceWordAy[i]);

            mBuyWord[i] = GetComponent<TextMesh>(mBuyGoodsEventAy[i], "BuyBtn/Word");
            TDynamicTextManager.Self.AddFont(mBuyWord[i]);
            mBuyWord[i].text = TUITextManager.Self.GetUIText(200147);


            mGoodsWordAy[i] = GetComponent<TextMesh>(mBuyGoodsEventAy[i], "Word_Jewel");
            TDynamicTextManager.Self.AddFont(mGoodsWordAy[i]);
            GetComponent<UISlicedSprite>(mBuyGoodsEventAy[i], "WoodFrame").spriteName = "BigBtn";

            mGoodsWordAy[i].text = mSecretStoreDataAy[i].Name.ToHtmlColor("#FFFF99") + mSecretStoreDataAy[i].GoodsCount.ToHtmlColor("#FFFF99");
        }

        // Each row's icon is reached through the parent of its hidden count text, so the order
        // here has to match the data order.
        UISprite energy = GetComponent<UISprite>(mGoodsCountAy[0].transform.parent, "Pic");
        energy.spriteName = "ThingPic_0007";

        UISprite superLattice = GetComponent<UISprite>(mGoodsCountAy[1].transform.parent, "Pic");
        superLattice.spriteName = "ThingPic_0009";

        UISprite examine = GetComponent<UISprite>(mGoodsCountAy[2].transform.parent, "Pic");
        examine.spriteName = "ThingPic_0010";

        UISprite moneyGod = GetComponent<UISprite>(mGoodsCountAy[3].transform.parent, "Pic");
        moneyGod.spriteName = "ThingPic_0002";



    }

    /// <summary>
    /// Each Set*Price method writes one row: a price line into mPriceWordAy and a count over limit
    /// into mPriceAy. For energy the price line is text 200146, the diamond cost, then text 200208.
    /// </summary>
    public void SetEnergyPrice()
    {
        mPriceWordAy[0].text = TUITextManager.Self.GetUIText(200146) + GManData.BuyEnergyNeedDiamond() + TUITextManager.Self.GetUIText(200208);
        mPriceAy[0].text =GManData.mPlayer.BEC+"/"+GManData.BuyEnergeLimitCount();
    }


    public void SetSLatticePrice()
    {
        // Once the bought count reaches CSystem.sItemBuyLimit, the price line is replaced with
        // text 200046. The count line is still written, so 5 bought with a limit of 5 shows "5/5".
        if (GManData.mPlayer.KeepData.BuyBoxNum >= CSystem.sItemBuyLimit)
        {
            mPriceWordAy[1].text = TUITextManager.Self.GetUIText(200046);
        }
        else
        {
            mPriceWordAy[1].text = TUITextManager.Self.GetUIText(200146) + GManData.SLatticeNeedDimand() + TUITextManager.Self.GetUIText(200208);
        }
        mPriceAy[1].text = GManData.mPlayer.KeepData.BuyBoxNum + "/" + CSystem.sItemBuyLimit;
    }

    public void SetELatticePrice()
    {
        // Same rule for row 2, using BuyEBoxNum, CSystem.sEItemBuyLimit and text 200047.
        if (GManData.mPlayer.KeepData.BuyEBoxNum >= CSystem.sEItemBuyLimit)
        {
            mPriceWordAy[2].text = TUITextManager.Self.GetUIText(200047);
        }
        else
        {
            mPriceWordAy[2].text = TUITextManager.Self.GetUIText(200146) + GManData.ELatticeNeedDimand() + TUITextManager.Self.GetUIText(200208);

        }

        mPriceAy[2].text = GManData.mPlayer.KeepData.BuyEBoxNum + "/" + CSystem.sEItemBuyLimit;
    }

    public void SetMoneyGodPrice()
    {
        // The fourth row's price line uses the fixed text 200649 instead of a computed cost.
        mPriceWordAy[3].text = TUITextManager.Self.GetUIText(200146) + TUITextManager.Self.GetUIText(200649);
        mPriceAy[3].text = GManData.mPlayer.GDNum2 + "/" + GManData.GetMoneyGodCount();
    }

    /// <summary>
    /// Prices are refreshed every time the panel opens. The panel then becomes the current UI, and
    /// the back button calls SecretStoreToStore by name on this object.
    /// </summary>
    public void StoreToSecretStore()
    {
        SetEnergyPrice();
        SetSLatticePrice();
        SetELatticePrice();
        SetMoneyGodPrice();
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();

        string aBackText = TUITextManager.Self.GetUIText(10181);
        TMainUIManger.Self.BackBtn("SecretStoreToStore", this.gameObject, aBackText);
    }

    /// <summary>
    /// Reverses StoreToSecretStore: it reactivates the store UI, hides this panel and passes the
    /// return path to the main UI with "ToStore".
    /// </summary>
    public void SecretStoreToStore()
    {
        TStoreManager.Self.mUI.gameObject.SetActive(true);
        UnShow();

        TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");
    }



    public void BuyGoodsEvent(GameObject iObj)
    {
        MItem aMItem = iObj.GetComponent<MItem>();
        // Row 3 sends no buy request. It stores the Kacha mode and Kind 25 in static fields before
        // starting the map change, then hides the green bar, clears the lobby state, hides the
        // panel and reports the Kacha action.
        if (aMItem.mID == 3)
        {
            MKachaUI.mKachaMode = eKachaMode.SecretStore;
            MKachaUI.mKind = mSecretStoreDataAy[aMItem.mID].Kind;
            MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Kacha));

            TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(false);
            TMainUIManger.sLobbyState = eLobby.None;
            UnShow();

            GMsgCommon.Send_PlayerAction_Msg(StatusIcon.Kacha);

        }
        else
        {
            // The other rows send their Kind: 1, 3 or 4 for rows 0, 1 and 2.
            GMsgStore.Send_StoreBuy_Msg(mSecretStoreDataAy[aMItem.mID].Kind);
        }
    }



}

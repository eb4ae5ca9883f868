/*
 * Builds and drives a pop-up of sort-filter buttons shared by the soldier list and the equipment
 * list. Init must run first: it wires Btn_1 to Btn_9 to send clicks to FilterEvent with indices 0
 * to 8. It also clones Btn_1 into Btn_10 to Btn_14 with indices 10 to 14 and adds a large collider
 * behind the panel. Each public entry point records a mode and calls Show, which sets the title
 * and labels, resizes the frames and shows or hides Btn_7 to Btn_14. A click hides the panel and
 * passes the button's index to the matching list manager's ChangeSortMode.
 */
using UnityEngine;

/// <summary>
/// Picks which list gets the chosen index, plus the labels and layout used.
/// </summary>
enum eFilterUIMode { 
    Soldier = 0,
    Equip ,
};

public class MSoldierFilterUI : MBaseUI
{
    //標題文字
    private TextMesh mTitleText;
    /// <summary>
    /// Collider added in Init that spans an area far larger than the panel.
    /// </summary>
    private BoxCollider mMaskBox;

    /// <summary>
    /// Set by SoldierListToSortFilter or ToolListToSortFilter before Show. It defaults to Soldier,
    /// the enum's zero value.
    /// </summary>
    private eFilterUIMode mFilterUIMode;

    /// <summary>
    /// Clones made in Init. The first nine buttons are reached only by name.
    /// </summary>
    private UIButtonMessage mBtn_10;
    private UIButtonMessage mBtn_11;
    private UIButtonMessage mBtn_12;
    private UIButtonMessage mBtn_13;
    private UIButtonMessage mBtn_14;

    //初始化
    public void Init()
    {
        //設定按鈕數量
        UIButtonMessage aBase = null;
        // Btn_1 to Btn_9 are looked up by name. i runs 0 to 8, so each MItem index is one less
        // than the number in the button's name.
        for (int i = 0; i < 9; ++i)
        {
            UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>("Btn_" + (i + 1));
            aBtn.trigger = UIButtonMessage.Trigger.OnClick;
            aBtn.target = this.gameObject;
            aBtn.functionName = "FilterEvent";
            MItem aItem = this.AddComponent<MItem>("Btn_" + (i + 1));
            aItem.mIdx = i;
            // Keeps Btn_1 as the template for the clones below.
            if (aBase == null)
            {
                aBase = aBtn;
            }
        }

        //直接複製來設定button
        mBtn_10 = GBuild.BuildGameObject(aBase.gameObject).GetComponent<UIButtonMessage>();
        mBtn_10.gameObject.name = "Btn_10";
        mBtn_10.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_10.target = this.gameObject;
        mBtn_10.functionName = "FilterEvent";
        this.AddChild(mBtn_10.gameObject);
        // Clones sit in a grid: 10, 11 and 12 in one row at x about -172, 1.5 and 172.5, then 13
        // and 14 in a row 101 units lower.
        mBtn_10.LocalPostion(new Vector3(-172.359f, -175.18887f, 8.583068f));
        mBtn_10.LocalScale(Vector3.one);
        MItem aItem_10 = mBtn_10.GetComponent<MItem>();
        aItem_10.mIdx = 10;


        mBtn_11 = GBuild.BuildGameObject(aBase.gameObject).GetComponent<UIButtonMessage>();
        mBtn_11.gameObject.name = "Btn_11";
        mBtn_11.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_11.target = this.gameObject;
        mBtn_11.functionName = "FilterEvent";
        this.AddChild(mBtn_11.gameObject);
        mBtn_11.LocalPostion(new Vector3(1.471409f, -175.18887f, 8.583068f));
        mBtn_11.LocalScale(Vector3.one);
        MItem aItem_11 = mBtn_11.GetComponent<MItem>();
        aItem_11.mIdx = 11;


        mBtn_12 = GBuild.BuildGameObject(aBase.gameObject).GetComponent<UIButtonMessage>();
        mBtn_12.gameObject.name = "Btn_12";
        mBtn_12.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_12.target = this.gameObject;
        mBtn_12.functionName = "FilterEvent";
        this.AddChild(mBtn_12.gameObject);
        mBtn_12.LocalPostion(new Vector3(172.5166f, -175.18887f, 8.583068f));
        mBtn_12.LocalScale(Vector3.one);
        MItem aItem_12 = mBtn_12.GetComponent<MItem>();
        aItem_12.mIdx = 12;


        mBtn_13 = GBuild.BuildGameObject(aBase.gameObject).GetComponent<UIButtonMessage>();
        mBtn_13.gameObject.name = "Btn_13";
        mBtn_13.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_13.target = this.gameObject;
        mBtn_13.functionName = "FilterEvent";
        this.AddChild(mBtn_13.gameObject);
        mBtn_13.LocalPostion(new Vector3(-172.359f, -276.18887f, 8.583068f));
        mBtn_13.LocalScale(Vector3.one);
        MItem aItem_13 = mBtn_13.GetComponent<MItem>();
        aItem_13.mIdx = 13;

        mBtn_14 = GBuild.BuildGameObject(aBase.gameObject).GetComponent<UIButtonMessage>();
        mBtn_14.gameObject.name = "Btn_14";
        mBtn_14.trigger = UIButtonMessage.Trigger.OnClick;
        mBtn_14.target = this.gameObject;
        mBtn_14.functionName = "FilterEvent";
        this.AddChild(mBtn_14.gameObject);
        mBtn_14.LocalPostion(new Vector3(1.471409f, -276.18887f, 8.583068f));
        mBtn_14.LocalScale(Vector3.one);
        MItem aItem_14 = mBtn_14.GetComponent<MItem>();
        aItem_14.mIdx = 14;

        //標題文字
        mTitleText = this.GetComponent<TextMesh>("Word_Title");
        // The title is registered with the dynamic text manager before any text is set, as
        // SetContent does for each label.
        TDynamicTextManager.Self.AddFont(mTitleText);
        mTitleText.text = string.Empty;

        //背景阻擋
        mMaskBox = this.AddComponent<BoxCollider>();
        // 2000 by 5000 and pushed 20 units along z, so it sits behind the buttons while reaching
        // far past the panel's edges.
        mMaskBox.size = new Vector3(2000f, 5000f, 1f);
        mMaskBox.center = new Vector3(0f,0f,20f);

        //底版（外框）
        GameObject aInfoFrame = this.FindChild("InfoFrame").gameObject;
        // These are the soldier-mode frame sizes, and ChangeUIMode sets the frame sizes again on
        // every Show.
        aInfoFrame.gameObject.LocalScale(new Vector3(534.1687f, 526.2467f, 1f));

        //木頭盤
        GameObject aWoodFrame = this.FindChild("WoodFrame").gameObject;
        aWoodFrame.gameObject.LocalScale(new Vector3(589.3f, 620.4203f, 1f));
    }

    public void Free()
    {
        // Destroying the panel object also removes its children, clones included.
        GameObject.Destroy(this.gameObject);
    }

    //共用顯示
    private void Show()
    {
        // Labels are written before the mode switch hides buttons, so hidden buttons are
        // relabelled too. The panel is activated last.
        SetTitleText();
        SetContent();
        ChangeUIMode();
        this.gameObject.SetActive(true);
    }

    //傭兵介面
    public void SoldierListToSortFilter()
    {
        mFilterUIMode = eFilterUIMode.Soldier;
        Show();
    }

    //裝備介面
    public void ToolListToSortFilter()
    {
        mFilterUIMode = eFilterUIMode.Equip;
        Show();
    }

    private void FilterEvent(GameObject iObj)
    {
        // The panel hides first, and the list manager receives only the index, not the label.
        this.gameObject.SetActive(false);
        if (mFilterUIMode == eFilterUIMode.Soldier)
        {
            TSoldierListManager.Self.mUI.ChangeSortMode(iObj.GetComponent<MItem>().mIdx);
        }
        else
        {
            TToolListManager.Self.mUI.ChangeSortMode(iObj.GetComponent<MItem>().mIdx);
        }
    }

    //設定標題
    private void SetTitleText()
    {
        //補傭兵
        if (mFilterUIMode == eFilterUIMode.Soldier)
        {
            // Soldier mode puts the main UI's right title text in front of the shared caption.
            // Both modes colour the result black via ToHtmlColor.
            mTitleText.text = (TMainUIManger.Self.mUI.mRight2Title.text + TUITextManager.Self.GetUIText(200689)).ToHtmlColor("#000000");
        }
        else
        {
            mTitleText.text = TUITextManager.Self.GetUIText(200689).ToHtmlColor("#000000");
        }
    }

    private void SetContent()
    {
        // For i from 0 to 13 this labels Btn_(i+1), so Btn_10 to Btn_14 must already exist from
        // Init. Soldier mode fills all 14 labels, but equipment mode sets only the first six,
        // which are the only ones left visible. Some caption ids sit in different slots per mode:
        // 10034 is on Btn_6 for soldiers but Btn_2 for equipment.
        TextMesh aText;
        //設定button
        for (int i = 0; i < 14; ++i)
        {
            //抓取button的文字
            aText = this.GetComponent<TextMesh>("Btn_" + (i + 1) + "/Word");
            TDynamicTextManager.Self.AddFont(aText);
            if (mFilterUIMode == eFilterUIMode.Soldier)
            {
                //補傭兵
                if (i == 0)
                {
                    // The first soldier button gets a different caption while the soldier list is
                    // in PowerMixToSoldierList_ChooseSub mode.
                    if (TSoldierListManager.Self.mUI.mListMode == MSoldierListUI.eListMode.PowerMixToSoldierList_ChooseSub)
                    {
                        //合體
                        aText.text = TUITextManager.Self.GetUIText(200482);
                    }
                    else
                    {
                        aText.text = TUITextManager.Self.GetUIText(10173);
                    }
                }
                else if (i == 1)
                {
                    aText.text = TUITextManager.Self.GetUIText(10174);
                }
                else if (i == 2)
                {
                    aText.text = TUITextManager.Self.GetUIText(10175);
                }
                else if (i == 3)
                {
                    aText.text = TUITextManager.Self.GetUIText(10176);
                }
                else if (i == 4)
                {
                    aText.text = TUITextManager.Self.GetUIText(10033);
                }
                else if (i == 5)
                {
                    aText.text = TUITextManager.Self.GetUIText(10034);
                }
                else if (i == 6)
                {
                    aText.text = TUITextManager.Self.GetUIText(10035);
                }
                else if (i == 7)
                {
                    aText.text = TUITextManager.Self.GetUIText(10224);
                }
                else if (i == 8)
                {
                    aText.text = TUITextManager.Self.GetUIText(200690);
                }
                else if (i == 9)
                {
                    //dps
                    aText.text = TUITextManager.Self.GetUIText(36);
                }
                else if (i == 10)
                {
                    //tank
                    aText.text = TUITextManager.Self.GetUIText(37);
                }
                else if (i == 11)
                {
                    //devote
                    aText.text = TUITextManager.Self.GetUIText(38);
                }
                else if (i == 12)
                {
                    //magic
                    aText.text = TUITextManager.Self.GetUIText(40);
                }
                else if (i == 13)
                {
                    //support
                    aText.text = TUITextManager.Self.GetUIText(41);
                }
            }
            else
            {
                //武器庫
                if (i == 0)
                {
                    //全部
                    aText.text = TUITextManager.Self.GetUIText(200466);
                }
                else if (i == 1)
                {
                    //星級
                    aText.text = TUITextManager.Self.GetUIText(10034);
                }
                else if (i == 2)
                {
                    //專屬
                    aText.text = TUITextManager.Self.GetUIText(10033);
                }
                else if (i == 3)
                {
                    //品質
                    aText.text = TUITextManager.Self.GetUIText(10035);
                }
                else if (i == 4)
                {
                    aText.text = TUITextManager.Self.GetUIText(200467);
                }
                else if (i == 5)
                {
                    //等級
                    aText.text = TUITextManager.Self.GetUIText(10175);
                }
            }
        }
    }

    //切換UI模式
    private void ChangeUIMode()
    {
        // Soldier mode uses the taller frames and shows Btn_7 to Btn_14. Equipment mode shrinks
        // the frame heights to 230 and 340 and hides those buttons, leaving Btn_1 to Btn_6.
        if (mFilterUIMode == eFilterUIMode.Soldier)
        {
            //底版（外框）
            GameObject aInfoFrame = this.FindChild("InfoFrame").gameObject;
            aInfoFrame.gameObject.LocalScale(new Vector3(534.1687f, 526.2467f, 1f));

            //木頭盤
            GameObject aWoodFrame = this.FindChild("WoodFrame").gameObject;
            aWoodFrame.gameObject.LocalScale(new Vector3(589.3f, 620.4203f, 1f));

            //底版（外框）
            this.FindChild("InfoFrame").gameObject.LocalScale(new Vector3(534.1687f, 526.2467f, 1f));

            //木頭盤
            this.FindChild("WoodFrame").gameObject.LocalScale(new Vector3(589.3f, 620.4203f, 1f));

            //顯示
            for (int i = 0; i < 8; ++i)
            {
                // i+7 for i from 0 to 7 covers Btn_7 through Btn_14.
                this.GetComponent<UIButtonMessage>("Btn_" + (i + 7)).gameObject.SetActive(true);
            }
        }
        else
        {
            this.FindChild("InfoFrame").gameObject.LocalScale(new Vector3(534.1687f, 230f, 1f));
            this.FindChild("WoodFrame").gameObject.LocalScale(new Vector3(589.3f, 340f, 1f));

            //隱藏
            for (int i = 0; i < 8; ++i)
            {
                this.GetComponent<UIButtonMessage>("Btn_" + (i + 7)).gameObject.SetActive(false);
            }
        }
    }
}

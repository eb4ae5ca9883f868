/*
 * Shows where a material can be obtained, lists up to two sources, and offers a Go button that
 * jumps to a war source. ShowUI reads the material ID from the mix UI, stores its source record in
 * mMaterialData and builds the text. GoEvent and GetWarSourceIdx read that same record, so Init
 * must run once and ShowUI must run before any Go click. A click on the root object hides the
 * panel, while a click on Btn runs GoEvent.
 */
using UnityEngine;

public class MFindSourceUI : MBaseUI
{
    private TextMesh     mContentText;
    private TMaterialSource mMaterialData;
    private BoxCollider mMaskBox;
    private UIButtonMessage mGoBtn;

    public void Init()
    {
        // The trigger and functionName pair makes the button call a method by its name, so
        // HideUIEvent and GoEvent must keep these exact names even though they are private.
        UIButtonMessage aBtn = this.AddComponent<UIButtonMessage>();
        aBtn.trigger = UIButtonMessage.Trigger.OnClick;
        aBtn.target = gameObject;
        aBtn.functionName = "HideUIEvent";

        mGoBtn = this.AddComponent<UIButtonMessage>("Btn");
        mGoBtn.trigger = UIButtonMessage.Trigger.OnClick;
        mGoBtn.target = gameObject;
        mGoBtn.functionName = "GoEvent";

        TextMesh aWord = this.GetComponent<TextMesh>("Btn/Word");
        TDynamicTextManager.Self.AddFont(aWord);
        aWord.text = TUITextManager.Self.GetUIText(200685);

        TextMesh aTitleWord = this.GetComponent<TextMesh>("Word_Title");
        TDynamicTextManager.Self.AddFont(aTitleWord);
        aTitleWord.text = TUITextManager.Self.GetUIText(200686).ToHtmlColor("#000000");
        mContentText = this.GetComponent<TextMesh>("Word");
        TDynamicTextManager.Self.AddFont(mContentText);
        mContentText.text = string.Empty;

        // This 2000 by 5000 collider is the hit area for the root button set up above, so a tap
        // anywhere in it hides the panel.
        mMaskBox = this.AddComponent<BoxCollider>();
        mMaskBox.size = new Vector3(2000, 5000, 1);
    }

    public void Free()
    {
        Destroy(gameObject);
    }

    private void HideUIEvent()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The index of the material's first source that is a war (1 or 2), the one Go jumps to.
    /// </summary>
    public int GetWarSourceIdx()
    {
        // Only slot 0 is tested. If slot 0 is not a war, slot 1 is returned even when it is not a
        // war either. For example, Source {3, 4} gives 1, and GoEvent then matches neither branch
        // and does nothing.
        return mMaterialData.Source[0] == 1 || mMaterialData.Source[0] == 2 ? 0 : 1;
    }

    /// <summary>
    /// The first source that is a war decides where Go jumps. Source 1 checks reputation against
    /// the war's RLM, and source 2 jumps with no check.
    /// </summary>
    private void GoEvent()
    {
        int aIdx = GetWarSourceIdx();
        if (mMaterialData.Source[aIdx] == 1)
        {
            // The panel is hidden before the reputation check, so when the war's RLM exceeds the
            // player's Reputation the message box appears with this panel already closed; equal
            // values pass.
            this.gameObject.SetActive(false);
            if (TFileYYWar.Self.FindWar(mMaterialData.WarID[aIdx]).RLM > GManData.mPlayer.Reputation) 
            { 
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200187), string.Empty, null); 
                return; 
            }
            TSoldierPowerMixManager.Self.mMixProUI.UnShow();

            TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "PowerMixProToYYWar");
        }
        else if (mMaterialData.Source[aIdx] == 2)
        {
            this.gameObject.SetActive(false);

            TSoldierPowerMixManager.Self.mMixProUI.UnShow();

            TMainUIManger.Self.mUI.RetrunBack(TMainUIManger.Self.mUI.gameObject, "PowerMixProToSpecilWar");
        }
    }

    public void ShowUI()
    {
        SetContent();
    }

    private void SetContent()
    {
        string aContent = string.Empty;
        int aMaterialID = TSoldierPowerMixManager.Self.mMixProUI.GetMaterialID();
        // The record is stored even when the early return below fires. A MaterialID of 0 therefore
        // leaves the text, the Go button and the visibility as they were, while a later Go click
        // reads the new record.
        mMaterialData = TMaterialSourceManager.Self.GetSourceData(aMaterialID);
        if(mMaterialData.MaterialID == 0)
            return;

        bool aIsGoto = false;
        // Each of the two slots adds a numbered entry for types 1 to 4. For example, Source {1, 3}
        // gives "1." with the war type, MWN text and war name, then a blank line, then "2." with
        // text 100011. Types 1 and 2 also enable the Go button.
        for(int i = 0; i < 2; i++)
        {
            if (mMaterialData.Source[i] == 1)   //元勇武战
            {
                aIsGoto = true;
                TFileYYWarDataC aWar = TFileYYWar.Self.FindWar(mMaterialData.WarID[i]);
                aContent += (i + 1).ToString() + "." + TUITextManager.Self.GetUIText(10268) + "-";
                if (aWar.MWN == 1) { aContent += TUITextManager.Self.GetUIText(21401); }
                else if (aWar.MWN == 2) { aContent += TUITextManager.Self.GetUIText(21401); }
                else if (aWar.MWN == 3) { aContent += TUITextManager.Self.GetUIText(21402); }
                else if (aWar.MWN == 4) { aContent += TUITextManager.Self.GetUIText(21403); }
                else if (aWar.MWN == 5) { aContent += TUITextManager.Self.GetUIText(21404); }
                aContent += "-" + TUITextManager.Self.GetUIText(mMaterialData.WarNameID[i]);
            }
            else if (mMaterialData.Source[i] == 2)  //特殊战
            {
                aIsGoto = true;
                aContent += (i + 1).ToString() + "." + TUITextManager.Self.GetUIText(21508) + "-" + TUITextManager.Self.GetUIText(mMaterialData.WarNameID[i]);
            }
            else if (mMaterialData.Source[i] == 3)  //据点
            {
                aContent += (i + 1).ToString() + "." + TUITextManager.Self.GetUIText(100011);
            }
            else if (mMaterialData.Source[i] == 4)
            {
                aContent += (i + 1).ToString() + "." + TUITextManager.Self.GetUIText(200687);
            }

            if (i == 0)
            {
                aContent += "\n\n";
            }
        }

        mContentText.text = aContent.ToNewline(40);
        if (aIsGoto)
        {
            mGoBtn.gameObject.SetActive(true);
        }
        else
        {
            mGoBtn.gameObject.SetActive(false);
        }
        
        gameObject.SetActive(true);

       
    }

    public TMaterialSource GetMaterialData()
    {
        return mMaterialData;
    }
}

/*
 * Runs the energy-item panel. Init builds three item rows from one "Frame" template by cloning it
 * twice, wires click handlers by method name and fills the fixed labels. UpdateUGE later refreshes
 * the item counts and the refill-time line. The use buttons send a request with index 0 to 2, and
 * AddUGECount applies that result locally by adding energy, removing one item and refreshing.
 * ToSTAInfo opens the panel, StoreBtnEvent leaves it for the secret store and CancelBtnEvent just
 * hides it. Init has to run before UpdateUGE, ToSTAInfo or AddUGECount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MSTAInfoUI : MBaseUI
{
    /// <summary>
    /// The first item row, found in the prefab; mFrame_2 and mFrame_3 are clones of it made in
    /// Init.
    /// </summary>
    public GameObject mFrame;
    public GameObject mFrame_2;
    public GameObject mFrame_3;

    public void Init()
    {
        mFrame = this.FindChild( "Frame" ).gameObject;
        GetComponent<TextMesh>( mFrame , "Word_STAPlus" ).text = TUITextManager.Self.GetUIText(10256).ToHtmlColor("#66ff00");
        GetComponent<TextMesh>( mFrame , "Word_Total" ).text = TUITextManager.Self.GetUIText(10245).ToHtmlColor("#000000");
        GetComponent<TextMesh>( mFrame , "UseBtn/Word" ).text = TUITextManager.Self.GetUIText(10246);
        UIButtonMessage uMsg=null;
        // The button message is added to the template before cloning, so the clones made below
        // inherit it with trigger and target already set and only need their functionName changed.
        uMsg = this.AddComponent<UIButtonMessage>( "Frame/UseBtn" );
        uMsg.trigger = UIButtonMessage.Trigger.OnClick;
        uMsg.target = this.gameObject;
        uMsg.functionName = "STABtnEvent_1" ;

        // Row 1 shows the reply count for item 1, and rows 2 and 3 use 2 and 3. Each clone sets
        // its own count after cloning, which overwrites the text copied from the template.
        GetComponent<TextMesh>( mFrame , "Word_STAPlus_Num" ).text = TEnergyItemManager.Self.GetReplyCount(1).ToString().ToHtmlColor("#66ff00");

        // The clone is made after the template's labels are filled, so the STAPlus, Total and
        // button texts carry over. It is placed at x -78 and the third row at x 96, both at the
        // same y of 174.7.
        mFrame_2 = GBuild.BuildGameObject( mFrame );
        this.AddChild( mFrame_2 );
        GetComponent<UISprite>(mFrame_2,"STAPic").spriteName = "STAPlusTool_0002";
        GetComponent<TextMesh>( mFrame_2 , "Word_STAPlus_Num" ).text = TEnergyItemManager.Self.GetReplyCount(2).ToString().ToHtmlColor("#66ff00");
        mFrame_2.LocalScale( Vector3.one );
        mFrame_2.LocalPostion( new Vector3(-78f,174.7f,9.1f));
        // Fetches the UIButtonMessage copied from the template instead of adding a new one, which
        // keeps OnClick as the trigger and this panel as the target.
        UIButtonMessage uMsg2 = mFrame_2.GetComponent<UIButtonMessage>( "UseBtn" );
        uMsg2.functionName = "STABtnEvent_2" ;

        mFrame_3 = GBuild.BuildGameObject( mFrame );
        this.AddChild( mFrame_3 );
        GetComponent<UISprite>(mFrame_3,"STAPic").spriteName = "STAPlusTool_0003";
        GetComponent<TextMesh>( mFrame_3 , "Word_STAPlus_Num" ).text = TEnergyItemManager.Self.GetReplyCount(3).ToString().ToHtmlColor("#66ff00");
        mFrame_3.LocalScale( Vector3.one );
        mFrame_3.LocalPostion( new Vector3(96f,174.7f,9.1f));
        UIButtonMessage uMsg3 = mFrame_3.GetComponent<UIButtonMessage>( "UseBtn" );
        uMsg3.functionName = "STABtnEvent_3" ;

        UIButtonMessage uMsgStore=null;
        uMsgStore = this.AddComponent<UIButtonMessage>( "StoreBtn" );
        uMsgStore.trigger = UIButtonMessage.Trigger.OnClick;
        uMsgStore.target = this.gameObject;
        uMsgStore.functionName = "StoreBtnEvent" ;

        UIButtonMessage uMsgBack=null;
        uMsgBack = this.AddComponent<UIButtonMessage>( "CancelBtn" );
        uMsgBack.trigger = UIButtonMessage.Trigger.OnClick;
        uMsgBack.target = this.gameObject;
        uMsgBack.functionName = "CancelBtnEvent" ;

        // These labels sit on the panel root, not inside a row, so they are set once and are not
        // copied into the clones.
        GetComponent<TextMesh>( this , "Word_Title" ).text = TUITextManager.Self.GetUIText(10242).ToHtmlColor("#000000");
        GetComponent<TextMesh>( this , "Word_Info" ).text = TUITextManager.Self.GetUIText(10243).ToHtmlColor("#000000");
        GetComponent<TextMesh>( this , "CancelBtn/Word" ).text = TUITextManager.Self.GetUIText(10);
        GetComponent<TextMesh>( this , "StoreBtn/Word" ).text = TUITextManager.Self.GetUIText(10241);
        GetComponent<UISlicedSprite>( this , "StoreBtn/Background" ).spriteName = "InfoFrameBtn2";
        // WoodFrame borrows InfoFrame's atlas before it takes the "InfoFrame" sprite name, because
        // the name has to resolve in that atlas.
        GetComponent<UISlicedSprite>( this, "WoodFrame" ).atlas = GetComponent<UISlicedSprite>( this , "InfoFrame" ).atlas;
        GetComponent<UISlicedSprite>( this, "WoodFrame" ).spriteName = "InfoFrame";

    }

    public void Free()
    {
        GameObject.Destroy( this.gameObject );
    }

    public void ToSTAInfo()
    {
        // Counts are refreshed before the panel becomes visible, so it opens with current numbers.
        UpdateUGE();
        TSTAInfoManager.Self.mUI.gameObject.SetActive( true );
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(true);
        // Moves the shared black backdrop to a fixed spot behind this panel; CancelBtnEvent and
        // StoreBtnEvent hide it again.
        TMainUIManger.Self.mUI.mBlackFrame.LocalPostion(new Vector3(-454.7236f, 670.0883f, -144.5728f));

    }


    /// <summary>
    /// UIButtonMessage finds these handlers by name, so renaming one means changing the string in
    /// Init too. Each handler sends a zero-based index, so row 1 sends 0.
    /// </summary>
    public void STABtnEvent_1()
    {
        GMsgStore.Send_AddSTA_Msg(0);
    }
    public void STABtnEvent_2()
    {
        GMsgStore.Send_AddSTA_Msg(1);
    }
    public void STABtnEvent_3()
    {
        GMsgStore.Send_AddSTA_Msg(2);
    }

    /// <summary>
    /// Switches from this panel to the secret store. It hides the current UI if there is one,
    /// restores the store's lobby bars, sets the lobby state to Store, hides NPCs when their
    /// manager exists and hides this panel. If the secret store manager is not created yet it is
    /// loaded through its Init coroutine; otherwise its UI runs StoreToSecretStore. A loaded card
    /// package manager is then freed.
    /// </summary>
    public void StoreBtnEvent()
    {
        if (TMainUIManger.Self.mUI.mNowUI != null)
        {
            TMainUIManger.Self.mUI.mNowUI.UnShow();
        }

        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
        TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(true);
        TMainUIManger.Self.mUI.RightTopThreeBtn(false);
        TMainUIManger.Self.mUI.MarqueeOriginalSize();
        TMainUIManger.sLobbyState = eLobby.Store;
        if (MNpcManager.Self != null)
        {
            MNpcManager.Self.Visible(false);
        }


        TSTAInfoManager.Self.mUI.gameObject.SetActive( false );

        if (TSecretStoreManager.Self == null)
        {
            MGameSys.DoStartCoroutine(TSecretStoreManager.Init());
        }
        else
        {
            TSecretStoreManager.Self.mUI.StoreToSecretStore();
        }

        if (TCardPackageManager.Self != null)
        {
            MGameSys.DoStartCoroutine(FreeCardPackageManager());
        }

    }

    IEnumerator FreeCardPackageManager(){
        yield return MGameSys.DoStartCoroutine(TCardPackageManager.Free());
    }


    /// <summary>
    /// Hides only the backdrop and this panel; the lobby state and the current UI are left as they
    /// were.
    /// </summary>
    public void CancelBtnEvent()
    {
        TMainUIManger.Self.mUI.mBlackFrame.SetActive(false);
        TSTAInfoManager.Self.mUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// UpdateUGE assumes Init has run, because mFrame_2 and mFrame_3 are only created there.
    /// </summary>
    public void UpdateUGE()
    {
        // UGEAy is read at indexes 0 to 2, in the same order as the three rows.
        GetComponent<TextMesh>(mFrame, "Word_Total_Num").text = GManData.mPlayer.UGEAy[0].ToString().ToHtmlColor("#000000");
        GetComponent<TextMesh>(mFrame_2, "Word_Total_Num").text = GManData.mPlayer.UGEAy[1].ToString().ToHtmlColor("#000000");
        GetComponent<TextMesh>(mFrame_3, "Word_Total_Num").text = GManData.mPlayer.UGEAy[2].ToString().ToHtmlColor("#000000");
        string aShowStr = TUITextManager.Self.GetUIText(10243);
        // The refill time is added only while energy is below the maximum. At or above it, only
        // the info text is shown.
        if (GManData.mPlayer.Energy < GManData.mPlayer.MaxEnergy)
        {
            // Seconds until full are computed as (missing points minus one) periods plus
            // mNowShowTime's total seconds modulo the period. Example: cEnergySecond 300,
            // MaxEnergy 10, Energy 7 and 1000 seconds give 300*2 + 1000%300 = 600 + 100 = 700.
            int aShowTime = TEngeryTime.cEnergySecond * (GManData.mPlayer.MaxEnergy - GManData.mPlayer.Energy - 1) + ((int)MGameSys.Self.mEngeryTime.mNowShowTime.TotalSeconds % TEngeryTime.cEnergySecond);
            TDateTime serverTime = GManData.mSeverTime;
            serverTime.AddSeconds(aShowTime);
            string aTime = TUITextManager.Self.GetUIText(10252);
            // The %Date% placeholder in text 10252 is replaced with the server time, formatted as
            // yyyy/MM/dd HH:mm:ss.
            aTime = aTime.Replace("%Date%", serverTime.DotNETDateTime.ToString("yyyy/MM/dd HH:mm:ss")) ;
            aShowStr += "\n"+aTime;
        }
        GetComponent<TextMesh>(this, "Word_Info").text = aShowStr.ToHtmlColor("#000000");
    }

    /// <summary>
    /// iKind is the same zero-based index the use buttons send. Kind 0 adds GetReplyCount(1) energy
    /// and removes one item of kind 0, and kinds 1 and 2 follow the same shift. Any other value
    /// changes no data but still refreshes the display.
    /// </summary>
    public void AddUGECount( byte iKind )
    {
        switch (iKind)
        {
            case 0:
                GManData.AddEnergy(TEnergyItemManager.Self.GetReplyCount(1));
                GManData.AddEngeryItem(iKind , -1);
                break;
            case 1:
                GManData.AddEnergy(TEnergyItemManager.Self.GetReplyCount(2));
                GManData.AddEngeryItem(iKind, -1);
                break;
            case 2:
                GManData.AddEnergy(TEnergyItemManager.Self.GetReplyCount(3));
                GManData.AddEngeryItem(iKind, -1);
                break;
            default:
                break;
        }
        UpdateUGE();
    }
}

/*
 * Builds a vertical list of card packs from a template child and handles moving from that list to
 * the Kacha screen. Init makes one entry for each pack id from 1 to mPackCount that TCardPackage
 * reports as 1 for the current define kind, and wires each entry's button to PackEvent.
 * ToCardPackage makes this the current UI and registers CardPackageToKacha as the back action.
 * That back path hides the screen, opens Kacha (loading its manager first if needed) and frees
 * this screen's manager. PackEvent puts the chosen pack id into static MKachaUI fields before it
 * starts the map change to Kacha.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MCardPackageUI : MBaseUI
{
    private UIDraggablePanel mDragPanel;
    private GameObject mPackObj;
    /// <summary>
    /// Highest pack id scanned; the loop is 1-based and inclusive, so 20 covers ids 1 through 20.
    /// </summary>
    private int mPackCount;
    public void Init()
    {
        mPackCount = 20;

        mDragPanel = this.GetComponent<UIDraggablePanel>("Frame");
        mPackObj = this.FindChild("Frame/Frame").gameObject;

        // Counts only the entries actually built, so skipped ids leave no gaps; if only ids 1 and
        // 3 pass, pack 3 sits at y = -260, not -520.
        int aPackIndex = 0;
        for (int i = 1; i < mPackCount + 1; ++i)
        {
            // Only a return value of exactly 1 builds an entry; any other value skips that id.
            if (TCardPackage.Self.GetCardPackage(DefineCenter.sDefineKind, i) == 1)
            {
                GameObject aObj = GBuild.BuildGameObject(mPackObj);

                aObj.transform.parent = mDragPanel.transform;
                aObj.LocalPostion(new Vector3(0, 0 - 260 * aPackIndex, 0));
                aObj.LocalScale(Vector3.one);
                aObj.name = "Pack_" + i;
                aPackIndex++;

                aObj.GetComponent<UISprite>("Box").spriteName = "Card_" + i;

                UIButtonMessage aBtn = aObj.AddComponent<UIButtonMessage>("Btn");
                aBtn.trigger = UIButtonMessage.Trigger.OnClick;
                aBtn.target = gameObject;
                aBtn.functionName = "PackEvent";
                aBtn.GetComponent<BoxCollider>().center = new Vector3(0, 0, -30);
                // The id carried by the button is i + 10, so pack 1 reports 11; PackEvent casts
                // this value to byte for MKachaUI.mKind.
                aObj.AddComponent<MItem>("Btn").mID = i + 10;

                TextMesh wordText = aObj.GetComponent<TextMesh>("Word_Title");
                wordText.text = TUITextManager.Self.GetUIText(240000 + i).ToHtmlColor("#FFFF99");
                TDynamicTextManager.Self.AddFont(wordText);

                wordText = aBtn.GetComponent<TextMesh>("Word");
                wordText.text = TUITextManager.Self.GetUIText(10191).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(wordText);

                wordText = aObj.GetComponent<TextMesh>("Word_1");
                wordText.text = TUITextManager.Self.GetUIText(240500 + i).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(wordText);

                wordText = aObj.GetComponent<TextMesh>("Word_2");
                wordText.text = TUITextManager.Self.GetUIText(200515).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(wordText);

                wordText = aObj.GetComponent<TextMesh>("Word_3");
                wordText.text = TUITextManager.Self.GetUIText(200516).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(wordText);

                TextMesh instructionText = aObj.GetComponent<TextMesh>("Word_4");
                instructionText.text = TUITextManager.Self.GetUIText(240100 + i).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(instructionText);

                instructionText = aObj.GetComponent<TextMesh>("Word_5");
                instructionText.text = TUITextManager.Self.GetUIText(240200 + i).ToHtmlColor("#FFFFFF");
                TDynamicTextManager.Self.AddFont(instructionText);

                instructionText = aObj.GetComponent<TextMesh>("Word_6");
                instructionText.text = TUITextManager.Self.GetUIText(240300 + i).ToHtmlColor("#00FFFF");
                TDynamicTextManager.Self.AddFont(instructionText);

                // The price is a UILabel, so it gets no colour markup and is not registered with
                // TDynamicTextManager, unlike the TextMesh fields above.
                UILabel priceText = aObj.GetComponent<UILabel>("Word_Price");
                priceText.text = TUITextManager.Self.GetUIText(240400 + i);


                // Packs 15 and 20 hide the Pic_2 and Pic_3 sprites and the Word_2 and Word_3 texts
                // that were just filled.
                if (i == 15 || i == 20)
                {
                    aObj.GetComponent<UISprite>("Pic_2").gameObject.SetActive(false);
                    aObj.GetComponent<UISprite>("Pic_3").gameObject.SetActive(false);
                    aObj.GetComponent<TextMesh>("Word_2").gameObject.SetActive(false);
                    aObj.GetComponent<TextMesh>("Word_3").gameObject.SetActive(false);
                }
            }
        }
        // The template is hidden only after the loop, so every clone is made from it first and it
        // does not show as an extra entry.
        mPackObj.SetActive(false);
    }
    public void Free()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
    public void ToCardPackage()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn("CardPackageToKacha", gameObject, TUITextManager.Self.GetUIText(200508));
    }

    /// <summary>
    /// Back action registered by name in ToCardPackage.
    /// </summary>
    public void CardPackageToKacha()
    {
        UnShow();
        if (TKachaManager.Self == null)
        {
            MGameSys.DoStartCoroutine(BuildKacha());
        }
        else
        {
            OpenKacha();
        }

        // Freeing starts after the Kacha screen is opened or queued; TCardPackageManager.Free
        // destroys this component's GameObject.
        MGameSys.DoStartCoroutine(FreeCardPackageManager());
    }

    /// <summary>
    /// 釋放介面
    /// </summary>
    /// <returns></returns>
    IEnumerator FreeCardPackageManager()
    {
        yield return MGameSys.DoStartCoroutine(TCardPackageManager.Free());
    }
    /// <summary>
    /// 把介面資料抓進來
    /// </summary>
    /// <returns></returns>
    IEnumerator BuildKacha()
    {
        // Open(true, 1) and Open(false, 1) bracket the Kacha manager load, and OpenKacha runs only
        // after the load finishes.
        TConnectManager.Self.Open(true, 1);
        yield return MGameSys.DoStartCoroutine(TKachaManager.Init());
        TConnectManager.Self.Open(false, 1);

        OpenKacha();
    }

    /// <summary>
    /// 執行換場景動畫
    /// </summary>
    void OpenKacha()
    {
        TKachaManager.Self.mUI.gameObject.SetActive(true);
        // RetrunBack gets the Kacha UI object together with the method name "ToKacha".
        TMainUIManger.Self.mUI.RetrunBack(TKachaManager.Self.mUI.gameObject, "ToKacha");
    }

    /// <summary>
    /// 卡包介面選擇商品
    /// </summary>
    /// <param name="iObj"></param>
    public void PackEvent(GameObject iObj)
    {
        // Both static fields are set before the map change coroutine starts.
        MKachaUI.mKachaMode = eKachaMode.CardPackage;
        MKachaUI.mKind = (byte)iObj.GetComponent<MItem>().mID;
        MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Kacha));
        TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(false);
		TMainUIManger.sLobbyState = eLobby.None;
        UnShow();
        // Runs only when GMark.Is reports mark 1 as unset on the player's GameMark: it hides the
        // teaching UI and sends the tutorial-finished message.
        if (!GMark.Is(GManData.mPlayer.GameMark, 1))
        {
            MNewUserGuide.Self.HideTeachUI();
            GMsgCommon.Send_NewPlayerTeachFin_Msg();
        }
        GMsgCommon.Send_PlayerAction_Msg(StatusIcon.Kacha);
    }
}

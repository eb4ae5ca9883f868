/*
 * Fills the VIP info list. It adds a VIP_0 entry by cloning VIP_1, then sets the info and list
 * text of entries 0 through 10 from consecutive text ids, and fixes the scroll frame's collider,
 * position and clip range. StoreToVipInfo and VipInfoToStore switch between this panel and the
 * store through the main UI's back-button calls.
 */
using UnityEngine;

public class MVipInfoUI : MBaseUI {

    public override void Init()
    {
        TextMesh title = GetComponent<TextMesh>(this, "Word_Title");
        TDynamicTextManager.Self.AddFont( title );
        title.text = TUITextManager.Self.GetUIText(200036);
        // The loop is inclusive, so i runs 0 to 10 over eleven entries, and the prefab must
        // contain VIP_1 to VIP_10.
        int aShowCount = 10;

        BoxCollider aBoxCollider = this.FindChild("Frame/Frame").GetComponent<BoxCollider>();
        aBoxCollider.center = new Vector3(0, -1230f, 0);
        aBoxCollider.size = new Vector3(600, 3612.57f, 1);

        for (int i = 0; i <= aShowCount; i++)
        {
            GameObject aVipObj;

            if (i == 0)
            {
                // VIP_0 is cloned from VIP_1, put under the collider object above the others and
                // labelled VIP0.
                aVipObj = GBuild.BuildGameObject(this.FindChild("Frame/Frame/VIP_1").gameObject);
                aVipObj.transform.parent = aBoxCollider.transform;
                aVipObj.name = "VIP_0";
                aVipObj.LocalScale(Vector3.one);

                aVipObj.LocalPostion(new Vector3(2.762842f, 402.03418f, -100.3093f));


                aVipObj.GetComponent<UILabel>("Word_Vip").text = "VIP0";
            }
            else
            {
                aVipObj = this.FindChild("Frame/Frame/VIP_" + i).gameObject;
            }


            // Entry i gets info text 10271+i and list text 10282+i, so VIP_0 uses 10271 and 10282
            // and VIP_10 uses 10281 and 10292.
            aVipObj.GetComponent<UILabel>("Word_Info").text = TUITextManager.Self.GetUIText(10271+i);

            aVipObj.GetComponent<UILabel>("Word_List").text = TUITextManager.Self.GetUIText(10282+i);
        }

        this.FindChild("Frame").gameObject.LocalPostion(new Vector3(-2.7624f, -402.1836f, 100.2931f));
        // NGUI reads clipRange as centre x, centre y, width and height, which gives a 600x450
        // window centred at y 345.
        this.FindChild("Frame").gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0,345,600,450);
    }

    public void Free()
    {
        Destroy(gameObject);
    }

    public void StoreToVipInfo()
    {
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn("VipInfoToStore", gameObject, TUITextManager.Self.GetUIText(10140));
    }

    public void VipInfoToStore()
    {
        TStoreManager.Self.mUI.gameObject.SetActive(true);
        UnShow();

        TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");
    }
}

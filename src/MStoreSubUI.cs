using UnityEngine;

/// <summary>
/// A pack the diamond store or the MyCard points page sells: its diamonds, its price and the
/// billing's product code.
/// </summary>
public struct TStorePackData
{
	public int ID;
	public string Code;
	public uint Dia;
	public float Price;
}

/// <summary>
/// A page the store leads to and comes back from: the diamond store or the MyCard points. What
/// they sell is paid with money, and the billing answers unpaid.
/// </summary>
public class MStoreSubUI : MBaseUI
{
	TFileTable<TStorePackData> mPackTable;

	/// <summary>
	/// An entry for each pack of the data table named after the page, copied from the template
	/// Frame/Pack; a tap calls BuyEvent.
	/// </summary>
	public override void Init()
	{
		mPackTable = new TFileTable<TStorePackData>(name, r => r.ID);
		GameObject aObj = this.FindChild("Frame/Pack").gameObject;
		aObj.SetActive(false);
		for (int i = 0; i < mPackTable.Count; i++)
		{
			TStorePackData aPack = mPackTable.Items(i);
			GBuild.BuildEntry(aObj, "Pack_" + aPack.ID, i, aPack.Dia + TUITextManager.Self.GetUIText(200208) + "  " + TUITextManager.Self.GetUIText(200146) + aPack.Price + " " + TStoreKitManager.cDollar, gameObject, "BuyEvent").mIdx = i;
		}
	}

	public void StoreToSub(int iTitleID)
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("SubToStore", gameObject, TUITextManager.Self.GetUIText(iTitleID));
	}

	public void SubToStore()
	{
		TStoreManager.Self.mUI.gameObject.SetActive(true);
		UnShow();
		TMainUIManger.Self.mUI.RetrunBack(TStoreManager.Self.mUI.gameObject, "ToStore");
	}

	/// <summary>
	/// A pack was tapped: the billing is asked for it.
	/// </summary>
	void BuyEvent(GameObject iObj)
	{
		TStoreKitManager.Buy(mPackTable.Items(iObj.GetComponent<MItem>().mIdx), name);
	}
}

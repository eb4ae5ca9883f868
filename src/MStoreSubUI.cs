/// <summary>
/// A page the store leads to and comes back from: the diamond store or the MyCard points. What
/// they sell is paid with money, and the billing answers unpaid.
/// </summary>
public class MStoreSubUI : MBaseUI
{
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
}

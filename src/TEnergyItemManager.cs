using System.Collections;

/// <summary>
/// The energy items: how much energy each kind (1 to 3) gives back.
/// </summary>
public class TEnergyItemManager
{
	public class TEnergyItemData
	{
		public int ID;
		public int Reply;
	}

	public static TEnergyItemManager Self;

	public TFileTable<TEnergyItemData> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TEnergyItemManager();
		Self.mData = new TFileTable<TEnergyItemData>("EnergyItem", r => r.ID);
		yield return true;
	}

	public int GetReplyCount(int iKind)
	{
		return mData.IsHave(iKind) ? mData.FindData(iKind).Reply : 0;
	}
}

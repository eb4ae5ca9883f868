/// <summary>
/// The card packs on sale for each build kind (Data/CardPackage: each pack with the kinds that
/// sell it).
/// </summary>
public class TCardPackage
{
	public class TCardPackageData
	{
		public int ID;
		public eDefineKind[] Kinds;
	}

	static TCardPackage sSelf;

	TFileTable<TCardPackageData> mData;

	public static TCardPackage Self
	{
		get { return sSelf ?? (sSelf = new TCardPackage { mData = new TFileTable<TCardPackageData>("CardPackage", r => r.ID) }); }
	}

	/// <summary>
	/// 1 when the pack iIdx is on sale for the build kind, 0 otherwise.
	/// </summary>
	public int GetCardPackage(eDefineKind iKind, int iIdx)
	{
		TCardPackageData aData = mData.FindData(iIdx);
		return aData != null && System.Array.IndexOf(aData.Kinds, iKind) >= 0 ? 1 : 0;
	}
}

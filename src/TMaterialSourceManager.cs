/// <summary>
/// The materials' sources (Data/MaterialSource) and each soldier kind's power mix (Data/PowerMix).
/// </summary>
public class TMaterialSourceManager
{
	static TMaterialSourceManager sSelf;

	TFileTable<TMaterialSource> mData;
	TFileTable<TPowerMix> mMix;

	public static TMaterialSourceManager Self
	{
		get { return sSelf ?? (sSelf = new TMaterialSourceManager { mData = new TFileTable<TMaterialSource>("MaterialSource", r => r.MaterialID), mMix = new TFileTable<TPowerMix>("PowerMix", r => r.ID) }); }
	}

	/// <summary>
	/// The material's sources; a material the table lacks gives MaterialID 0.
	/// </summary>
	public TMaterialSource GetSourceData(int iMaterialID)
	{
		return mData.FindData(iMaterialID);
	}

	/// <summary>
	/// The power mix of the soldier kind; a kind the table lacks gives the empty row.
	/// </summary>
	public TPowerMix GetMixData(int iID)
	{
		return mMix.FindData(iID);
	}
}

/// <summary>
/// A soldier kind's power mix: the material it needs and the levels each sub soldier adds.
/// </summary>
public struct TPowerMix
{
	public int ID;
	public int MaterialID;
	public int LV;
}

/// <summary>
/// The materials' sources (Data/MaterialSource).
/// </summary>
public class TMaterialSourceManager
{
	static TMaterialSourceManager sSelf;

	TFileTable<TMaterialSource> mData;

	public static TMaterialSourceManager Self
	{
		get { return sSelf ?? (sSelf = new TMaterialSourceManager { mData = new TFileTable<TMaterialSource>("MaterialSource", r => r.MaterialID) }); }
	}

	/// <summary>
	/// The material's sources; a material the table lacks gives MaterialID 0.
	/// </summary>
	public TMaterialSource GetSourceData(int iMaterialID)
	{
		return mData.FindData(iMaterialID);
	}
}

using System.Collections;

/// <summary>
/// What each player level takes and gives: the experience to reach the next level.
/// </summary>
public class TPlayerStateAddData
{
	public class TLevelData
	{
		public int LV;
		public uint EXP;
	}

	public static TPlayerStateAddData Self;

	public TFileTable<TLevelData> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TPlayerStateAddData();
		Self.mData = new TFileTable<TLevelData>("PlayerLevel", r => r.LV);
		yield return true;
	}

	public TLevelData GetData(int iLV)
	{
		return mData.FindData(iLV) ?? new TLevelData { LV = iLV };
	}
}

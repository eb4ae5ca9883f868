using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The YY wars, and how they group: each main war holds its second wars.
/// </summary>
public class TFileYYWar
{
	public struct TMainWar
	{
		public int[] SecondWarAy;
	}

	public struct TWarGroup
	{
		public TMainWar[] War;
	}

	public static TFileYYWar Self;

	public TFileTable<TFileYYWarDataC> mWar;
	public TWarGroup[] mWarIDAy;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileYYWar();
		Self.mWar = new TFileTable<TFileYYWarDataC>("YYWar", r => r.ID);
		Self.Group();
		yield return true;
	}

	/// <summary>
	/// Groups the wars by their main war (MWN, from 1).
	/// </summary>
	void Group()
	{
		int aMax = 0;
		for (int i = 0; i < mWar.Count; i++)
			aMax = System.Math.Max(aMax, mWar.Items(i).MWN);
		TMainWar[] aMainAy = new TMainWar[aMax];
		for (int m = 0; m < aMax; m++)
		{
			List<int> aList = new List<int>();
			for (int i = 0; i < mWar.Count; i++)
				if (mWar.Items(i).MWN == m + 1)
					aList.Add(mWar.Items(i).ID);
			aMainAy[m].SecondWarAy = aList.ToArray();
		}
		mWarIDAy = new TWarGroup[] { new TWarGroup { War = aMainAy } };
	}

	public TFileYYWarDataC FindWar(int iWarID)
	{
		return mWar.FindData(iWarID);
	}
}

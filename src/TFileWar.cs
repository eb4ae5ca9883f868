using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The normal wars, the war being fought and the wars cleared.
/// </summary>
public class TFileWar
{
	public static TFileWar Self;
	public static int sNowWarID;
	public static int sNowWarKind;
	public static int sNowSpecilWarID;

	public TFileTable<TFileWarDataC> mWar;
	public HashSet<int> mClearSet = new HashSet<int>();

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileWar();
		Self.mWar = new TFileTable<TFileWarDataC>("War", r => r.ID);
		yield return true;
	}

	/// <summary>
	/// The war being fought is cleared.
	/// </summary>
	public void Clearance()
	{
		mClearSet.Add(sNowWarID);
	}

	public void SpecilClearance()
	{
		mClearSet.Add(sNowSpecilWarID);
	}
}

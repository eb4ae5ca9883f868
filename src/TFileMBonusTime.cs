/*
 * Loads the MBonusTime table once into a singleton, keyed by row ID; a repeat Init returns at once
 * without reloading.
 */
using System.Collections;

/// <summary>
/// The wars' bonus-time rules.
/// </summary>
public class TFileMBonusTime
{
	public static TFileMBonusTime Self;

	public TFileTable<TFileMissonBonusTimeC> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileMBonusTime();
		Self.mData = new TFileTable<TFileMissonBonusTimeC>("MBonusTime", r => r.ID);
		yield return true;
	}
}

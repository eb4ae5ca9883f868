/*
 * Loads the Monster table once into the singleton, with rows keyed by ID; Init after the first
 * leaves it untouched.
 */
using System.Collections;

/// <summary>
/// The soldier kinds.
/// </summary>
public class TFileMonster
{
	public static TFileMonster Self;

	public TFileTable<TFileMonsterDataC> mMonster;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileMonster();
		Self.mMonster = new TFileTable<TFileMonsterDataC>("Monster", r => r.ID);
		yield return true;
	}
}

/*
 * Loads the Equip table once into a singleton, with rows keyed by ID; later Init calls do nothing.
 */
using System.Collections;

/// <summary>
/// The equipment kinds.
/// </summary>
public class TEquip
{
	public static TEquip Self;

	public TFileTable<TFileEquipDataC> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TEquip();
		Self.mData = new TFileTable<TFileEquipDataC>("Equip", r => r.ID);
		yield return true;
	}
}

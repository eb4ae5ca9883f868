using System.Collections;

/// <summary>
/// The awards the award screen lists.
/// </summary>
public class TFileBonus
{
	public static TFileBonus Self;

	public TFileTable<TFileBonusPrizeDataC> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileBonus();
		Self.mData = new TFileTable<TFileBonusPrizeDataC>("Bonus", r => r.ID);
		yield return true;
	}
}

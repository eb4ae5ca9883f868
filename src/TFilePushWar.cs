using System.Collections;

/// <summary>
/// The siege wars, in the order they are pushed through.
/// </summary>
public class TFilePushWar
{
	public static TFilePushWar Self;

	public TFileTable<TFilePushWarDataC> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFilePushWar();
		Self.mData = new TFileTable<TFilePushWarDataC>("PushWar", r => r.ID);
		yield return true;
	}
}

using System.Collections;

/// <summary>
/// The web pages the lobby's banners link to, by kind.
/// </summary>
public class TFileWeb
{
	public static TFileWeb Self;

	public TFileTable<TFileWebDataC> mData;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileWeb();
		Self.mData = new TFileTable<TFileWebDataC>("Web", r => r.ID);
		yield return true;
	}

	public bool IsOpen(int iID)
	{
		return mData.IsHave(iID) && mData.FindData(iID).IsOpen;
	}

	public bool IsInlineOpen(int iID)
	{
		return IsOpen(iID) && mData.FindData(iID).IsInline;
	}

	public string GetWebUrl(int iID)
	{
		return mData.IsHave(iID) ? mData.FindData(iID).Url : string.Empty;
	}
}

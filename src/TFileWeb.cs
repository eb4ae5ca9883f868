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

	/// <summary>
	/// The page's address; one given relative is on the game's web server (CSystem.WebRoot).
	/// </summary>
	public string GetWebUrl(int iID)
	{
		if (!mData.IsHave(iID))
			return string.Empty;
		string aUrl = mData.FindData(iID).Url;
		return aUrl.Contains("://") ? aUrl : CSystem.WebRoot + aUrl;
	}
}

using UnityEngine;

/// <summary>
/// The web view inside the game: one page at a time over part of the screen.
/// </summary>
public class WebViewMgr
{
	public static WebViewMgr instance = new WebViewMgr();
	public static bool mIsWebViewOpen;

	public string mUrl;
	public Rect mArea;

	/// <summary>
	/// Opens the page over the area given as parts of the screen (left, top, width, height).
	/// </summary>
	public void OpenWebView(string iUrl, float iLeft, float iTop, float iWidth, float iHeight)
	{
		mUrl = iUrl;
		mArea = new Rect(iLeft, iTop, iWidth, iHeight);
		mIsWebViewOpen = true;
	}

	public void CloseWebView()
	{
		mUrl = null;
		mIsWebViewOpen = false;
	}
}

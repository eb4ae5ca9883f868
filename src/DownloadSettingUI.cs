/// <summary>
/// The saved state of the download settings screen: whether it is to open at the next chance.
/// </summary>
public struct DownloadSettingUI
{
	public bool NeedOpen;
}

using System.Collections;

/// <summary>
/// The download settings file (DownloadSet.xml): which package size to fetch, written with the
/// small package when absent.
/// </summary>
public class TDownloadSettingManager
{
	public struct TDownloadSetting
	{
		public string SizeKind;
	}

	public static TDownloadSettingManager Self;

	public TDownloadSetting mSettings;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TDownloadSettingManager();
		Self.mSettings = XmlSaveLoad<TDownloadSetting>.LoadXml(EXMLKind.ELocal, "DownloadSet.xml");
		if (string.IsNullOrEmpty(Self.mSettings.SizeKind))
		{
			Self.mSettings.SizeKind = "s";
			XmlSaveLoad<TDownloadSetting>.SaveXML(EXMLKind.ELocal, "DownloadSet.xml", Self.mSettings);
		}
		GAssetDLoad.sSetData.SizeKind = Self.mSettings.SizeKind;
		yield return true;
	}
}

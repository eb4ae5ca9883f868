/*
 * Loads GameSet.xml once into a singleton. A file whose mIsSet is false gets defaults and is saved
 * back. GetSettings returns a copy of the struct.
 */
using System.Collections;

/// <summary>
/// The game's own settings file (GameSet.xml), written with defaults when absent.
/// </summary>
public class TGameSettingManager
{
	public struct TGameSetting
	{
		public bool mIsSet;
		public bool bViewPVPFight;
	}

	public static TGameSettingManager Self;

	TGameSetting mSettings;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TGameSettingManager();
		Self.mSettings = XmlSaveLoad<TGameSetting>.LoadXml(EXMLKind.ELocal, "GameSet.xml");
		// mIsSet false means the file never held settings; the defaults turn PVP fight viewing on.
		if (!Self.mSettings.mIsSet)
		{
			Self.mSettings.mIsSet = true;
			Self.mSettings.bViewPVPFight = true;
			XmlSaveLoad<TGameSetting>.SaveXML(EXMLKind.ELocal, "GameSet.xml", Self.mSettings);
		}
		yield return true;
	}

	public TGameSetting GetSettings()
	{
		return mSettings;
	}
}

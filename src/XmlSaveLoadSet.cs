/// <summary>
/// Where XmlSaveLoad keeps its files.
/// </summary>
public static class XmlSaveLoadSet
{
	public static string mPath = CSystem.SaveLoadPath;
}

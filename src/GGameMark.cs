/// <summary>
/// The player's game marks, kept on this device by player id (GameMark.xml).
/// </summary>
public static class GGameMark
{
	public struct TGameMarkSave
	{
		public uint ManID;
		public byte GameMark;
		public byte DayMark;
	}

	public static void Save()
	{
		if (GManData.mPlayer.ManID == 0)
			return;
		XmlSaveLoad<TGameMarkSave>.SaveXML(EXMLKind.ELocal, GManData.mPlayer.ManID + "GameMark.xml",
			new TGameMarkSave { ManID = GManData.mPlayer.ManID, GameMark = GManData.mPlayer.GameMark, DayMark = GManData.mPlayer.DayMark });
	}
}

using System;

/// <summary>
/// The game's own record on this device (GameSys.xml): the account that played last, and when.
/// </summary>
public static class GGameSysData
{
	public struct TGameSysSave
	{
		public string Account;
		public uint ManID;
		public DateTime LastPlay;
	}

	public static void Save()
	{
		XmlSaveLoad<TGameSysSave>.SaveXML(EXMLKind.ELocal, "GameSys.xml",
			new TGameSysSave { Account = CSystem.cDeviceUniqueIdentifier, ManID = GManData.mPlayer.ManID, LastPlay = DateTime.Now });
	}
}

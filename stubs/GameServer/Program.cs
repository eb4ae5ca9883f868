// The game server stand-in's program: serves on CSystem's address until it is stopped.
// "--port N" and "--web-port N" move it to other ports on this machine; "--time HH:MM" sets the
// time of day its clock starts at; "--level N" the level of new accounts' players.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] iArgs)
	{
		string aTime = null;
		int aLevel = 20;
		for (int i = 0; i + 1 < iArgs.Length; i++)
		{
			if (iArgs[i] == "--port") CSystem.sServerPort = int.Parse(iArgs[i + 1]);
			if (iArgs[i] == "--web-port") CSystem.sWebPort = int.Parse(iArgs[i + 1]);
			if (iArgs[i] == "--time") aTime = iArgs[i + 1];
			if (iArgs[i] == "--level") aLevel = int.Parse(iArgs[i + 1]);
		}
		GameServer aServer = new GameServer { mNewLevel = aLevel };
		if (aTime != null) aServer.mTimeOffset = DateTime.Today + TimeSpan.Parse(aTime) - DateTime.Now;
		aServer.Start();
		Console.WriteLine("Game server stand-in on " + CSystem.sServerIP + ":" + CSystem.sServerPort + ", web " + CSystem.WebRoot);
		Thread.Sleep(Timeout.Infinite);
	}
}

// The host example's program: starts the game in the first scene and reads commands from
// standard input. "--log" also writes the game's log to standard error.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] iArgs)
	{
		bool aLogAll = Array.IndexOf(iArgs, "--log") >= 0;
		Debug.Echo = aLine =>
		{
			if (aLogAll || aLine.StartsWith("Error: "))
				Console.Error.WriteLine(aLine);
		};
		Engine.RealTime = true;
		Host.Start();
		Host.Run(Console.In, Console.Out);
	}
}

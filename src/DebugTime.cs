using System.Diagnostics;

/// <summary>
/// A stopwatch for timing loads in debug logs.
/// </summary>
public static class DebugTime
{
	static readonly Stopwatch sWatch = new Stopwatch();

	public static void Start()
	{
		sWatch.Reset();
		sWatch.Start();
	}
}

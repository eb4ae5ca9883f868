/// <summary>
/// The battle's random numbers, replayable from the server's three seeds.
/// </summary>
public static class GRandSeed
{
	static System.Random sRandom = new System.Random();

	public static void SetRandSeed(int iSeed1, int iSeed2, int iSeed3)
	{
		sRandom = new System.Random(iSeed1 ^ (iSeed2 << 10) ^ (iSeed3 << 20));
	}

	/// <summary>
	/// A whole number from iMin up to, not including, iMax.
	/// </summary>
	public static int Range(int iMin, int iMax)
	{
		return sRandom.Next(iMin, iMax);
	}
}

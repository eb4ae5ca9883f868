using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values that change frame by frame over a time (with Time.deltaTime), for animations that
/// step through them with foreach: the last value is always the end.
/// </summary>
public static class FunMono
{
	/// <summary>
	/// The share of iTime passed, from just above 0 to 1, a frame each.
	/// </summary>
	static IEnumerable<float> Steps(float iTime)
	{
		float aTime = 0f;
		while (aTime < iTime)
		{
			aTime += Time.deltaTime;
			yield return Mathf.Min(aTime / iTime, 1f);
		}
		if (iTime <= 0f)
			yield return 1f;
	}

	public static IEnumerable<Color> Line(Color iSour, Color iDest, float iTime)
	{
		foreach (float aT in Steps(iTime))
			yield return Color.Lerp(iSour, iDest, aT);
	}

	public static IEnumerable<Vector3> Line(Vector3 iSour, Vector3 iDest, float iTime)
	{
		foreach (float aT in Steps(iTime))
			yield return Vector3.Lerp(iSour, iDest, aT);
	}

	public static IEnumerable<int> Line(int iSour, int iDest, float iTime)
	{
		foreach (float aT in Steps(iTime))
			yield return Mathf.FloorToInt(iSour + (iDest - iSour) * aT);
	}

	/// <summary>
	/// The sine of an angle going from iSour to iDest degrees.
	/// </summary>
	public static IEnumerable<float> Sin(int iSour, int iDest, float iTime)
	{
		foreach (float aT in Steps(iTime))
			yield return Mathf.Sin((iSour + (iDest - iSour) * aT) * Mathf.Deg2Rad);
	}

	/// <summary>
	/// A straight line from iSour to iDest lifted by half a sine wave of iHigh.
	/// </summary>
	public static IEnumerable<Vector3> SinY(Vector3 iSour, Vector3 iDest, float iHigh, float iTime)
	{
		foreach (float aT in Steps(iTime))
			yield return Vector3.Lerp(iSour, iDest, aT) + new Vector3(0f, Mathf.Sin(aT * Mathf.PI) * iHigh, 0f);
	}
}

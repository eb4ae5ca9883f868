using UnityEngine;

/// <summary>
/// The screen's size.
/// </summary>
public static class GSystem
{
	/// <summary>
	/// The screen's diagonal in inches.
	/// </summary>
	public static float ViewSize
	{
		get { return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi; }
	}
}

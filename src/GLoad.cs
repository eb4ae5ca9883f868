using UnityEngine;

/// <summary>
/// Loads every asset of a kind from a Resources folder.
/// </summary>
public static class GLoad
{
	public static void LoadSound(ref AudioClip[] oClipAy, string iPath)
	{
		Object[] aAy = Resources.LoadAll(iPath, typeof(AudioClip));
		oClipAy = new AudioClip[aAy.Length];
		for (int i = 0; i < aAy.Length; i++)
			oClipAy[i] = (AudioClip)aAy[i];
	}
}

using UnityEngine;

/// <summary>
/// A sound and the name it is played by.
/// </summary>
public struct TAudioDataType
{
	public string Name;
	public AudioClip Audio;
}

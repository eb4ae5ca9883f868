using UnityEngine;

/// <summary>
/// The cutscene playing now: its animation, its length, and freeing it when done.
/// </summary>
public class MCutsceneUI : MonoBehaviour
{
	string mClipName;

	public void Play(string iClipName)
	{
		mClipName = iClipName;
		GetAnimation().Play(iClipName);
	}

	Animation GetAnimation()
	{
		Animation aAnim = GetComponent<Animation>();
		return aAnim != null ? aAnim : gameObject.AddComponent<Animation>();
	}

	/// <summary>
	/// The length of the cutscene's animation, in seconds.
	/// </summary>
	public float GetTotalTime()
	{
		return GetAnimation()[mClipName].length;
	}

	/// <summary>
	/// Ends the cutscene and lets its objects go.
	/// </summary>
	public void FreeActiveCR()
	{
		Destroy(gameObject);
	}
}

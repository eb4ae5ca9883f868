using UnityEngine;

/// <summary>
/// The model part of an avatar: the model's own scale and its clips.
/// </summary>
public class Avatar : MonoBehaviour
{
	public Vector3 mOrigScale = Vector3.one;

	/// <summary>
	/// Stops every clip playing on the model.
	/// </summary>
	public void StopAnim()
	{
		foreach (Animation aAnim in GetComponentsInChildren<Animation>(true))
			aAnim.Stop();
	}
}

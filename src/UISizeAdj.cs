using UnityEngine;

/// <summary>
/// Scales a UI root so that cManualHeight UI units fill the screen's height.
/// </summary>
public class UISizeAdj : MonoBehaviour
{
	public const float cManualHeight = 640f;

	void Awake()
	{
		float aScale = 2f / cManualHeight;
		transform.localScale = new Vector3(aScale, aScale, aScale);
	}
}

using UnityEngine;

/// <summary>
/// A particle show: Emit shows it again.
/// </summary>
public class ParticalController : MonoBehaviour
{
	public void Emit()
	{
		gameObject.SetActive(true);
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The light an attack sends from the pet to the enemy, in the element's colour.
/// </summary>
public class PuzzleAtkLight : MonoBehaviour
{
	public ePuzzleElement mElement;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Flies from iSour to iDest in iTime on a curve through a point above their middle, then
	/// goes out.
	/// </summary>
	public IEnumerator DoBezierMove(Vector3 iSour, Vector3 iDest, float iTime)
	{
		Vector3 aMid = (iSour + iDest) / 2f + Vector3.up * Vector3.Distance(iSour, iDest) / 2f;
		gameObject.SetActive(true);
		float aTime = 0f;
		while (aTime < iTime)
		{
			aTime += Time.deltaTime;
			float aT = Mathf.Min(aTime / iTime, 1f);
			transform.position = (1 - aT) * (1 - aT) * iSour + 2 * (1 - aT) * aT * aMid + aT * aT * iDest;
			yield return null;
		}
		gameObject.SetActive(false);
	}
}

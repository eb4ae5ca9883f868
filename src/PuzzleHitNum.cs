using System.Collections;
using UnityEngine;

/// <summary>
/// A damage number flying off a hit enemy, in the colour of the attack's element.
/// </summary>
public class PuzzleHitNum : MonoBehaviour
{
	public ePuzzleElement mElement;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the attack (iBefore) at iPos moving at iVelocity for iTime, then the damage it did
	/// (iAfter) for the jump time.
	/// </summary>
	public IEnumerator PlayHitNum(Vector3 iVelocity, Vector3 iPos, int iBefore, int iAfter, int iRelation, float iTime)
	{
		UILabel aLabel = GetComponent<UILabel>();
		aLabel.color = PuzzleConst.EleColor[(int)mElement];
		aLabel.text = iBefore.ToString();
		transform.position = iPos;
		gameObject.SetActive(true);
		foreach (Vector3 aPos in FunMono.Line(iPos, iPos + iVelocity * iTime, iTime))
		{
			transform.position = aPos;
			yield return null;
		}
		aLabel.text = iAfter.ToString();
		yield return new WaitForSeconds(Puzzle.Self.mJumpHitTime);
		gameObject.SetActive(false);
	}
}

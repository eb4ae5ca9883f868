using UnityEngine;

/// <summary>
/// Walks its object about the lobby: straight to a point of its area at mSpeed, a short rest,
/// then on to another point.
/// </summary>
public class Move : MonoBehaviour
{
	public Rect mArea = new Rect(-300f, -200f, 600f, 300f);
	public float mSpeed = 60f;
	public float mRestTime = 2f;

	Vector3 mTarget;
	float mRest;

	void Start()
	{
		mTarget = transform.localPosition;
	}

	void Update()
	{
		if (mRest > 0)
		{
			mRest -= Time.deltaTime;
			return;
		}
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, mTarget, mSpeed * Time.deltaTime);
		if (transform.localPosition == mTarget)
		{
			mRest = mRestTime;
			mTarget = new Vector3(Random.Range(mArea.xMin, mArea.xMax), Random.Range(mArea.yMin, mArea.yMax), mTarget.z);
		}
	}
}

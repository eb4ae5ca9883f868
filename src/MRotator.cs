using UnityEngine;

/// <summary>
/// Interpolates Euler angles from mFrom to mTo over mDuration. Each component moves on its own, so
/// going from 0 to 360 makes a full turn.
/// </summary>
public class MRotator : MonoBehaviour
{
	public bool mLoop;				// Should the motion be looping or not
	public Vector3 mFrom;			// Starting position
	public Vector3 mTo;				// Ending position
	public float mDuration;			// Duration in seconds
	private float mElapsedTime;		// Tracking how long has animation been going

	public void Begin()
	{
		transform.localRotation = Quaternion.Euler(mFrom);
		mElapsedTime = 0f;

        // A non-positive duration snaps to mTo and never enables Update, which divides by it.
        if (mDuration <= 0)
        {
            transform.localRotation = Quaternion.Euler(mTo);
            return;
        }
		this.enabled = true;
	}

    void Awake()
	{
        enabled = false;
	}

    void Update()
	{
        Vector3 _angle;
		float percent = mElapsedTime / mDuration;
		if (percent >= 1f)
		{
			if (mLoop)
			{
				// Keeping the overshoot stops a loop from drifting.
				mElapsedTime -= mDuration;
				percent = mElapsedTime / mDuration;
			}
			else
			{
				transform.localRotation = Quaternion.Euler(mTo);
				this.enabled = false;
				return;
			}
		}
        _angle = (mTo - mFrom) * percent + mFrom;
        transform.localRotation = Quaternion.Euler(_angle);
        mElapsedTime += Time.deltaTime;
	}
}

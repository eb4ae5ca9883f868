using UnityEngine;

/// <summary>
/// The frame rate, counted each second and shown on the object's label.
/// </summary>
public class FPS : MonoBehaviour
{
	public float mFPS;

	UILabel mLabel;
	int mFrames;
	float mTime;

	void Awake()
	{
		mLabel = GetComponent<UILabel>();
	}

	void Update()
	{
		mFrames++;
		mTime += Time.unscaledDeltaTime;
		if (mTime < 1f)
			return;
		mFPS = mFrames / mTime;
		mFrames = 0;
		mTime = 0;
		if (mLabel != null)
			mLabel.text = "FPS " + mFPS.ToString("0");
	}
}

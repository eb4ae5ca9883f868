// Stand-in for the NGUI widget library's tweens: UITweener moves its value from `from` to `to`
// over `duration`, frame by frame, by its easing method and style; at the end of a one-way run it
// calls onFinished and sends callWhenFinished to eventReceiver. TweenPosition, TweenScale and
// TweenColor tween the local position, local scale and widget colour; Begin starts one.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished(UITweener iTween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	void Update()
	{
		float aDelta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float aTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = aTime + delay;
		}
		if (aTime < mStartTime) return;

		mFactor += amountPerDelta * aDelta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float iFactor, bool iIsFinished)
	{
		float aVal = Mathf.Clamp01(iFactor);
		if (method == Method.EaseIn)
		{
			aVal = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - aVal));
		}
		else if (method == Method.EaseOut)
		{
			aVal = Mathf.Sin(0.5f * Mathf.PI * aVal);
		}
		else if (method == Method.EaseInOut)
		{
			const float cPi2 = Mathf.PI * 2f;
			aVal = aVal - Mathf.Sin(aVal * cPi2) / cPi2;
		}
		else if (method == Method.BounceIn)
		{
			aVal = BounceLogic(aVal);
		}
		else if (method == Method.BounceOut)
		{
			aVal = 1f - BounceLogic(1f - aVal);
		}
		OnUpdate(aVal, iIsFinished);
	}

	static float BounceLogic(float iVal)
	{
		if (iVal < 0.363636f) return 7.5685f * iVal * iVal;
		if (iVal < 0.727272f) { iVal -= 0.545454f; return 7.5625f * iVal * iVal + 0.75f; }
		if (iVal < 0.909090f) { iVal -= 0.818181f; return 7.5625f * iVal * iVal + 0.9375f; }
		iVal -= 0.9545454f;
		return 7.5625f * iVal * iVal + 0.984375f;
	}

	/// <summary>Runs forward (or backward) from where the tween stands.</summary>
	public void Play(bool iForward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!iForward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	/// <summary>Back to the start (the end, when running backward), sampled at once.</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float iFactor, bool iIsFinished);

	public static T Begin<T>(GameObject iObj, float iDuration) where T : UITweener
	{
		T aComp = iObj.GetComponent<T>();
		if (aComp == null) aComp = iObj.AddComponent<T>();
		aComp.mStarted = false;
		aComp.duration = iDuration;
		aComp.mFactor = 0f;
		aComp.mAmountPerDelta = Mathf.Abs(aComp.mAmountPerDelta);
		aComp.style = Style.Once;
		aComp.eventReceiver = null;
		aComp.callWhenFinished = null;
		aComp.onFinished = null;
		aComp.enabled = true;
		return aComp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float iFactor, bool iIsFinished)
	{
		position = from * (1f - iFactor) + to * iFactor;
	}

	public static TweenPosition Begin(GameObject iObj, float iDuration, Vector3 iPos)
	{
		TweenPosition aComp = Begin<TweenPosition>(iObj, iDuration);
		aComp.from = aComp.position;
		aComp.to = iPos;
		if (iDuration <= 0f)
		{
			aComp.Sample(1f, true);
			aComp.enabled = false;
		}
		return aComp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float iFactor, bool iIsFinished)
	{
		scale = from * (1f - iFactor) + to * iFactor;
	}

	public static TweenScale Begin(GameObject iObj, float iDuration, Vector3 iScale)
	{
		TweenScale aComp = Begin<TweenScale>(iObj, iDuration);
		aComp.from = aComp.scale;
		aComp.to = iScale;
		if (iDuration <= 0f)
		{
			aComp.Sample(1f, true);
			aComp.enabled = false;
		}
		return aComp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>
	/// Only a UIWidget on the same object is read and written here. With no widget, the colour
	/// reads as white and setting it does nothing. NGUI's TweenColor instead falls back to a
	/// renderer's material colour or a light's colour, so a tween on such an object changes nothing
	/// in this stub.
	/// </summary>
	public Color color
	{
		get
		{
			UIWidget aWidget = GetComponent<UIWidget>();
			return aWidget != null ? aWidget.color : Color.white;
		}
		set
		{
			UIWidget aWidget = GetComponent<UIWidget>();
			if (aWidget != null) aWidget.color = value;
		}
	}

	protected override void OnUpdate(float iFactor, bool iIsFinished)
	{
		color = Color.Lerp(from, to, iFactor);
	}

	public static TweenColor Begin(GameObject iObj, float iDuration, Color iColor)
	{
		TweenColor aComp = Begin<TweenColor>(iObj, iDuration);
		aComp.from = aComp.color;
		aComp.to = iColor;
		if (iDuration <= 0f)
		{
			aComp.Sample(1f, true);
			aComp.enabled = false;
		}
		return aComp;
	}
}

// Stand-in for the NGUI widget library's widgets: UIWidget with colour, alpha (clamped to 0..1)
// and depth; UILabel holds its text; UISprite and UISlicedSprite their atlas and sprite name;
// UIAtlas and UIFont are the assets those name; UIPanel holds its clip range; UISlider its value;
// UILocalize its key. Nothing is drawn: the host prints labels' text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mDepth;
	Transform mTrans;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}
}

public class UIFont : MonoBehaviour
{
	public int size = 16;
}

public class UIAtlas : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	string mText = string.Empty;
	public UIFont font;
	public int lineWidth;
	public int maxLineCount;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
}

public class UISlicedSprite : UISprite { }

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public void Refresh() { }
}

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float iValue);

	public Transform foreground;
	public OnValueChange onValueChange;
	float mValue = 1f;

	/// <summary>Clamped to 0..1; a change is told to onValueChange.</summary>
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float aValue = Mathf.Clamp01(value);
			if (aValue == mValue) return;
			mValue = aValue;
			if (onValueChange != null) onValueChange(mValue);
		}
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;
}

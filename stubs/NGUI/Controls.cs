// Stand-in for the NGUI widget library's controls: UIButtonMessage sends functionName to its
// target when its object is clicked; UIEventListener hands clicks and presses to its delegates;
// the button colour, offset and scale parts hold their settings; UIInput holds typed text and
// sends its submit message; UIGrid lays out its children; UIDraggablePanel moves its contents
// and clip range; UICamera turns a host click on an object into OnPress and OnClick for it.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnHover(bool iIsOver)
	{
		if (enabled && ((iIsOver && trigger == Trigger.OnMouseOver) || (!iIsOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool iIsPressed)
	{
		if (enabled && ((iIsPressed && trigger == Trigger.OnPress) || (!iIsPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
		{
			foreach (Transform aChild in target.GetComponentsInChildren<Transform>())
				aChild.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	/// <summary>Colours the tween target's widget as enabled (defaultColor) or disabled.</summary>
	public void UpdateColor(bool iShouldBeEnabled, bool iImmediate)
	{
		GameObject aTarget = tweenTarget != null ? tweenTarget : gameObject;
		UIWidget aWidget = aTarget.GetComponent<UIWidget>();
		if (aWidget != null) aWidget.color = iShouldBeEnabled ? defaultColor : disabledColor;
	}

	/// <summary>A disabled button's collider is off, so clicks no longer reach it.</summary>
	public bool isEnabled
	{
		get { Collider aCol = GetComponent<Collider>(); return aCol != null && aCol.enabled; }
		set
		{
			Collider aCol = GetComponent<Collider>();
			if (aCol != null) aCol.enabled = value;
			else enabled = value;
		}
	}
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject iObj);
	public delegate void BoolDelegate(GameObject iObj, bool iState);
	public delegate void ObjectDelegate(GameObject iObj, GameObject iDragged);

	public VoidDelegate onClick;
	public VoidDelegate onSubmit;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public BoolDelegate onHover;
	public ObjectDelegate onDrop;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnPress(bool iPressed) { if (onPress != null) onPress(gameObject, iPressed); }
	void OnSelect(bool iSelected) { if (onSelect != null) onSelect(gameObject, iSelected); }
	void OnHover(bool iOver) { if (onHover != null) onHover(gameObject, iOver); }
	void OnDrop(GameObject iDragged) { if (onDrop != null) onDrop(gameObject, iDragged); }

	public static UIEventListener Get(GameObject iObj)
	{
		UIEventListener aListener = iObj.GetComponent<UIEventListener>();
		if (aListener == null) aListener = iObj.AddComponent<UIEventListener>();
		return aListener;
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>Checks each typed character; returning 0 refuses it.</summary>
	public delegate char Validator(string iCurrentText, char iNextChar);

	public Validator validator;
	public UILabel label;
	public int maxChars;
	public bool selected;
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? string.Empty;
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			if (label != null) label.text = mText;
		}
	}

	/// <summary>The host types: each character passes the validator and the length limit, as typing does.</summary>
	public void Type(string iText)
	{
		foreach (char aChar in iText)
		{
			char aNext = validator != null ? validator(mText, aChar) : aChar;
			if (aNext != 0 && (maxChars <= 0 || mText.Length < maxChars)) text = mText + aNext;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Places the children in rows or columns of cellWidth by cellHeight.</summary>
	public void Reposition()
	{
		List<Transform> aList = new List<Transform>();
		foreach (Transform aChild in transform)
			if (!hideInactive || aChild.gameObject.activeSelf) aList.Add(aChild);
		if (sorted) aList.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform aChild in aList)
		{
			float aDepth = aChild.localPosition.z;
			aChild.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, aDepth)
				: new Vector3(cellWidth * y, -cellHeight * x, aDepth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(0f, 1f, 0f);
	Vector3 mStartPos;
	Vector4 mStartClip;
	bool mHasStart;

	UIPanel Panel { get { return GetComponent<UIPanel>(); } }

	void Start() { Remember(); }

	void Remember()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPos = transform.localPosition;
		mStartClip = Panel != null ? Panel.clipRange : Vector4.zero;
	}

	/// <summary>Moves the contents by the offset; the clip range moves the other way so it stays on screen.</summary>
	public void MoveRelative(Vector3 iOffset)
	{
		Remember();
		transform.localPosition = transform.localPosition + iOffset;
		UIPanel aPanel = Panel;
		if (aPanel != null)
		{
			Vector4 aClip = aPanel.clipRange;
			aClip.x -= iOffset.x;
			aClip.y -= iOffset.y;
			aPanel.clipRange = aClip;
		}
	}

	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPos;
		if (Panel != null) Panel.clipRange = mStartClip;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;
}

/// <summary>The UI camera: hands the host's clicks to the clicked object, as NGUI's touch events do.</summary>
public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;

	/// <summary>A click on an object: OnPress(true), OnPress(false), then OnClick, unless its collider is off.</summary>
	public static void Click(GameObject iObj)
	{
		if (iObj == null || !iObj.activeInHierarchy) return;
		Collider aCollider = iObj.GetComponent<Collider>();
		if (aCollider != null && !aCollider.enabled) return;
		selectedObject = iObj;
		iObj.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		iObj.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		iObj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

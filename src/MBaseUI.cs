/*
 * Base panel that slides its object between the local position captured in Awake and a hide
 * position, using a 0.2-second TweenPosition that calls a named method on a target object when it
 * ends. Show turns on the shared mask object and slides back to the captured position. UnShow
 * slides to HidePos and, by default, then deactivates the object through OnVisible. Subclasses
 * override the virtual hooks ShowFinish, Init and Free.
 */
using UnityEngine;

public class MBaseUI:MonoBehaviour
{
	public Vector3 mOrinPos;
	Vector3 mHidePos;
	
	public virtual void Awake()
	{
		mOrinPos = transform.localPosition;
	}

	public virtual void Move(GameObject iTarget, string iFunName, Vector3 iEndPos)
	{
		// Begin runs first so the TweenPosition exists when GetComponent fetches it to set the
		// callback.
		TweenPosition.Begin(gameObject , 0.2f, iEndPos);            
		gameObject.GetComponent<TweenPosition>().eventReceiver = iTarget;
		gameObject.GetComponent<TweenPosition>().callWhenFinished = iFunName;
	}

	public virtual void Move(GameObject iTarget, string iFunName, Vector3 iStartPos, Vector3 iEndPos)
	{
		gameObject.transform.localPosition = iStartPos;
		Move(iTarget, iFunName, iEndPos);
	}
	
	public virtual void  OnVisible()
	{
		// This is the finish callback named by UnShow(), so the object is hidden only after it has
		// slid out.
		gameObject.SetActive(false);
	}
	
	public virtual void  Show()
	{
		MGameSys.Self.mMaskObj.SetActive(true);
		Show( gameObject , "ShowFinish");
	}
	
	public virtual void  Show(GameObject iObj, string iFuntionName)
	{
		// Starting from the current position lets a call made mid-slide continue from where the
		// panel is.
		Move(iObj , iFuntionName , transform.localPosition , mOrinPos);
		gameObject.SetActive(true);
	}
	
	public virtual void  UnShow()
	{
		MGameSys.Self.mMaskObj.SetActive(true);
		Move(gameObject , "OnVisible" , mHidePos);
	}
	
	public virtual void  UnShow(bool iIsVisible)
	{
		// True slides out but leaves the object active and the mask untouched; false goes through
		// UnShow().
		if(iIsVisible)
		{
			Move(gameObject , null , mHidePos);
		}
		else
		{
			UnShow();
		}
	}
	
	public Vector3 HidePos
	{
		get { return mHidePos; }
		set { mHidePos = value; 
			// Setting the property also passes the value to LocalPostion on this component.
			this.LocalPostion(mHidePos);}
	}
	
	public void RePos()
	{
		// Reapplies the stored hide position through the setter, then deactivates the object.
		HidePos = mHidePos;
		
		gameObject.SetActive(false);
	}
	
	public virtual void  ShowFinish()
	{

	}

	/// <summary>
	/// Finds the panel's parts once it is built; TPanelManager calls it.
	/// </summary>
	public virtual void Init()
	{
	}

	public virtual void Free()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// The component T on the child of iComp at iPath.
	/// </summary>
	public static T GetComponent<T>(Component iComp, string iPath) where T : Component
	{
		return iComp.GetComponent<T>(iPath);
	}

	public static T GetComponent<T>(GameObject iObj, string iPath) where T : Component
	{
		return iObj.GetComponent<T>(iPath);
	}
}

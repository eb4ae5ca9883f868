/*
 * Runs a vertical list inside a draggable panel: it keeps active only the rows inside a
 * world-space area, moves a scrollbar thumb to follow the panel's y, and slides rows sideways with
 * staggered tweens. AutoSet must run before Update does anything useful, since it captures the
 * panel's first clip range and position, restores them on each call, and derives the scroll limits
 * and bar sizes. mUpLimit is the panel's starting y, and mDownLimit adds one mSpacing per row
 * beyond mPageCount.
 */
using UnityEngine;

public class MDragUI:MonoBehaviour
{
	public UIDragPanelContents[] mDragContentAy;
	
	public UIDraggablePanel mDragPanel;
	public float mUpLimit = 168.0f;
	public float mDownLimit = 0.0f;
	public float mSpacing = 130;
	public int mPageCount = 5;
	
	public UISlicedSprite mScrollPic;
	public UISlicedSprite mScrollBg;
		
	/// <summary>
	/// World-space area from x -1 to 7 and y -1 to 1; RangeShow keeps a row active only inside it
	/// and below a further y cutoff.
	/// </summary>
	Rect mLimitArea = new Rect(-1f,-1f,8f,2f);	

	float mScrollPosY;
	float mScaleY;
	float mPanelWidth;
	float mScrollBgPosY;
	
	bool mIsFirstInit = true;
	
	public Vector4 mDragPanelRang;
	
	Vector3 mDragPanelLoc;

    public UISlicedSprite background
    {
		get{ return mScrollBg; }
        set
        {
			if(mScrollBg != value)
				mScrollBg = value;
        }
    }
	
    public UISlicedSprite foreground
    {
		get{ return mScrollPic; }
        set
        {
			if(mScrollPic != value)
				mScrollPic = value;
        }
    }

	public void Update()
	{
		if(mDragPanel == null) return;

		// Outside the scroll range the thumb is pinned to the top or bottom and row visibility is
		// not updated.
		if(mDragPanel.transform.localPosition.y < mUpLimit)
		{
			if(mScrollPic != null && mScrollPic.enabled == true)
				mScrollPic.cachedTransform.localPosition = new Vector3(mPanelWidth/2 - 20,mScrollPosY, 0);
			return ;
		}

		if(mDragPanel.transform.localPosition.y > mDownLimit)
		{
			if(mScrollPic != null && mScrollPic.enabled == true)
				mScrollPic.cachedTransform.localPosition = new Vector3(mPanelWidth/2 - 20,mScrollPosY - (mDownLimit - mUpLimit) / mSpacing * mScaleY, 0);
			return ;
		}
		
		
		RangeShow();
	}
	
	
	public void AutoSet()
	{
		if(mIsFirstInit == true)
		{
			// Captured only on the first call, so later calls put the panel back where it first
			// was, undoing any scroll.
			mDragPanelRang = mDragPanel.GetComponent<UIPanel>().clipRange;
			mDragPanelLoc = mDragPanel.GetComponent<UIPanel>().transform.localPosition;
			mIsFirstInit = false;
		}
		
		mDragPanel.LocalPostion(mDragPanelLoc);
		mDragPanel.GetComponent<UIPanel>().clipRange = mDragPanelRang;
		
		mUpLimit = mDragPanel.transform.localPosition.y;
		
		if(mDragContentAy != null)
		{
			// E.g. 8 rows, 5 per page, spacing 130, start y 168: mDownLimit = 168 + 390 = 558.
			mDownLimit = mUpLimit + mSpacing * (mDragContentAy.Length - mPageCount);
		}
		
		if(mScrollBg != null)
		{
			mScrollBg.transform.localScale = new Vector3(14.0f , mDragPanel.GetComponent<UIPanel>().clipRange.w , 0);
		}

		if(mDragPanel != null)
		{
			mPanelWidth = mDragPanel.GetComponent<UIPanel>().clipRange.z;
			if(mDragContentAy.Length > mPageCount)
			{
				// Each row gets an equal share of the clip height and the thumb is one page tall;
				// e.g. height 650 and 10 rows give 65 per row and a thumb of 325, placed 162.5
				// above the bar's y.
				mScaleY = mDragPanel.GetComponent<UIPanel>().clipRange.w / mDragContentAy.Length;
				mScrollBgPosY = mDragPanel.GetComponent<UIPanel>().transform.localPosition.y + mDragPanel.GetComponent<UIPanel>().clipRange.y;
				mScrollPosY = mScrollBgPosY + (mDragPanel.GetComponent<UIPanel>().clipRange.w - mScaleY*mPageCount) / 2;
				
				if(mScrollPic != null)
				{
					mScrollPic.transform.localScale = new Vector3(14, mScaleY * mPageCount, 0);
					mScrollPic.transform.localPosition = new Vector3( mPanelWidth/2 - 20 , mScrollPosY , 0);
				}
				
				if(mScrollBg != null)
				{
					mScrollBg.transform.localPosition = new Vector3(mPanelWidth/2 - 20 , mScrollBgPosY , 0);
				}
			}
		}
	}
	
	public void RangeShow()
	{
		if(mDragContentAy == null)
			return ;
		for(int i = 0 ; i < mDragContentAy.Length ; i++)
		{			
			// Null entries are skipped and left untouched.
			if(mDragContentAy[i] == null)
				continue;
			
			if(mLimitArea.Contains(mDragContentAy[i].transform.position) == true && mDragContentAy[i].enabled == true)
			{			
				// A row inside the area stays active only if it is enabled and below this y; every
				// other row is deactivated.
				if( mDragContentAy[i].transform.position.y < 0.5713031f)
				{									
					mDragContentAy[i].gameObject.SetActive(true);
					continue;
				}
			}
			
			
			mDragContentAy[i].gameObject.SetActive(false);
		}
		
		if(mScrollPic != null && mScrollPic.enabled == true)
		{
			// Moves the thumb down by mScaleY for each mSpacing scrolled from the starting y.
			mScrollPic.cachedTransform.localPosition = new Vector3(mPanelWidth/2 - 20, mScrollPosY  - (mDragPanel.GetComponent<UIPanel>().transform.localPosition.y - mUpLimit) / mSpacing * mScaleY, 0);
		}
	}
	
	/// <summary>
	/// Refreshes row visibility first, so only rows now active are tweened; the rest jump straight
	/// to iToX.
	/// </summary>
	public void FlyIn(float iToX , GameObject iObj , string iFunName)
	{
		RangeShow();
		
		mDragPanel.enabled = false;
		
		int aCount = mDragContentAy.Length;
		int aRealCount = 0;
		int aIdx = 0;
		for(int i = 0; i < aCount ; i++)
		{
			if(
				mDragContentAy[i].gameObject.activeSelf 
				)
			{
				// Each active row takes 0.05 s longer than the one before; e.g. the third takes
				// 0.4 s.
				TweenPosition.Begin(mDragContentAy[i].gameObject, 0.3f + aRealCount*0.05f, new Vector3(iToX , mDragContentAy[i].transform.localPosition.y , mDragContentAy[i].transform.localPosition.z));
				TweenPosition aTt = mDragContentAy[i].GetComponent<TweenPosition>() ;
				aTt.method = UITweener.Method.EaseInOut;			
			
				aIdx = i;
				aRealCount++;
			}
			else
			{
				mDragContentAy[i].LocalPostion(new Vector3(iToX , mDragContentAy[i].transform.localPosition.y , mDragContentAy[i].transform.localPosition.z));			
			}
		}

		// The callback sits on the last active row, the slowest one; with no active row there is
		// no tween to carry it.
		if(aRealCount > 0)
		{
			TweenPosition aT = mDragContentAy[aIdx].GetComponent<TweenPosition>();
			aT.eventReceiver = iObj;
			aT.callWhenFinished = iFunName;
		}
		
		mDragPanel.enabled = true;
		
		// The scrollbar sprites are enabled only when the rows exceed one page.
		if(mDragContentAy.Length > mPageCount)
		{
			if(mScrollPic != null)
			{
				mScrollPic.enabled = true;
			}
			
			if(mScrollBg != null)
			{
				mScrollBg.enabled = true;
			}
		}
	}
	
	public void FlyIn(float iToX)
	{
		FlyIn(iToX , null , string.Empty);
	}
	
	/// <summary>
	/// Same slide as FlyIn, without refreshing visibility or enabling the scrollbar.
	/// </summary>
	public void FlyOut(float iToX , GameObject iObj , string iFunName)
	{
		mDragPanel.enabled = false;
		int aCount = mDragContentAy.Length;
		int aRealCount = 0;
		int aIdx = 0;
		for(int i = 0; i < aCount ; i++)
		{
			if(
				mDragContentAy[i].gameObject.activeSelf 
				)
			{
				TweenPosition.Begin(mDragContentAy[i].gameObject, 0.3f + aRealCount*0.05f, new Vector3(iToX , mDragContentAy[i].transform.localPosition.y , mDragContentAy[i].transform.localPosition.z));
				TweenPosition aTt = mDragContentAy[i].GetComponent<TweenPosition>() ;
				aTt.method = UITweener.Method.EaseInOut;
			
				aIdx = i;
				aRealCount++;
			}
			else
			{
				mDragContentAy[i].LocalPostion(new Vector3(iToX , mDragContentAy[i].transform.localPosition.y , mDragContentAy[i].transform.localPosition.z));
			}
		}
		
		mDragPanel.enabled = true;
		
		if(aRealCount > 0)
		{
			TweenPosition aT = mDragContentAy[aIdx].GetComponent<TweenPosition>();
			aT.eventReceiver = iObj;
			aT.callWhenFinished = iFunName;
		}
	}
	
	public void FlyOut(float iToX)
	{
		FlyOut(iToX , null , string.Empty);
	}
}

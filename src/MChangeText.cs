/*
 * Cycles a UILabel between two text entries, fading each in and out over its ShowTime after its
 * DelyTime. Init must run before Update or SetContent, since it fetches the label and creates the
 * two slots; SetContent fills them and restarts from the first.
 */
using UnityEngine;

public struct TTextContent
{
	public TTextContent(Color iColor, string iText, float iShowTime, float iDelyTime)
	{
		WordColor = iColor;
		Text = iText;
		ShowTime = iShowTime;
		DelyTime = iDelyTime;
	}
	
	public Color WordColor;
	public string Text;
	public float ShowTime;
	public float DelyTime;
}

public class MChangeText:MonoBehaviour
{
	public UILabel mLabel;
	
	TTextContent[] mShowAy;
	
	float mTimeCount;
	
	int mNowIdx;
	
	public void Init()
	{
		mLabel = GetComponent<UILabel>();

		mLabel.alpha = 0;
		
		mShowAy = new TTextContent[2]; 
		
		mShowAy[0] = new TTextContent(Color.black , string.Empty , 0.0f, 0.0f);
		mShowAy[1] = new TTextContent(Color.black , string.Empty , 0.0f, 0.0f);
	}
	
	void Update()
	{
		if(mShowAy == null)
			return ;
		
		// Init leaves ShowTime at zero, which stops the cycle here and keeps the division below
		// off zero.
		if(mShowAy[mNowIdx].ShowTime == 0)
			return ;
		
		mTimeCount += Time.deltaTime;
			
		// aTime runs from 0 to 4 across ShowTime, so alpha rises to 2 and falls back; e.g.
		// ShowTime 2, DelyTime 0: at 0.5 s aTime is 1, at 1.5 s it is 3, alpha 1 both times.
		float aTime = (mTimeCount - mShowAy[mNowIdx].DelyTime) * 4 / mShowAy[mNowIdx].ShowTime;
		
		if(aTime > 2)
		{
			mLabel.alpha = 4 - aTime;
		}
		else
		{
			mLabel.alpha = aTime;
		}
		
		// After delay plus show time, move to the next slot, wrapping to 0, and load its text at
		// alpha 0.
		if(mTimeCount > mShowAy[mNowIdx].ShowTime + mShowAy[mNowIdx].DelyTime)
		{
			mNowIdx ++;
			if(mNowIdx >= mShowAy.Length)
			{
				mNowIdx = 0;
			}
			
			mTimeCount = 0;
			
			mLabel.gameObject.SetActive(false);
				
				mLabel.text = mShowAy[mNowIdx].Text;
				mLabel.color = mShowAy[mNowIdx].WordColor;
				mLabel.alpha = 0;
		
			mLabel.gameObject.SetActive(true);
		}
	}

	public void SetContent(TTextContent iShow1, TTextContent iShow2)
	{
		mShowAy[0] = iShow1;
		mShowAy[1] = iShow2;
		mNowIdx = 0;
		mTimeCount = 0;
		
		mLabel.text = iShow1.Text;
		mLabel.color = iShow1.WordColor;
		mLabel.alpha = 0;
	}
}

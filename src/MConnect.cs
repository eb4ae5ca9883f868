/*
 * Connection overlay that counts open requests, shows its spinner and text 1.5 seconds after
 * appearing, and times connection attempts. Open and Close change the counter and visibility;
 * Update runs a timeout that calls ConnectFail, a 5-second delay after LinkFail, and a 3-second
 * delay after HavePlayerFail that calls GSocket.HandleAfterLink. ConnectFail retries by
 * reconnecting and, after three failures, shows an info box chosen by a server status code that
 * Poster fetches over HTTP. Init must run first, as it locates the child objects.
 */
using UnityEngine;
using System.Collections;

public class MConnect:MonoBehaviour
{
	/// <summary>
	/// Normal timeout in seconds; the longer limit below is set by HavePlayerFail.
	/// </summary>
	const float cLimitTime = 10.0f;
	const float cLimtHavePlayerTime = 20.0f;
	
	float mLimtTime = cLimtHavePlayerTime;
	
	BoxCollider mBox;
	UISprite mBackObj;

	TextMesh mTitle;
	TextMesh mContent;

	UIPanel mPanel;
	
	/// <summary>
	/// Net count of Open(true) minus Open(false) calls; the overlay hides when it falls back to
	/// zero.
	/// </summary>
	int mCount;
	
	float mTimeCount;
	
	/// <summary>
	/// Kind passed to Open; only kind 0 reaches the timers in Update.
	/// </summary>
	int mKind=0;
	
	bool mLinkFailFlag;
	float mLinkTime;
	
	bool mHaveFriendFailFlag;
	float mHaveFriendTime;
	
	int mFailCount;
	
	GameObject mConnectObj;
	GameObject mTurnObj;
	GameObject mWordObj;
	
	float mTimeCount2;
	
	/// <summary>
	/// Server status from Poster; Init, Open and Close reset it to 1.
	/// </summary>
	int mSeverKind;
	
	void Update()
	{
		if( gameObject.activeSelf)
		{
			mTimeCount2 += Time.deltaTime;
			
			// The spinner parts appear only after 1.5 seconds, so short waits show nothing but the
			// panel.
			if(mTimeCount2 > 1.5f && mConnectObj.activeSelf == false)
			{
				mConnectObj.SetActive(true);
				mTurnObj.SetActive(true);
				mWordObj.SetActive(true);
			}
		}
		
		
		// Any other kind skips the timeout and both delayed failures.
		if(mKind != 0)
		{
			return;
		}

		if(gameObject.activeSelf == true)
		{
			mTimeCount += Time.deltaTime;
			
			// From 6 seconds the title counts up from 1; e.g. at 7.3 s it reads "Connecting...2".
			if(mTitle != null && mTimeCount >= 6.0f)
			{
				mTitle.text = ("Connecting..." + (int)(mTimeCount - 5.0f)).ToHtmlColor("#000000FF");						
			}
			
			if(mTimeCount > mLimtTime)
			{
				ConnectFail();
			}
		}
		
		if(mLinkFailFlag)
		{
			mLinkTime += Time.deltaTime;
			// Started by LinkFail; this runs even while the overlay is inactive, as long as the
			// kind is 0.
			if(mLinkTime > 5.0f)
			{
				ConnectFail(TUITextManager.Self.GetUIText(200063));
			}
		}
		
		if(mHaveFriendFailFlag)
		{
			mHaveFriendTime += Time.deltaTime;
			
			if(mHaveFriendTime > 3.0f)
			{
				// After 3 seconds the timeout returns to the normal 10 seconds and the deferred
				// link handling runs.
				mLimtTime = cLimitTime;
				mHaveFriendFailFlag = false;
				mHaveFriendTime = 0;
				
				
				GSocket.HandleAfterLink();
			}
		}
	}

	public void Init()
	{
		mLimtTime = cLimitTime;
		
		mPanel = GetComponent<UIPanel>();
		mBackObj = this.GetComponent<UISprite>("Bg/BlackFrame");
		mBackObj.AddComponent<BoxCollider>();
		
		// The collider covers a 1000 by 1000 area, so input there lands on this overlay.
		mBox = this.AddComponent<BoxCollider>();
		
		mBox.size = new Vector3(1000 , 1000 , 1);

		mTitle = this.GetComponent<TextMesh>("Word/Word_1");
		TDynamicTextManager.Self.AddFont(mTitle);
		
		mContent = this.GetComponent<TextMesh>("Word/Word_2");
		TDynamicTextManager.Self.AddFont(mContent);
		
		MLoadUI.Self.SetFlower(this.FindChild("Turn/LoadTurn").gameObject);
		
		mConnectObj = this.FindChild("Connecting").gameObject;
		mTurnObj = this.FindChild("Turn").gameObject;
		mWordObj = this.FindChild("Word").gameObject;
		
		mSeverKind = 1;
	}
	
	public void Free()
	{
		Destroy(gameObject);
	}
		
	public void Open(bool iVisible, int iKind)
	{
		// Kind 2 is ignored entirely at quality level 1; otherwise it gets no new title.
		if(iKind == 2)
		{
			if(QualitySettings.GetQualityLevel() == 1)
				return ;
		}
		
		mKind=iKind;
		
		mTimeCount = 0;
		
		if(iKind == 0)
		{
			ChangeTitle("Connecting...", TUITextManager.Self.GetUIText(200064));
		}
		else if(mKind == 1)
		{
			ChangeTitle("Building.....", TUITextManager.Self.GetUIText(200062));
		}
		else if(mKind == 3)
		{
			ChangeTitle("Connecting.....", TUITextManager.Self.GetUIText(200165));			
		}
		
		if(iVisible == true)
		{
			mCount++;
		}
		else
		{
			mCount--;
		}
		
		// The overlay hides only when the last request closes; the spinner parts and the
		// 1.5-second timer are reset with it.
		if(mCount == 0 && iVisible == false)
		{
			gameObject.SetActive(iVisible);
			
			mConnectObj.gameObject.SetActive(false);
			mTurnObj.gameObject.SetActive(false);
			mWordObj.gameObject.SetActive(false);
			
			mTimeCount2 = 0;
			
			mSeverKind = 1;
		}
		else if(iVisible == true)
		{
			gameObject.SetActive(iVisible);
		}
		
		// Keeps extra Open(false) calls from leaving the count below 1 when shown; e.g. -2 becomes
		// -1 on Open(true), then 1.
		if(iVisible == true && mCount <= 0)
		{
			mCount = 1;
		}
		
		mPanel.Refresh();

		SetBack();
	}
	
	void ChangeTitle(string iTitle, string iContent)
	{
		mTitle.text = iTitle.ToHtmlColor("#000000FF");
		mContent.text = iContent.ToHtmlColor("#FFFFFFFF");
	}
	
	void SetBack()
	{
	  mBackObj.alpha = 0;
	}
	
	public void Close()
	{
		// Close drops all outstanding requests at once, unlike Open(false).
		mSeverKind = 1;
		
		mConnectObj.gameObject.SetActive(false);
		mTurnObj.gameObject.SetActive(false);
		mWordObj.gameObject.SetActive(false);
		
		gameObject.SetActive(false);
		mCount=0;
		mTimeCount = 0;
		
		mFailCount = 0;
		
		mTimeCount2 =0;
	}
	
	void ToLogin()
	{
		GSocket.Disconnect();
		
		MGameSys.DoStartCoroutine(MMapChanSys.Self.ToLogin());
	}
	
	void ReConnect()
	{
		// Reopening with kind 0 adds to the count and restarts the timeout before the new attempt.
		GSocket.Clear();
		Open(true, 0);
		GSocket.ReConnect();
	}
	
	public void ConnectFail()
	{
		ConnectFail(TUITextManager.Self.GetUIText(200090));
	}
	
	public void ConnectFail(string iContent)
	{
		// mFailCount is cleared only in Close, so it spans consecutive retries until the box is
		// shown.
		mFailCount ++;
		mLinkFailFlag = false;
		mLinkTime = 0;
		
		mTimeCount = 0;
		
		GSocket.Disconnect();
		// The first three failures retry quietly. The fourth shows a box whose message depends on
		// the server status fetched by Poster, which is still running, so the status from an
		// earlier fetch is used. Poster runs on MGameSys, as Close below hides this object.
		if(mFailCount > 3)
		{
			MGameSys.DoStartCoroutine(Poster());
			
			// Status 1 shows the given message; 0 shows text 200530; 2 and any other value show
			// text 200529.
			if(mSeverKind == 1)
			{
				MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn ,
				TUITextManager.Self.GetUIText(100005),
				string.Empty,
				TUITextManager.Self.GetUIText(100005),
				iContent,
				new TOnEvent(ReConnect),
				null , true , true , true , string.Empty, null));
			}
			else if(mSeverKind == 0)
			{
				MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn , 
				TUITextManager.Self.GetUIText(100005),
				string.Empty,
				TUITextManager.Self.GetUIText(100005),
				TUITextManager.Self.GetUIText(200530),
				new TOnEvent(ReConnect),
				null , true , true , true , string.Empty, null));						
			}
			else if(mSeverKind == 2)
			{
				MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn , 
				TUITextManager.Self.GetUIText(100005),
				string.Empty,
				TUITextManager.Self.GetUIText(100005),
				TUITextManager.Self.GetUIText(200529),
				new TOnEvent(ReConnect),
				null , true , true , true , string.Empty, null));		
			}
			else
			{
				MInfoBox.Self.ShowBox(new TInfoBoxData(eBoxType.OnlyBtn , 
				TUITextManager.Self.GetUIText(100005),
				string.Empty,
				TUITextManager.Self.GetUIText(100005),
				TUITextManager.Self.GetUIText(200529),
				new TOnEvent(ReConnect),
				null , true , true , true , string.Empty, null));		
			}
		
			Close();
		}
		else
		{
			 ReConnect();
		}
	}
	
	public void LinkFail()
	{
		mLinkTime = 0;
		mLinkFailFlag = true;
	}
	
	public void HavePlayerFail()
	{
		// Shows the overlay with the longer 20-second limit and starts the 3-second delay handled
		// in Update.
		GSocket.Clear();
		Open(true, 0);
		mHaveFriendFailFlag = true;
		mHaveFriendTime = 0;
		
		mLimtTime = cLimtHavePlayerTime;
	}
	
	/// <summary>
	/// Fetches the server status; on a request error, a body containing "Error" or an empty body,
	/// mSeverKind keeps its previous value.
	/// </summary>
	public IEnumerator Poster()
	{
		string aUrl = CSystem.ServerStatusURL;
		Debug.Log(aUrl);
        WWW aWWW =new WWW(aUrl);
			 
		 yield return aWWW;
		 
		 if (aWWW.error!=null && aWWW.error != string.Empty)
		 {
			Debug.Log(aWWW.url);
		   string aError=aWWW.error;
			Debug.Log(aError);
		   
			try
			{
				aWWW.Dispose();
			}
			catch
			{
			}
		   
		   yield break;
		 }
		 
		if(aWWW.text.Contains("Error") == true || aWWW.text == string.Empty)
		{
			aWWW.Dispose();
			yield break;
		}	
		
		if(aWWW.text == string.Empty)
		{
			  yield break;
		}
		
		try
		{
			// A body that fails to parse also leaves the previous value.
			mSeverKind = aWWW.text.ToInt();
		}
		catch
		{
		}
		aWWW.Dispose();
	}
}

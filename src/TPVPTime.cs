using UnityEngine;

/// <summary>
/// The PVP countdowns: the seconds to the next PVP award (mAwardSec) and to the next challenge
/// (mCDSecond), shown on the lobby's PVP button.
/// </summary>
public class TPVPTime
{
	public static double mAwardSec;
	public static float mCDSecond;

	public void Update()
	{
		mAwardSec = mAwardSec > Time.deltaTime ? mAwardSec - Time.deltaTime : 0;
		mCDSecond = mCDSecond > Time.deltaTime ? mCDSecond - Time.deltaTime : 0;
		if (TMainUIManger.Self != null && TMainUIManger.Self.mUI != null && TMainUIManger.Self.mUI.mPVPBtnEvent.gameObject.activeSelf)
			TMainUIManger.Self.mUI.SetPVPCDTime((byte)(mCDSecond / 60), (byte)(mCDSecond % 60));
	}
}

using System;
using UnityEngine;

/// <summary>
/// Energy comes back one point each cEnergySecond seconds while it is below the maximum;
/// mNowShowTime is the time left to the next point.
/// </summary>
public class TEngeryTime
{
	public const int cEnergySecond = 300;

	public TimeSpan mNowShowTime = TimeSpan.FromSeconds(cEnergySecond);

	public void Update()
	{
		if (GManData.mPlayer.Energy >= GManData.mPlayer.MaxEnergy)
		{
			mNowShowTime = TimeSpan.FromSeconds(cEnergySecond);
			return;
		}
		mNowShowTime -= TimeSpan.FromSeconds(Time.deltaTime);
		if (mNowShowTime <= TimeSpan.Zero)
		{
			GManData.mPlayer.Energy++;
			mNowShowTime += TimeSpan.FromSeconds(cEnergySecond);
		}
	}
}

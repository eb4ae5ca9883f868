/// <summary>
/// The world boss's times: it is open from 12:00 and from 20:00, half an hour each, by the
/// server's clock.
/// </summary>
public class TBossTime
{
	public static bool sIsOpen;

	public void Update()
	{
		System.DateTime aNow = GManData.mSeverTime.DotNETDateTime;
		sIsOpen = (aNow.Hour == 12 || aNow.Hour == 20) && aNow.Minute < 30;
	}
}

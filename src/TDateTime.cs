using System;

/// <summary>
/// A moment as the server tells it.
/// </summary>
public struct TDateTime
{
	public DateTime DotNETDateTime;

	public TDateTime(DateTime iTime)
	{
		DotNETDateTime = iTime;
	}

	public void AddSeconds(double iSeconds)
	{
		DotNETDateTime = DotNETDateTime.AddSeconds(iSeconds);
	}
}

using System;

/// <summary>
/// Small conversions.
/// </summary>
public static class GTool
{
	/// <summary>
	/// Seconds since 1970-01-01 (UTC) as a local time.
	/// </summary>
	public static DateTime ConverDateTime(long iSeconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(iSeconds).LocalDateTime;
	}
}

using System;

/// <summary>
/// The device clock as time since the Unix epoch (UTC).
/// </summary>
public static class CurrentTime
{
	public static double GetCurrentTimeInSeconds()
	{
		return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
	}

	public static float GetCurrentTimeInDays()
	{
		return (float)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays;
	}
}

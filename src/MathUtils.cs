/// <summary>
/// Converts between time units: 2 hours gives 7200 seconds and 1 day gives 86400.
/// </summary>
public static class MathUtils
{
	public static float HoursToSeconds(float hours)
	{
		return hours * 3600f;
	}

	public static float DaysToSeconds(float days)
	{
		return days * 86400f;
	}

	public static float SecondsToMinutes(float seconds)
	{
		return seconds / 60f;
	}
}

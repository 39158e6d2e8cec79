/// <summary>
/// Three times of day: day, dusk and night.
/// </summary>
public enum eTimeOfDay
{
	DAY,
	DUSK,
	NIGHT
}

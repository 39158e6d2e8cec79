/// <summary>
/// A result of gold, silver or failed, in that order.
/// </summary>
public enum eModeResult
{
	GOLD,
	SILVER,
	FAILED
}

/// <summary>
/// The four soldier stats: health, accuracy, speed and reload.
/// </summary>
public enum eSoldierStat
{
	HEALTH,
	ACCURACY,
	SPEED,
	RELOAD
}

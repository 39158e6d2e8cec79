/// <summary>
/// The mission modes. MissionSpecController keeps one spec per value, so there are six (0 to 5).
/// </summary>
public enum eMode
{
	EXTERMINATION,
	RESCUE,
	REPAIR,
	PROTECTION,
	ESCORT,
	SURVIVAL
}

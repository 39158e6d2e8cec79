using UnityEngine;

/// <summary>
/// Gold for side missions: a side mission created takes the whole gold in the pot.
/// </summary>
public class ZomberryPot : SideMissionPot
{
	private static ZomberryPot g_instance = null;
	public static ZomberryPot Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public int GetSideMissionReward()
	{
		return TakeFromPot();
	}
}

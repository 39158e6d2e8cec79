using UnityEngine;

/// <summary>
/// Research points for side missions: a side mission created gives its authored points plus the
/// whole points in the pot, which it takes out.
/// </summary>
public class ResearchPot : SideMissionPot
{
	private static ResearchPot g_instance = null;
	public static ResearchPot Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public int GetSideMissionReward(int authoredPoints)
	{
		return authoredPoints + TakeFromPot();
	}
}

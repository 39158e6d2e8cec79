using UnityEngine;

/// <summary>
/// Finds the tower locations (the GlobeTowerLocationData below this object) by location id.
/// </summary>
public class TowerLocationDataController : MonoBehaviour
{
	private GlobeTowerLocationData[] m_towers;

	private static TowerLocationDataController g_instance = null;
	public static TowerLocationDataController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
		m_towers = GetComponentsInChildren<GlobeTowerLocationData>(true);
	}

	public GlobeTowerLocationData GetTowerLocation(int locationID)
	{
		foreach (GlobeTowerLocationData tower in m_towers)
		{
			if (tower.m_locationID == locationID)
			{
				return tower;
			}
		}
		return null;
	}
}

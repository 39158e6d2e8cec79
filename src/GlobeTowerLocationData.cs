using UnityEngine;

/// <summary>
/// A globe location that holds a tower.
/// </summary>
public class GlobeTowerLocationData : MonoBehaviour
{
	public int m_locationID = 0;
	public GameObject m_tower;

	public GameObject GetTower()
	{
		return m_tower;
	}
}

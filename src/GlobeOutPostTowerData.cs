using UnityEngine;

/// <summary>
/// An outpost tower and the squad stationed there.
/// </summary>
public class GlobeOutPostTowerData : MonoBehaviour
{
	public string m_squadName = string.Empty;

	public string GetSquadName()
	{
		return m_squadName;
	}
}

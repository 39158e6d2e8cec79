using UnityEngine;

/// <summary>
/// A weapon or item, a child of EquipmentDatabase and known by its object's name.
/// </summary>
public class Equipment : MonoBehaviour
{
	public enum eType
	{
		PRIMARY,
		SECONDARY
	}

	public eType m_type;
	public bool m_owned = false;
	public int m_level = 0;
	public int[] m_upgradeCosts = new int[0];	// research points to go from each level to the next
	public float m_expiryDay = -1f;				// CurrentTime day the item is lost on; -1 never

	public void SetExpiration(float days)
	{
		m_expiryDay = CurrentTime.GetCurrentTimeInDays() + days;
	}

	public bool IsOwned()
	{
		return m_owned && (m_expiryDay < 0f || CurrentTime.GetCurrentTimeInDays() < m_expiryDay);
	}

	public bool IsUpgradable()
	{
		return IsOwned() && m_level < m_upgradeCosts.Length;
	}

	public int GetUpgradeCost()
	{
		return m_upgradeCosts[m_level];
	}
}

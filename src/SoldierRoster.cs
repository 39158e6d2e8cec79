using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's soldiers (its SoldierData children) and the recruits on offer.
/// </summary>
public class SoldierRoster : MonoBehaviour
{
	public enum Location
	{
		BASE,
		HELICOPTER,
		OUTPOST
	}

	public List<SoldierData> m_soldiers = new List<SoldierData>();
	public GameObject m_soldierPrefab;
	public List<int> m_recruitLevels = new List<int>();
	public List<int> m_premiumRecruitLevels = new List<int>();
	public int[] m_recruitCosts = new int[] { 0 };		// credits to recruit a soldier of each level

	private static SoldierRoster g_instance = null;
	public static SoldierRoster Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	/// <summary>
	/// A new soldier of the given level and XP, with the next free ID, under the roster.
	/// </summary>
	public SoldierData CreateNewSoldier(int level, int xp)
	{
		int id = 0;
		foreach (SoldierData other in m_soldiers)
		{
			id = Mathf.Max(id, other.GetID() + 1);
		}

		GameObject go = Instantiate(m_soldierPrefab) as GameObject;
		go.name = "Soldier" + id;
		go.transform.parent = transform;
		SoldierData soldier = go.GetComponent<SoldierData>();
		soldier.m_id = id;
		soldier.m_name = "Soldier " + (id + 1);
		soldier.m_level = level;
		soldier.m_xp = xp;
		m_soldiers.Add(soldier);
		return soldier;
	}

	public List<int> GetAvailableRecruits()
	{
		return m_recruitLevels;
	}

	public List<int> GetAvailablePremiumRecruits()
	{
		return m_premiumRecruitLevels;
	}

	public int GetCostToRecruitLevel(int level)
	{
		return m_recruitCosts[level];
	}

	public void SoldierKilled(SoldierData soldier)
	{
		m_soldiers.Remove(soldier);
		Destroy(soldier.gameObject);
	}
}

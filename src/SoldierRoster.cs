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

	private int m_nextID = 0;	// above every ID given or killed, so none is given twice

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
		int id = m_nextID;
		foreach (SoldierData other in m_soldiers)
		{
			id = Mathf.Max(id, other.GetID() + 1);
		}
		m_nextID = id + 1;

		SoldierData soldier = AddSoldier(id);
		soldier.m_level = level;
		soldier.m_xp = xp;
		return soldier;
	}

	private SoldierData AddSoldier(int id)
	{
		GameObject go = Instantiate(m_soldierPrefab) as GameObject;
		go.name = "Soldier" + id;
		go.transform.parent = transform;
		SoldierData soldier = go.GetComponent<SoldierData>();
		soldier.m_id = id;
		soldier.m_name = "Soldier " + (id + 1);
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
		m_nextID = Mathf.Max(m_nextID, soldier.GetID() + 1);
		Destroy(soldier.gameObject);
	}

	private void OnSaveProfile(SaveProfileUtil profile)
	{
		int count = m_soldiers.Count;
		profile.SerialiseValue("m_nextID", ref m_nextID);
		profile.SerialiseValue("m_numSoldiers", ref count);
		for (int i = 0; i < count; i++)
		{
			int id = m_soldiers[i].GetID();
			profile.SerialiseValue("m_soldier" + i, ref id);
		}
	}

	/// <summary>
	/// Holds the saved soldiers: the others are removed, missing ones are made from the prefab before
	/// the load reaches the roster's children, which then read their own data.
	/// </summary>
	private void OnLoadProfile(LoadProfileUtil profile)
	{
		int count = 0;
		profile.SerialiseValue("m_numSoldiers", ref count);
		List<int> ids = new List<int>();
		for (int i = 0; i < count; i++)
		{
			int id = 0;
			profile.SerialiseValue("m_soldier" + i, ref id);
			ids.Add(id);
		}
		foreach (SoldierData soldier in m_soldiers.ToArray())
		{
			if (!ids.Remove(soldier.GetID()))
			{
				SoldierKilled(soldier);
			}
		}
		ids.ForEach(id => AddSoldier(id));
		profile.SerialiseValue("m_nextID", ref m_nextID);	// after the removals, which would raise it
	}
}

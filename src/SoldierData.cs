/*
 * Holds one soldier's identity, progress and whereabouts as fields. Spent XP is not stored; it is
 * worked out from the SoldierStat components on the children, active or not. OnSaveProfile and
 * OnLoadProfile handle the same keys in the same order, and each stat is saved under a path named
 * after its own object.
 */
using UnityEngine;

/// <summary>
/// One soldier of the roster. Its SoldierStat components sit on its children.
/// </summary>
public class SoldierData : MonoBehaviour
{
	public string m_name = "";
	public int m_id = 0;
	public int m_level = 0;						// 0-based, shown +1
	public int m_xp = 0;
	public SoldierRoster.Location m_location = SoldierRoster.Location.BASE;
	public int m_outpostLocationID = -1;		// -1 when not at an outpost
	public bool m_onMission = false;
	public bool m_premium = false;

	public string GetName()
	{
		return m_name;
	}

	public int GetID()
	{
		return m_id;
	}

	public int GetLevel()
	{
		return m_level;
	}

	/// <summary>
	/// The total XP less the cost of each stat level bought.
	/// </summary>
	public int GetAvailableXP()
	{
		// A stat at level 2 subtracts GetUpgradeCost(0) and GetUpgradeCost(1): with m_xp 100 and
		// those costs 10 and 20, the result is 70.
		int xp = m_xp;
		foreach (SoldierStat stat in GetComponentsInChildren<SoldierStat>(true))
		{
			for (int level = 0; level < stat.GetLevel(); level++)
			{
				xp -= stat.GetUpgradeCost(level);
			}
		}
		return xp;
	}

	public void AddXP(int xp)
	{
		m_xp += xp;
	}

	public SoldierRoster.Location GetLocation()
	{
		return m_location;
	}

	public int GetOutpostLocationID()
	{
		return m_outpostLocationID;
	}

	public bool IsAtOutpost()
	{
		// Decided by the ID alone, not by m_location.
		return m_outpostLocationID >= 0;
	}

	public bool IsOnMission()
	{
		return m_onMission;
	}

	public bool IsPremium()
	{
		return m_premium;
	}

	public string GetDisplayState()
	{
		// Checks run in order, so a soldier on a mission shows "On mission" wherever m_location
		// points.
		if (m_onMission)
		{
			return "On mission";
		}
		if (m_location == SoldierRoster.Location.HELICOPTER)
		{
			return "Assigned";
		}
		if (m_location == SoldierRoster.Location.OUTPOST)
		{
			return "At outpost";
		}
		return "At base";
	}

	public bool HasAvailableUpgrade()
	{
		foreach (SoldierStat stat in GetComponentsInChildren<SoldierStat>(true))
		{
			// True at the first stat that is both upgradable and affordable; with no stats the
			// result is false.
			if (stat.IsUpgradable() && stat.CanAfford())
			{
				return true;
			}
		}
		return false;
	}

	public void RemoveFromHelicopter()
	{
		m_location = SoldierRoster.Location.BASE;
	}

	private void OnSaveProfile(SaveProfileUtil profile)
	{
		// The location is saved as its number, through an int copy.
		int location = (int)m_location;
		profile.SerialiseValue("m_id", ref m_id);
		profile.SerialiseValue("m_level", ref m_level);
		profile.SerialiseValue("m_xp", ref m_xp);
		profile.SerialiseValue("m_location", ref location);
		profile.SerialiseValue("m_outpostLocationID", ref m_outpostLocationID);
		profile.SerialiseValue("m_onMission", ref m_onMission);
		profile.SerialiseValue("m_premium", ref m_premium);
		// Each stat under its own object's name, so stats using the same keys don't collide.
		foreach (SoldierStat stat in GetComponentsInChildren<SoldierStat>(true))
		{
			profile.PushPath(stat.name);
			stat.SaveToProfile(profile);
			profile.PopPath();
		}
	}

	private void OnLoadProfile(LoadProfileUtil profile)
	{
		int location = (int)m_location;
		profile.SerialiseValue("m_id", ref m_id);
		profile.SerialiseValue("m_level", ref m_level);
		profile.SerialiseValue("m_xp", ref m_xp);
		profile.SerialiseValue("m_location", ref location);
		profile.SerialiseValue("m_outpostLocationID", ref m_outpostLocationID);
		profile.SerialiseValue("m_onMission", ref m_onMission);
		profile.SerialiseValue("m_premium", ref m_premium);
		// The number read is cast back to the enum only after SerialiseValue has filled the copy.
		m_location = (SoldierRoster.Location)location;
		foreach (SoldierStat stat in GetComponentsInChildren<SoldierStat>(true))
		{
			profile.PushPath(stat.name);
			stat.LoadFromProfile(profile);
			profile.PopPath();
		}
	}
}

/*
 * Tracks one soldier stat's upgrade level, saved and loaded under the key m_level. The maximum
 * level and the upgrade cost both come from the xp curve, and upgrades are also capped by the
 * parent SoldierData's level. The parent is found in Start, so IsUpgradable and CanAfford rely on
 * Start having run.
 */
using UnityEngine;

public class SoldierStat : MonoBehaviour
{
	public eSoldierStat m_type;
	public float[] m_hoursToUpgrade = new float[] { 0.25f, 0.25f, 0.25f, 0.25f };

	public NormalisedAnimationCurve m_xpToUpgrade = new NormalisedAnimationCurve();

	private SoldierData m_parent = null;
	private SecureInt m_level = 0;				// 0 is base level ie. 1

	private void Awake()
	{
		// nothing
	}

	private void Start()
	{
		m_parent = GameObjectUtils.FindComponentInParents(transform, typeof(SoldierData)) as SoldierData;
	}

	public void SaveToProfile(SaveProfileUtil profile)
	{
		profile.SerialiseValue("m_level", ref m_level);
	}

	public void LoadFromProfile(LoadProfileUtil profile)
	{
		profile.SerialiseValue("m_level", ref m_level);
	}

	public void SetLevel(int level)
	{
		m_level = level;
	}
	public int GetLevel()
	{
		return m_level;
	}

	public float GetNormalisedLevel()
	{
		// Float division, so level 2 of a maximum of 5 gives 0.4.
		return (float)m_level / GetMaxLevel();
	}

	public int GetMaxLevel()
	{
		return (int)m_xpToUpgrade.m_maxX;
	}

	public bool IsMaxedOut()
	{
		return GetLevel() == GetMaxLevel();
	}

	public bool IsUpgradable()
	{
		if (IsMaxedOut())
		{
			return false;
		}

		int level = m_parent.GetLevel();
		// The stat cap is a third of the soldier level, but at least 2; for example, soldier level
		// 9 allows 3, while level 4 gives 1 and is raised to 2.
		int max = Mathf.Max(level / 3, 2);
		return m_level < max;
	}

	public int GetUpgradeCost()
	{
		return GetUpgradeCost(m_level);
	}

	public int GetUpgradeCost(int level)
	{
		// The curve is sampled at the given level, so the cost is for moving to the next level.
		int cost = (int)m_xpToUpgrade.Evaluate(level);
		// Integer division rounds down to a multiple of 500: 1299 becomes 1000, and anything below
		// 500 becomes 0.
		cost /= 500;
		cost *= 500;
		return cost;
	}

	public bool CanAfford()
	{
		return m_parent.GetAvailableXP() >= GetUpgradeCost();
	}

	public float GetTimeToTrain()
	{
		return -1;
	}

	public void StatUpgraded()
	{
		m_level += 1;
	}
}

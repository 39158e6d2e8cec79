/*
 * Holds zomberry costs as inspector fields behind a shared instance set in Awake. OnSaveTweaks and
 * OnLoadTweaks write and read the same keys in the same order, with one key per recruit cost
 * element.
 */
using UnityEngine;

/// <summary>
/// The game's zomberry (gold) costs, tweakable online through OnlineTweakedGameObject.
/// </summary>
public class ZomberryParams : MonoBehaviour
{
	public int m_fillHeloicopterFuelCost = 5;
	public int m_fillAccelerationBarCost = 10;
	// Premium recruit cost by position in the list (the last one for any beyond), plus a cost per level.
	public int[] m_premiumRecruitCosts = { 20, 30, 40 };
	public int m_premiumRecruitLevelCost = 10;

	private static ZomberryParams g_instance = null;
	public static ZomberryParams Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public int GetPremiumRecruitCost(int index, int level)
	{
		// Index 1 at level 2 costs 30 + 2 × 10 = 50; index 5 is clamped to the last entry and
		// costs 40; an empty list or a negative index throws.
		return m_premiumRecruitCosts[Mathf.Min(index, m_premiumRecruitCosts.Length - 1)] + level * m_premiumRecruitLevelCost;
	}

	private void OnSaveTweaks(SaveProfileUtil profile)
	{
		profile.SerialiseValue("m_fillHeloicopterFuelCost", ref m_fillHeloicopterFuelCost);
		profile.SerialiseValue("m_fillAccelerationBarCost", ref m_fillAccelerationBarCost);
		for (int i = 0; i < m_premiumRecruitCosts.Length; ++i)
		{
			// Keys run m_premiumRecruitCosts0, 1, 2 up to the current array length, so loading
			// fills only as many entries as the array already has.
			profile.SerialiseValue("m_premiumRecruitCosts" + i, ref m_premiumRecruitCosts[i]);
		}
		profile.SerialiseValue("m_premiumRecruitLevelCost", ref m_premiumRecruitLevelCost);
	}

	private void OnLoadTweaks(LoadProfileUtil profile)
	{
		profile.SerialiseValue("m_fillHeloicopterFuelCost", ref m_fillHeloicopterFuelCost);
		profile.SerialiseValue("m_fillAccelerationBarCost", ref m_fillAccelerationBarCost);
		for (int i = 0; i < m_premiumRecruitCosts.Length; ++i)
		{
			profile.SerialiseValue("m_premiumRecruitCosts" + i, ref m_premiumRecruitCosts[i]);
		}
		profile.SerialiseValue("m_premiumRecruitLevelCost", ref m_premiumRecruitLevelCost);
	}
}

using System;
using UnityEngine;

/// <summary>
/// An item being researched: a piece of equipment or a role, finishing at m_finishTime (CurrentTime
/// seconds).
/// </summary>
[Serializable]
public class Researchable
{
	public int m_researchPoints;
	public string m_itemName;
	public bool m_isEquipment;
	public int m_number;			// the item's place in its research tree
	public double m_finishTime;

	public bool IsItemEquipment()
	{
		return m_isEquipment;
	}

	public float GetRemainingTime()
	{
		return Mathf.Max((float)(m_finishTime - CurrentTime.GetCurrentTimeInSeconds()), 0f);
	}

	public string GetItemName()
	{
		return m_itemName;
	}

	public int GetResearchableNumber()
	{
		return m_number;
	}
}

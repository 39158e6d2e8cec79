using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All the equipment (its Equipment children) and the items under research.
/// </summary>
public class EquipmentDatabase : MonoBehaviour
{
	public List<Researchable> m_researchables = new List<Researchable>();

	private static EquipmentDatabase g_instance = null;
	public static EquipmentDatabase Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public Equipment FindEquipment(string name)
	{
		foreach (Equipment equipment in GetComponentsInChildren<Equipment>(true))
		{
			if (equipment.name == name)
			{
				return equipment;
			}
		}
		return null;
	}

	public bool IsOwned(string name)
	{
		Equipment equipment = FindEquipment(name);
		return equipment != null && equipment.IsOwned();
	}

	public void MakeOwned(Equipment equipment)
	{
		equipment.m_owned = true;
	}

	/// <summary>
	/// Appends the owned items of the type whose next level the player's research points pay for.
	/// </summary>
	public void GetUpgradableAndAffordableItems(Equipment.eType type, ref List<Equipment> items)
	{
		foreach (Equipment equipment in GetComponentsInChildren<Equipment>(true))
		{
			if (equipment.m_type == type && equipment.IsUpgradable() && equipment.GetUpgradeCost() <= PlayerData15.Instance().GetNumResearchPoints())
			{
				items.Add(equipment);
			}
		}
	}

	public int GetNumActiveResearchables()
	{
		return m_researchables.Count;
	}

	public Researchable GetResearchable(int index)
	{
		return m_researchables[index];
	}
}

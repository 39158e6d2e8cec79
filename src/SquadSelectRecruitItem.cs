using UnityEngine;

/// <summary>
/// A recruit offered in the squad list, with its level and cost.
/// </summary>
public class SquadSelectRecruitItem : MonoBehaviour
{
	GameObject m_soldierPrefab;
	int m_level;
	int m_cost;
	bool m_premium;
	ContinueCallback m_callback;

	public void Init(GameObject soldierPrefab, int level, int cost, bool premium, ContinueCallback callback)
	{
		m_soldierPrefab = soldierPrefab;
		m_level = level;
		m_cost = cost;
		m_premium = premium;
		m_callback = callback;

		// Levels are shown +1, as for the soldiers.
		GameObjectUtils.GetChildComponent<UILabel>(transform, "LevelLabel").text = (level + 1).ToString();
		GameObjectUtils.GetChildComponent<UILabel>(transform, "CostLabel").text = NGUIUtils.GetNiceNumber(cost);
	}

	public int GetLevel()
	{
		return m_level;
	}
}

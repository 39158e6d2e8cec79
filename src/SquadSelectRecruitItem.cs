using UnityEngine;

/// <summary>
/// A recruit offered in the squad list, with its level and cost.
/// </summary>
public class SquadSelectRecruitItem : MonoBehaviour
{
	int m_level;

	public void Init(GameObject soldierPrefab, int level, int cost, bool premium, ContinueCallback callback)
	{
		m_level = level;

		// Levels are shown +1, as for the soldiers.
		GameObjectUtils.GetChildComponent<UILabel>(transform, "LevelLabel").text = (level + 1).ToString();
		GameObjectUtils.GetChildComponent<UILabel>(transform, "CostLabel").text = NGUIUtils.GetNiceNumber(cost);
	}

	public int GetLevel()
	{
		return m_level;
	}
}

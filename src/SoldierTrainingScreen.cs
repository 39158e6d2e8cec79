using UnityEngine;

/// <summary>
/// The selected soldier's name, available XP and stats: a child per stat, named after its
/// eSoldierStat, with a LevelLabel; each stat's upgrade button buys its next level with the XP.
/// </summary>
class SoldierTrainingScreen : MonoBehaviour
{
	private SoldierData m_soldier;

	void OnTransitionToScreenStarted()
	{
		m_soldier = FrontEndStateController.Instance().GetSelectedSoldier();
		UpdateView();
	}

	void OnUpgradeHealthClicked()
	{
		Upgrade(eSoldierStat.HEALTH);
	}

	void OnUpgradeAccuracyClicked()
	{
		Upgrade(eSoldierStat.ACCURACY);
	}

	void OnUpgradeSpeedClicked()
	{
		Upgrade(eSoldierStat.SPEED);
	}

	void OnUpgradeReloadClicked()
	{
		Upgrade(eSoldierStat.RELOAD);
	}

	private void Upgrade(eSoldierStat type)
	{
		foreach (SoldierStat stat in m_soldier.GetComponentsInChildren<SoldierStat>(true))
		{
			if (stat.m_type == type && stat.IsUpgradable() && stat.CanAfford())
			{
				stat.StatUpgraded();
			}
		}
		UpdateView();
	}

	private void UpdateView()
	{
		GameObjectUtils.GetChildComponent<UILabel>(transform, "NameLabel").text = m_soldier.GetName();
		GameObjectUtils.GetChildComponent<UILabel>(transform, "XPLabel").text = m_soldier.GetAvailableXP().ToString();
		foreach (SoldierStat stat in m_soldier.GetComponentsInChildren<SoldierStat>(true))
		{
			// Levels are shown +1.
			Transform row = GameObjectUtils.FindChildTransform(transform, stat.m_type.ToString());
			GameObjectUtils.GetChildComponent<UILabel>(row, "LevelLabel").text = (stat.GetLevel() + 1).ToString();
		}
	}
}

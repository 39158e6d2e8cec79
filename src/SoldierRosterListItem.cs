/*
 * Shows one soldier in the roster list and handles its buttons. Awake caches child labels and
 * state objects by name, and Init stores the soldier and sort score, hands the soldier to the
 * children, and draws the view. UpdateView redraws the name, level, status and visible states; it
 * runs again on screen resume and after unassigning.
 */
using UnityEngine;

/*
Soldier UI in the Squad Select List
*/
class SoldierRosterListItem : MonoBehaviour
{
	/// <summary>
	/// Null until Init; UpdateView, GetOutpostID and the click handlers read it, so Init must run
	/// first.
	/// </summary>
	SoldierData m_soldier;
	/// <summary>
	/// Sort key read by SoldierRosterList's comparison, which is given the soldier ID.
	/// </summary>
	int m_orderScore;

	UILabel m_nameLabel;
	UILabel m_levelLabel;
	UILabel m_statusLabel;

	GameObject m_assignedState;
	GameObject m_unassignedState;

	GameObject m_retireButton;
	GameObject m_unassignButton;

	void Awake()
	{
		m_nameLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "NameLabel");
		m_levelLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "LevelLabel");
		m_statusLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "StatusLabel");
		m_assignedState = GameObjectUtils.FindChildGameObject(transform, "AssignedState");
		m_unassignedState = GameObjectUtils.FindChildGameObject(transform, "UnassignedState");
		m_retireButton = GameObjectUtils.FindChildGameObject(transform, "RetireButton");
		m_unassignButton = GameObjectUtils.FindChildGameObject(transform, "UnassignButton");
	}

	/// <summary>
	/// Redraws on resume so changes made while away show up.
	/// </summary>
	void OnScreenResumed()
	{
		UpdateView();
	}
	
	public void Init(SoldierData soldier, int score)
	{
		m_orderScore = score;
		m_soldier = soldier;
		// Children receive OnSetSoldier before the view is drawn.
		GameObjectUtils.SendMessageToChildren(transform, "OnSetSoldier", m_soldier, true);
		UpdateView();
	}

	public int GetOutpostID()
	{
		return m_soldier.GetOutpostLocationID();
	}

	public int GetOrderScore()
	{
		return m_orderScore;
	}

	public void UpdateView()
	{	
		m_nameLabel.text = m_soldier.GetName();

		// User sees levels plus 1, so just display the correct level which is array index
		m_levelLabel.text = (m_soldier.GetLevel()+1).ToString();

		// At an outpost the status shows that outpost tower's squad name, found through the
		// location ID; otherwise the soldier's own display state.
		if(m_soldier.IsAtOutpost())
		{
			GlobeTowerLocationData data = TowerLocationDataController.Instance().GetTowerLocation(m_soldier.GetOutpostLocationID());
			GlobeOutPostTowerData otd = data.GetTower().GetComponent<GlobeOutPostTowerData>();
			m_statusLabel.text = otd.GetSquadName();
		}
		else
		{
			m_statusLabel.text = m_soldier.GetDisplayState();
		}

		// Check if the soldier is unassigned or assigned for view state
		if(m_soldier.IsOnMission())
		{
			// On a mission: only the state objects and the unassign button are set here; the
			// retire button keeps its previous visibility.
			GameObjectUtils.SetActiveRecursively(m_unassignedState, false);
			GameObjectUtils.SetActiveRecursively(m_assignedState, true);
			GameObjectUtils.SetActiveRecursively(m_unassignButton, false);
		}
		else if(m_soldier.GetLocation() == SoldierRoster.Location.BASE)
		{
			// At base the retire button shows; the unassign button keeps its previous visibility.
			GameObjectUtils.SetActiveRecursively(m_unassignedState, true);
			GameObjectUtils.SetActiveRecursively(m_assignedState, false);
			GameObjectUtils.SetActiveRecursively(m_retireButton, true);
		}
		else
		{
			// Any other location counts as assigned and hides retire.
			GameObjectUtils.SetActiveRecursively(m_unassignedState, false);
			GameObjectUtils.SetActiveRecursively(m_assignedState, true);
			GameObjectUtils.SetActiveRecursively(m_retireButton, false);
		}

		// CAnnot retire people using these
		if(m_soldier.IsPremium())
		{
			// Runs after the branches above, so premium soldiers never show retire.
			GameObjectUtils.SetActiveRecursively(m_retireButton, false);
		}
	}

	/// <summary>
	/// The selection is set before the push so it is in place when the training screen starts.
	/// </summary>
	void OnTrainingClicked()
	{
		// Add the soldier
		FrontEndStateController.Instance().SetSelectedSoldier(m_soldier);

		// Move to the soldier item screen
		FrontEndStateController.Instance().PushScreen("SoldierTrainingScreen");
	}

	/// <summary>
	/// The roster drops the soldier through SoldierKilled, then this item is destroyed.
	/// </summary>
	void OnRetireClicked()
	{
		// Remove from list
		SoldierRoster.Instance().SoldierKilled(m_soldier);

		Destroy(gameObject);
	}

	void OnUnassignClicked()
	{
		// Remove from helicopter
		m_soldier.RemoveFromHelicopter();

		// Redraws so the states reflect the soldier leaving the helicopter.
		UpdateView();
	}
}

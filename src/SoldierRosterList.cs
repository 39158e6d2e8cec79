/*
 * Builds the roster grid with one item per soldier, then one per ordinary recruit level and one
 * per premium recruit level. Awake installs the comparison on the grid once. Reset runs at each
 * screen transition: it empties the grid, refills it, then flags a reposition and rebuilds the
 * panel so the new children show.
 */
using UnityEngine;

/*
Class to fill the squad select list
*/
class SoldierRosterList : MonoBehaviour 
{
	public GameObject m_soldierItem;
	public GameObject m_soldierRecruitItem;

    SRUIGrid m_grid;
    UIPanelRebuilder m_panelRebuilder;
	
	/*
		Sort will get the recruit items as second
	*/
	static int SortSoldierItem(Transform a, Transform b)
	{
		// Get score for a
		SoldierRosterListItem itemA = a.GetComponent<SoldierRosterListItem>();
		SoldierRosterListItem itemB = b.GetComponent<SoldierRosterListItem>();
		// Soldier items score by the value given to Init, which Reset sets to the soldier's ID;
		// any other item is read as a recruit and scores 100000 plus its level, so a level 2
		// recruit scores 100002 and sorts after soldiers with lower IDs.
		int aScore;
		if(itemA != null)
		{
			aScore = itemA.GetOrderScore();
		}
		else
		{
			SquadSelectRecruitItem recruitA = a.GetComponent<SquadSelectRecruitItem>();
			aScore = 100000 + recruitA.GetLevel();
		}

		// Get score for b
		int bScore;
		if(itemB != null)
		{
			bScore = itemB.GetOrderScore();
		}
		else
		{
			SquadSelectRecruitItem recruitB = b.GetComponent<SquadSelectRecruitItem>();
			bScore = 100000 + recruitB.GetLevel();
		}
		
		// Lower score comes first; equal scores fall back to the GameObject names Reset assigns
		// (soldier name or "Recruit n").
		if(aScore < bScore)
			return -1;
		
		if(aScore > bScore)
			return 1;
		
		// Spawned before
		return a.name.CompareTo(b.name);
	}

	void Awake()
	{
		// Requires an SRUIGrid on this GameObject; the sort set here is reused by every Reset.
		m_grid = gameObject.GetComponent<SRUIGrid>();
		m_grid.SetSortFunction(SortSoldierItem);
		m_grid.sorted = true;

		// Add a UIPanelRebuilder to this object
		m_panelRebuilder = gameObject.AddComponent<UIPanelRebuilder>();
	}

	void OnTransitionToScreenStarted()
	{
		Reset();
	}

	public void Reset()
	{	
		// Old items go first so a repeated Reset does not stack duplicates.
		m_grid.DestroyItems();

		FrontEndStateController.Instance().SetSelectedLocation(-1);

		SoldierRoster roster = SoldierRoster.Instance();
		
		// Add all soldiers
		foreach(SoldierData soldier in roster.m_soldiers)
		{
			GameObject soldierItem = Instantiate(m_soldierItem, transform.position,transform.rotation) as GameObject;
			soldierItem.name = soldier.GetName();
			m_grid.AddItem(soldierItem.transform);
			SoldierRosterListItem item = soldierItem.GetComponent<SoldierRosterListItem>();
			// The soldier's ID doubles as the sort score, so soldiers list in ID order.
			item.Init(soldier, soldier.GetID());
		}

		// Add recruits
		System.Collections.Generic.List<int> recruitLevels = SoldierRoster.Instance().GetAvailableRecruits();
		foreach(int level in recruitLevels)
		{
			GameObject soldierItem = Instantiate(m_soldierRecruitItem, transform.position,transform.rotation) as GameObject;
			soldierItem.name = "Recruit " + level;
			m_grid.AddItem(soldierItem.transform);
			SquadSelectRecruitItem item = soldierItem.GetComponent<SquadSelectRecruitItem>();
			// false marks an ordinary recruit, priced by the roster for its level.
			item.Init(m_soldierItem, level, SoldierRoster.Instance().GetCostToRecruitLevel(level), false, null);
		}

		// Premium recruits
		System.Collections.Generic.List<int> premiumRecruitLevels = SoldierRoster.Instance().GetAvailablePremiumRecruits();
		// An index loop is used because the premium cost depends on the position i as well as the
		// level.
		for(int i = 0; i < premiumRecruitLevels.Count; i++)
		{
			int level = premiumRecruitLevels[i];
			GameObject soldierItem = Instantiate(m_soldierRecruitItem, transform.position,transform.rotation) as GameObject;
			soldierItem.name = "Recruit " + level;
			m_grid.AddItem(soldierItem.transform);
			SquadSelectRecruitItem item = soldierItem.GetComponent<SquadSelectRecruitItem>();
			item.Init(m_soldierItem, level, ZomberryParams.Instance().GetPremiumRecruitCost(i, level), true, null);
		}
		
		m_grid.repositionNow = true;
        m_panelRebuilder.Rebuild();
	}
}

using UnityEngine;

/// <summary>
/// The title scene's company logo over the title screen, with the flow that opens it; the
/// front-end screens a player reaches; the soldiers.
/// </summary>
static partial class Scenes
{
	static void BuildTitleExtras(GameObject title)
	{
		// The title screen opens behind the logo, which the flow opens first.
		GameObject titleScreen = title.transform.Find("TitleScreen").gameObject;
		titleScreen.SetActive(false);
		GameObject logo = Child(title, "CompanyLogo");
		logo.AddComponent<CompanyLogoScreen>();
		Child(logo, "Logo").AddComponent<MeshRenderer>();
		title.AddComponent<FrontEndScreens>().m_screens = new[] { logo, titleScreen };

		// A root object: the flow keeps it across loads.
		new GameObject("FrontEndFlow").AddComponent<FrontEndFlow>().m_firstScreenType = "CompanyLogoScreen";
	}

	/// <summary>
	/// The front end opens on the roster screen: its list has a row per soldier and recruit, and a
	/// row's training button opens the training screen; its confirm leads to the mission screen.
	/// </summary>
	static void BuildFrontEndScreens(GameObject frontEnd)
	{
		GameObject roster = Child(frontEnd, "RosterScreen");
		roster.AddComponent<RosterScreen>();
		GameObject list = Child(roster, "List");
		list.AddComponent<SRUIGrid>();
		SoldierRosterList rows = list.AddComponent<SoldierRosterList>();
		rows.m_soldierItem = Widget(Host.NewPrefab("SoldierItem"), "NameLabel", "LevelLabel", "StatusLabel");
		rows.m_soldierItem.AddComponent<SoldierRosterListItem>();
		foreach (string part in new[] { "AssignedState", "UnassignedState", "RetireButton", "UnassignButton" })
		{
			Child(rows.m_soldierItem, part);
		}
		rows.m_soldierRecruitItem = Widget(Host.NewPrefab("RecruitItem"), "LevelLabel", "CostLabel");
		rows.m_soldierRecruitItem.AddComponent<SquadSelectRecruitItem>();

		GameObject training = Dialog<SoldierTrainingScreen>(frontEnd, "SoldierTrainingScreen", "NameLabel", "XPLabel");
		foreach (eSoldierStat stat in System.Enum.GetValues(typeof(eSoldierStat)))
		{
			Widget(Child(training, stat.ToString()), "LevelLabel");
		}
		GameObject mission = Child(frontEnd, "MissionScreen");
		mission.AddComponent<MissionScreen>();
		roster.SetActive(false);
		mission.SetActive(false);
		training.SetActive(false);
		frontEnd.AddComponent<FrontEndScreens>().m_screens = new[] { roster, mission, training };
		frontEnd.GetComponent<FrontEndStateController>().m_currentScreen = "RosterScreen";
	}

	/// <summary>
	/// The roster's soldier prefab, whose stats cost 1000 XP for the first level and 1000 more for
	/// each next (the curve's 1200, 2200, ... rounded down), and the soldiers a new game starts with.
	/// </summary>
	static void BuildSoldiers(SoldierRoster roster)
	{
		roster.m_soldierPrefab = Host.NewPrefab("Soldier");
		roster.m_soldierPrefab.AddComponent<SoldierData>();
		foreach (eSoldierStat type in System.Enum.GetValues(typeof(eSoldierStat)))
		{
			SoldierStat stat = Child(roster.m_soldierPrefab, type.ToString()).AddComponent<SoldierStat>();
			stat.m_type = type;
			stat.m_xpToUpgrade = new NormalisedAnimationCurve { m_maxX = 5f, m_values = new[] { 1200f, 6200f } };
		}
		for (int i = 0; i < 3; i++)
		{
			roster.CreateNewSoldier(0, 1500);
		}
	}
}

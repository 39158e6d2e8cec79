using UnityEngine;

/// <summary>
/// The title scene's company logo over the title screen, with the flow that opens it; the
/// front-end screens a player reaches.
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

	/// <summary>The front end opens on the roster screen; its confirm leads to the mission screen.</summary>
	static void BuildFrontEndScreens(GameObject frontEnd)
	{
		GameObject roster = Child(frontEnd, "RosterScreen");
		roster.AddComponent<RosterScreen>();
		GameObject mission = Child(frontEnd, "MissionScreen");
		mission.AddComponent<MissionScreen>();
		roster.SetActive(false);
		mission.SetActive(false);
		frontEnd.AddComponent<FrontEndScreens>().m_screens = new[] { roster, mission };
		frontEnd.GetComponent<FrontEndStateController>().m_currentScreen = "RosterScreen";
	}
}

/// <summary>The mission screen's own script is not among the game's: this stands for it, so FrontEndScreens finds the screen by its type name.</summary>
class MissionScreen : MonoBehaviour
{
}

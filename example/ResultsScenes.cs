/*
 * Builds the ResultsScreen15 scene and the mission part of the extraction data, using the shared
 * Child helper. BuildMissionData hangs the mission controllers under a Missions child, with one
 * MissionSpec per mode. BuildResultsScreen makes the screen, its prefab assets and, where no
 * earlier scene supplied them, the audio and player singletons. The prefabs come from
 * Host.NewPrefab, so they get no Awake or messages until ScenePrefabContainer copies them.
 */
using UnityEngine;

/// <summary>
/// The results screen scene and the mission data of ExtractionData15.
/// </summary>
static partial class Scenes
{
	/// <summary>The mission being played and its results.</summary>
	static void BuildMissionData(GameObject data)
	{
		GameObject missions = Child(data, "Missions");
		missions.AddComponent<CurrentMissionSetup>();
		missions.AddComponent<CurrentMissionResults>();
		missions.AddComponent<ZomberryPot>();
		missions.AddComponent<ResearchPot>();
		missions.AddComponent<MissionSpecController>();
		// Adds one child per eMode value, named after the value's text and with m_mode set to that
		// value.
		foreach (eMode mode in System.Enum.GetValues(typeof(eMode)))
		{
			Child(missions, mode.ToString()).AddComponent<MissionSpec>().m_mode = mode;
		}
	}

	static void BuildResultsScreen()
	{
		GameObject screen = new GameObject("ResultsScreen15");
		screen.AddComponent<ResultsScreen15>();
		Child(screen, "Panels").AddComponent<ListWidget>();
		Child(screen, "ContinueButton").AddComponent<BoxCollider>();
		GameObject warPoints = Child(screen, "WarPointsLabel");
		warPoints.AddComponent<UILabel>();
		warPoints.AddComponent<UILabelNumberTicker>();
		// ScenePrefabContainer.Instantiate matches these by object name, so an asked-for name
		// missing here logs an error and gives null.
		Child(screen, "Prefabs").AddComponent<ScenePrefabContainer>().m_prefabs = new[]
		{
			Panel<ResultsPanel>("ExterminationResults", "ResultLabel"),
			Panel<ResultsPanel>("RescueResults", "ResultLabel"),
			Panel<RewardsPanel>("RewardsPanel", "CreditsLabel", "ResearchPointsLabel", "ZomberriesLabel", "UnlockLabel"),
			Panel<SoldierResultsPanel>("SoldierResultsPanel"),
			Widget(Host.NewPrefab("SoldierResultWidget"), "NameLabel", "StateLabel", "XPLabel"),
			CivilianWidget(),
		};

		// What the screen needs when no earlier scene placed it: the music and, opened without the boot, a player.
		GameObject others = Child(screen, "WithoutBoot");
		// These checks run while Host.Build still defers Awake, so only singletons awoken in
		// earlier loads count as present.
		if (MusicManager.Instance() == null)
		{
			others.AddComponent<MusicManager>();
		}
		if (GeneralAudioManager.Instance() == null)
		{
			// Only the two outcome cues, the IDs MusicManager passes for success and failure.
			others.AddComponent<GeneralAudioManager>().m_clips = new[] { Clip("Music_MissionSuccess"), Clip("Music_MissionFailed") };
		}
		if (PlayerPreferences.Instance() == null)
		{
			others.AddComponent<PlayerPreferences>();
		}
		if (PlayerData15.Instance() == null)
		{
			others.AddComponent<PlayerData15>();
		}
	}

	static GameObject Panel<T>(string name, params string[] labels) where T : ResultsPanel
	{
		GameObject panel = Host.NewPrefab(name);
		panel.AddComponent<T>();
		return Widget(panel, labels);
	}

	/// <summary>
	/// Adds one UILabel child per label name and returns the same object, so calls can nest; no
	/// labels leaves it unchanged.
	/// </summary>
	static GameObject Widget(GameObject widget, params string[] labels)
	{
		foreach (string label in labels)
		{
			Child(widget, label).AddComponent<UILabel>();
		}
		return widget;
	}

	static GameObject CivilianWidget()
	{
		GameObject widget = Host.NewPrefab("CivilianResultWidget");
		widget.AddComponent<CivilianResultWidget>();
		Widget(Child(widget, "SuccessState"), "CivilianLabel");
		Widget(Child(widget, "FailState"), "CivilianLabel");
		return widget;
	}

	static GeneralAudioManager.Clip Clip(string id)
	{
		GeneralAudioManager.Clip clip = new GeneralAudioManager.Clip();
		clip.m_ID = id;
		clip.m_clip = new AudioClip(id, 2.0f);
		return clip;
	}
}

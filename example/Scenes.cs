/*
 * Maps each scene name the flow loads to a builder that creates that scene's objects and
 * components, with Child as the shared parenting helper. Register must run before any load, since
 * Host only loads names it knows. Builders run inside Host's deferred build. Because of that,
 * every Awake in a scene runs after all its objects exist, in the order the objects were created.
 */
using UnityEngine;

/// <summary>
/// What each scene the flow loads holds: only the objects the scripts wait for or the player uses.
/// The scene files themselves are engine data that is not here.
/// </summary>
static partial class Scenes
{
	public static void Register()
	{
		// Registration order gives the level number Host passes to OnLevelWasLoaded: Boot is 0,
		// ExtractionData15 is 1, TitleScreen15 is 2, and so on.
		Host.RegisterScene("Boot", BuildBoot);
		Host.RegisterScene("ExtractionData15", BuildExtractionData);
		Host.RegisterScene("TitleScreen15", BuildTitleScreen);
		Host.RegisterScene("Globe", () => new GameObject("Globe").AddComponent<GlobeController>());
		// An empty builder still registers the name, so loading it succeeds with no objects
		// instead of logging the missing-scene error.
		Host.RegisterScene("EmptyScene", () => { });
		Host.RegisterScene("Frontend15", BuildFrontEnd);
		Host.RegisterScene("LoadLevel", () => new GameObject("LoadLevel").AddComponent<WorldGrid>());
		Host.RegisterScene("ResultsScreen15", BuildResultsScreen);
		Host.RegisterScene("Pre_Mission_StoryScreen", () => { });
		Host.RegisterScene("Post_Mission_StoryScreen", () => { });
	}

	/// <summary>
	/// The new object joins the scene of its parent's root, because Host.SceneOf reads the scene
	/// from the root; parent must not be null.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>The boot objects survive every load, with FlowController's object.</summary>
	static void BuildBoot()
	{
		GameObject game = new GameObject("Game");
		game.AddComponent<FlowController>();
		game.AddComponent<TimeScaleController>();
		game.AddComponent<AtlasSwitcher>();
		game.AddComponent<ProfileManager>();
		game.AddComponent<BackController>();
		game.AddComponent<NotificationManager>();
		LoadingScreen(Child(game, "LoadingScreen").AddComponent<LoadingScreen15>());
		GameObject profile = Child(game, "Profile");
		profile.AddComponent<PersistantGameObject>();
		Child(profile, "PettyData").AddComponent<PettyData>();
		Child(profile, "PlayerData").AddComponent<PlayerData15>();
		BuildSoldiers(Child(profile, "Soldiers").AddComponent<SoldierRoster>());
		GameObject audio = Child(game, "Audio");
		audio.AddComponent<PlayerPreferences>();
		audio.AddComponent<AudioManager>();
		audio.AddComponent<MusicManager>();
		audio.AddComponent<FrontEndAudioManager>();
		// One clip for each cue ID that FrontEndAudioManager and MusicManager hand to PlayClip.
		audio.AddComponent<GeneralAudioManager>().m_clips = new[] { Clip("FE_Helicopter"), Clip("FE_CaseOpen"), Clip("Music_IAP"), Clip("Music_MissionSuccess"), Clip("Music_MissionFailed") };
		// Created last, so GameBoot's Awake runs after every component on Game has had its own.
		new GameObject("Boot").AddComponent<GameBoot>();
	}

	/// <summary>The loading screen's widget and its tips (keys of the language file).</summary>
	static void LoadingScreen(LoadingScreen15 screen)
	{
		screen.m_tipLocalizedTextIDs = new[] { "TEXT_Tip_1", "TEXT_Tip_2" };
		// The widget is a prefab asset held in the screen's field and is never placed in a scene
		// itself.
		GameObject widget = screen.m_widgetPrefab = Host.NewPrefab("LoadingWidget");
		Animation fade = widget.AddComponent<Animation>();
		fade.AddClip(new AnimationClip("MasterFadeIn", 0.5f), "MasterFadeIn");
		fade.AddClip(new AnimationClip("MasterFadeOut", 0.5f), "MasterFadeOut");
		GameObject tip = Child(widget, "MainTipText");
		tip.AddComponent<UILabel>();
		tip.AddComponent<UILabelTicker>();
	}

	static void BuildExtractionData()
	{
		GameObject data = new GameObject("ExtractionData");
		data.AddComponent<ExtractionData>();
		data.AddComponent<GameStateDataController>();
		data.AddComponent<TimeData>();
		data.AddComponent<PlayerLocationData>();
		BuildMissionData(data);
		BuildDialogData(data);
		// The equipment the missions unlock and the store sells.
		GameObject equipment = Child(data, "Equipment");
		equipment.AddComponent<EquipmentDatabase>();
		Child(equipment, "GunTurretL2Tower").AddComponent<Equipment>();
		Child(equipment, "Shotgun").AddComponent<Equipment>();
	}

	static void BuildTitleScreen()
	{
		GameObject title = new GameObject("TitleScreen15");
		GameObject globeData = Child(title, "GlobeData");
		globeData.AddComponent<GlobeDataController>();
		// GlobeLocationData takes its location name from its object, so each child is named for
		// its city.
		foreach (string city in new[] { "London", "Beijing", "New York" })
		{
			Child(globeData, city).AddComponent<GlobeLocationData>();
		}
		Child(title, "TitleScreen").AddComponent<TitleScreen>();
		BuildTitleExtras(title);
	}

	static void BuildFrontEnd()
	{
		GameObject frontEnd = new GameObject("Frontend");
		frontEnd.AddComponent<FrontEndStateController>();
		BuildFrontEndScreens(frontEnd);
		BuildDialogs(frontEnd);
	}
}

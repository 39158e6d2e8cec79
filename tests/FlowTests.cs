/*
 * Checks the scene flow that starts from World.Boot, which loads four scenes, so later checks skip
 * those four. ScenesLoaded rebuilds the load order from Host.Log. LoadingWidgets counts Animation
 * components under the loading screen to tell whether a loading widget is up, and Tip reads its
 * tip label.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's start and scene flow, in the example's scenes.</summary>
public class FlowTests
{
	static string[] ScenesLoaded()
	{
		// Substring(14) drops the 14-character prefix Scene loaded: plus its space; additive loads
		// lose their suffix, so both kinds compare by scene name alone.
		return Host.Log.Where(l => l.StartsWith("Scene loaded: ")).Select(l => l.Substring(14).Replace(" (additive)", "")).ToArray();
	}

	static int LoadingWidgets()
	{
		return LoadingScreen15.Instance().GetComponentsInChildren<Animation>().Length;
	}

	static string Tip()
	{
		return GameObjectUtils.GetChildComponent<UILabel>(LoadingScreen15.Instance().transform, "MainTipText").text;
	}

	[Fact]
	public void BootLoadsTheTitleScenesInOrder()
	{
		World.Boot();
		// Boot loads the boot, extraction data, title screen and globe scenes in that order and
		// ends in TITLE_SCREEN.
		Assert.Equal(new[] { "Boot", "ExtractionData15", "TitleScreen15", "Globe" }, ScenesLoaded());
		Assert.Equal(FlowController.eState.TITLE_SCREEN, FlowController.Instance().GetState());
	}

	[Fact]
	public void LoadFrontEndShowsTheLoadingScreenSavesAndRestoresTheGlobeView()
	{
		World.Boot();
		GlobeController titleGlobe = GlobeController.Instance();
		// Sets a view of long 30, lat 40 and zoom 2 on the title globe; the front end's new globe
		// must come back with the same three values.
		titleGlobe.SetTarget(30f, 40f, 0f);
		titleGlobe.SetTargetZoomScale(2f);
		Host.RunFrame();
		Program.Find("TitleScreen15/TitleScreen").SendMessage("OnStartClicked");
		Assert.Equal(1, LoadingWidgets());
		Assert.True(UICamera.ignoreInput);
		// A second LoadFrontEnd during the load must not add a second loading widget.
		FlowController.Instance().LoadFrontEnd();
		Assert.Equal(1, LoadingWidgets());
		World.RunFrames(5);
		Assert.Equal("保持移动", Tip());

		// After 80 frames in all, the three new scenes follow the four boot scenes, the profile is
		// saved, and both the loading screen and input are released.
		World.RunFrames(75);
		Assert.True(PlayerPrefs.HasKey("Profile"));
		Assert.Equal(new[] { "EmptyScene", "Globe", "Frontend15" }, ScenesLoaded().Skip(4));
		Assert.Equal(new Vector3(30f, 40f, 2f), new Vector3(GlobeController.Instance().GetLong(), GlobeController.Instance().GetLat(), GlobeController.Instance().GetZoomScale()));
		Assert.NotSame(titleGlobe, GlobeController.Instance());
		Assert.Equal(0, LoadingWidgets());
		Assert.False(UICamera.ignoreInput);
		Assert.Equal(FlowController.eState.FRONTEND, FlowController.Instance().GetState());
	}

	[Fact]
	public void LoadMissionStoresTheGlobeViewBeforeItGoes()
	{
		World.Boot();
		GlobeController.Instance().SetTarget(10f, 20f, 0f);
		GlobeController.Instance().SetTargetZoomScale(3f);
		Host.RunFrame();
		// A profile that failed to load is never saved, so only the flow can carry the view.
		ProfileManager.Instance().SetLoadingFailed();
		// LoadMission returns true when it starts the load; the view 10, 20, 3 must then be found
		// in PettyData.
		Assert.True(FlowController.Instance().LoadMission());
		World.RunFrames(80);
		Assert.NotNull(WorldGrid.Instance());
		Assert.Equal(new Vector3(10f, 20f, 3f), new Vector3(PettyData.Instance().m_globeLong, PettyData.Instance().m_globeLat, PettyData.Instance().m_globeZoomScale));
		Assert.Equal(0, LoadingWidgets());
	}

	[Fact]
	public void ANewGameStartsTheStageClockAtZeroShowsThePauseButtonAndEscapeTakesAPushedScreenBack()
	{
		World.Boot();
		// The hour already on the clock must be reset by a new game: after 80 frames the clock
		// lies between 1 s and 80f / 30f seconds.
		TimeData.Instance().m_timePassed = 3600f;
		Program.Find("TitleScreen15/TitleScreen").SendMessage("OnStartClicked");
		World.RunFrames(80);
		Assert.InRange(TimeData.Instance().GetTimePassed(), 1f, 80f / 30f);
		Assert.NotNull(Program.Find("Frontend/OverlayPause/PauseButton"));
		// Training pushes a screen over the roster, and one Escape must return to RosterScreen.
		Program.Find("Frontend/RosterScreen/List/Soldier 1").SendMessage("OnTrainingClicked");
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		Assert.True(FrontEndStateController.Instance().IsAtScreen("RosterScreen"));
	}

	[Fact]
	public void LocalisedTipsCycleInOrderWrapAndSkipATipWithNoTranslation()
	{
		World.Boot();
		// Swaps in a single language asset that translates only TIP_1 and TIP_3.
		Localization.instance.languages = new[] { new TextAsset("Tips", System.Text.Encoding.UTF8.GetBytes("TIP_1 = One\nTIP_3 = Three\n")) };
		Localization.instance.currentLanguage = "Tips";
		LoadingScreen15.Instance().m_tipLocalizedTextIDs = new[] { "TIP_1", "TIP_2", "TIP_3" };
		// Three shows step through the IDs: TIP_1 gives One, TIP_2 has no entry and is passed over
		// for Three, and the third show wraps back to One.
		foreach (string expected in new[] { "One", "Three", "One" })
		{
			LoadingScreen15.Instance().Show(null);
			World.RunFrames(5);
			Assert.Equal(expected, Tip());
			LoadingScreen15.Instance().Hide();
			World.RunFrames(30);
		}
	}
}

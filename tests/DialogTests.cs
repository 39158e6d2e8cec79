/*
 * Drives the front-end dialogs through xunit facts. Build starts a new game and caches the
 * DialogManager and a fresh location. Each fact then calls Show methods, or sends button messages
 * by name, and checks what is open through Showing. Showing counts a dialog as open while it sits
 * directly under the manager, and counts Help separately through HelpManager. All facts share the
 * static fields, so each one calls Build first to get a new world and new values for them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>DialogManager, the dialogs and the back key, in the example's front-end dialogs.</summary>
public class DialogTests
{
	/// <summary>
	/// Shared by every fact and replaced on each Build.
	/// </summary>
	static DialogManager g_dialogs;
	/// <summary>
	/// A bare GlobeLocationData on an object named London; the ground report reads that name back
	/// as its localised location label.
	/// </summary>
	static GlobeLocationData g_location;

	/// <summary>
	/// NewGame runs before Instance so the cached manager belongs to the fresh game.
	/// </summary>
	static void Build()
	{
		World.NewGame();
		g_dialogs = DialogManager.Instance();
		g_location = new GameObject("London").AddComponent<GlobeLocationData>();
	}

	/// <summary>
	/// Looks up a dialog among the manager's children and, when child is given, a path below it; a
	/// name that is not found makes Find return null, so the .gameObject access throws instead of
	/// returning null.
	/// </summary>
	static GameObject Find(string dialog, string child = null)
	{
		Transform found = g_dialogs.transform.Find(dialog);
		return (child == null ? found : found.Find(child)).gameObject;
	}

	/// <summary>The open dialogs, "+Shared" where the backdrop is shown under one.</summary>
	static string Showing()
	{
		// Help is not under the manager, so it is checked first and put at the front of the
		// string.
		string open = HelpManager.Instance().IsOpen() ? "Help" : "";
		// GetComponentsInChildren walks the whole tree, including the manager itself, so the
		// parent filter keeps only direct children; without it, nested panels would add their own
		// names.
		foreach (Transform dialog in g_dialogs.GetComponentsInChildren<Transform>().Where(t => t.parent == g_dialogs.transform))
		{
			// Names are joined with no separator, so the stacked case reads Continue+SharedPause:
			// Continue carries the backdrop and the Pause below it does not.
			open += dialog.name + (dialog.Find("Shared") != null ? "+Shared" : "");
		}
		return open;
	}

	[Fact]
	public void EachShowOpensOnlyItsDialogAndCloseAllHidesThemAll()
	{
		Build();
		// A freshly built game has nothing open.
		Assert.Equal("", Showing());
		DialogManager d = g_dialogs;
		// Each pair is the Showing string expected after ShowPause and then the call. Every call
		// replaces the pause except ShowContinue without a button text, which stacks over it, so
		// Pause is listed only in that entry.
		var shows = new (string, System.Action)[]
		{
			("Pause+Shared", d.ShowPause), ("FillSpeedUp+Shared", d.ShowFillSpeedUp),
			("Refuel+Shared", () => d.ShowRefuelDialog(l => { }, g_location)),
			("YesNo+Shared", () => d.ShowYesNo("?", "Y", "N", b => { })), ("YesNo+Shared", () => d.ShowYesNo("?", "Y", "N", 0.5f, b => { })),
			("HelicopterAssign+Shared", () => d.ShowHelicopterAssign("?", g_location, b => { })),
			("GroundReport+Shared", () => d.ShowGroundReport(g_location)),
			("Continue+Shared", () => d.ShowContinue("!", "OK", null)), ("Continue+SharedPause", () => d.ShowContinue("!", null)),	// stacks over the open dialog
			("Character", () => d.ShowCharacter("!")), ("CharacterSmall", () => d.ShowCharacterSmall("!")),
			("Character", () => d.ShowCharacterGoto("!", "Go", () => { })),
			("ConfirmQuit+Shared", d.ShowConfirmQuitDialog),
			("Options+Shared", () => d.ShowOptions("?", new List<string> { "A" }, i => { })),
			("ProtectionMissionDetails+Shared", () => d.ShowProtectionMissionDetails(g_location)),
			("ProtectionMissionSuccess+Shared", () => d.ShowProtectionMissionSuccess(g_location, null)),
			("SideMissionBrief+Shared", () => d.ShowSideMissionBrief(g_location, null)),
			("Help", d.ShowHelpDialog),
		};
		// ShowPause before each call checks how every Show deals with a dialog that is already
		// open.
		foreach ((string open, System.Action show) in shows)
		{
			d.ShowPause();
			show();
			Assert.Equal(open, Showing());
			Assert.True(d.IsShowing());
			// IsPauseShowing must match whether Pause is still listed, so it is true only in the
			// stacked Continue case.
			Assert.Equal(open.Contains("Pause"), d.IsPauseShowing());
			// After CloseCharacter nothing at all may remain open, Pause and Help included.
			d.CloseCharacter();
			Assert.Equal("", Showing());
			Assert.False(d.IsShowing());
		}
		// Host.Log gathers the run's output; no line in it may start with Error: after all these
		// calls.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void PauseButtonShowsOnlyWhileANonTutorialStageRunsWithTimeLeftOffTheSearchScreen()
	{
		Build();
		GameObject button = OverlayPauseButton.Instance().transform.GetChild(0).gameObject;
		GameStateDataController state = GameStateDataController.Instance();
		// Each case is stage running, tutorial, seconds passed, current screen and the expected
		// button state. The first case, a running non-tutorial stage at zero time on
		// MissionScreen, shows the button; each later case changes one field and hides it.
		var cases = new (bool, bool, float, string, bool)[]
		{
			(true, false, 0f, "MissionScreen", true), (false, false, 0f, "MissionScreen", false), (true, true, 0f, "MissionScreen", false),
			(true, false, 3600f, "MissionScreen", false), (true, false, 0f, "LocationSearchScreen", false),
		};
		foreach ((bool running, bool tutorial, float passed, string screen, bool shown) in cases)
		{
			state.m_stageInProgress = running;
			state.m_tutorial = tutorial;
			TimeData.Instance().m_timePassed = passed;
			FrontEndStateController.Instance().m_currentScreen = screen;
			// The fields are plain assignments, so a frame runs to let the overlay read them
			// before activeSelf is checked.
			Host.RunFrame();
			Assert.Equal(shown, button.activeSelf);
		}
	}

	[Fact]
	public void GroundReportAdvisesByLocationTypeAndLevel()
	{
		Build();
		Transform report = Find("GroundReport", "Report").transform;
		// Each case is infected, zompod, attached to a zompod, infection level and the text key
		// suffix. An infected zompod at 0.95 expects Zompod_High, an infected attached location at
		// 0.5 expects Infection_Low, and a waiting outbreak expects Partial.
		var cases = new (bool, bool, bool, float, string)[]
		{
			(true, true, false, 0.95f, "Zompod_High"), (true, false, true, 0.5f, "Infection_Low"), (false, false, false, 0f, "Partial"),
		};
		foreach ((bool infected, bool pod, bool attached, float level, string text) in cases)
		{
			g_location.m_infected = infected;
			// Outbreak waiting is always the opposite of infected here.
			g_location.m_outbreakWaiting = !infected;
			g_location.m_zompod = pod;
			g_location.m_attachedToZomPod = attached;
			g_location.m_infectionLevel = level;
			// The same dialog object is shown again with new data on each pass, so its labels are
			// read after every Show.
			g_dialogs.ShowGroundReport(g_location);
			Assert.Equal(Localization.instance.Get("TEXT_GroundReport_" + text), report.Find("ReportLabel").GetComponent<UILabel>().text);
			Assert.Equal(infected, report.Find("InfectionLevel").gameObject.activeSelf);
			// The slider shows only for infected locations; when it is hidden its value is
			// expected at 0.5 instead of the location's level, which is 0 in the Partial case.
			Assert.Equal(infected ? level : 0.5f, report.Find("InfectionLevel").GetComponent<UISlider>().sliderValue);
		}
		Assert.Equal(Localization.instance.LocationLocalise("London"), report.Find("LocationLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void FillSpeedUpSpendsAndFillsTheBarOnlyWithEnoughGold()
	{
		Build();
		// Ten zomberries cover the first pass only. That pass spends them all and fills the bar
		// from 0.25 to 1; the second finds none, leaves the bar at 0.25 and opens the currency
		// store instead.
		PlayerData15.Instance().AwardZomberries(10, "test");
		foreach (float filled in new[] { 1f, 0.25f })
		{
			TimeData.Instance().m_accelerationBar = 0.25f;
			g_dialogs.ShowFillSpeedUp();
			// SendMessage calls the dialog's handler by name, as a button press would.
			Find("FillSpeedUp").SendMessage("OnYesClicked");
			// The dialog closes on yes whether or not the spend went through.
			Assert.False(g_dialogs.IsShowing());
			Assert.Equal(filled, TimeData.Instance().m_accelerationBar);
			Assert.Equal(0, PlayerData15.Instance().GetNumZomberries());
			Assert.Equal(filled < 1f, GameCurrencyController.Instance().IsShowing());
		}
	}

	[Fact]
	public void RefuelCallsBackOnlyAfterAPaidSpendForTheSelectedHelicopter()
	{
		Build();
		List<GlobeLocationData> refueled = new List<GlobeLocationData>();
		HelicopterData helicopter = new HelicopterData();
		// Selects the given helicopter, opens refuel for the shared location and presses yes; the
		// dialog must close in every case.
		System.Action<HelicopterData> yes = selected =>
		{
			FrontEndStateController.Instance().SetSelectedHelicopter(selected);
			g_dialogs.ShowRefuelDialog(refueled.Add, g_location);
			Find("Refuel").SendMessage("OnYesClicked");
			Assert.False(g_dialogs.IsShowing());
		};
		// Five zomberries pay for exactly one refuel. With no helicopter selected nothing is spent
		// or called back. The first real refuel fills the tank to m_maxFuel and empties the
		// balance. The second finds no gold, keeps the fuel at 0 and opens the store.
		PlayerData15.Instance().AwardZomberries(5, "test");
		yes(null);
		Assert.Empty(refueled);
		yes(helicopter);
		Assert.Equal(new[] { g_location }, refueled);
		Assert.Equal(helicopter.m_maxFuel, helicopter.m_fuel);
		Assert.Equal(0, PlayerData15.Instance().GetNumZomberries());

		helicopter.m_fuel = 0f;
		yes(helicopter);
		Assert.Single(refueled);
		Assert.Equal(0f, helicopter.m_fuel);
		Assert.True(GameCurrencyController.Instance().IsShowing());
	}

	[Fact]
	public void ConfirmSpendGoldLiftsItsPauseBeforeTheCallback()
	{
		// Only a TimeScaleController is built, so the dialog is exercised without the
		// DialogManager.
		World.Reset();
		new GameObject("Game").AddComponent<TimeScaleController>();
		ConfirmSpendGoldDialog dialog = new GameObject("ConfirmSpendGold").AddComponent<ConfirmSpendGoldDialog>();
		string answers = "";
		foreach (string button in new[] { "OnYesClicked", "OnNoClicked" })
		{
			// Init pauses time to 0. The callback records its answer along with the time scale it
			// sees, so True@1 and False@1 show that the pause was lifted before the callback for
			// both buttons.
			dialog.Init(yes => answers += yes + "@" + Time.timeScale + " ");
			Assert.Equal(0f, Time.timeScale);
			dialog.SendMessage(button);
			Assert.False(dialog.gameObject.activeSelf);
		}
		Assert.Equal("True@1 False@1 ", answers);
	}

	[Fact]
	public void ConfirmQuitPausesAndYesSavesAndQuits()
	{
		Build();
		g_dialogs.ShowConfirmQuitDialog();
		Assert.Equal(Localization.instance.Get("TEXT_Confirm_Quit"), Find("ConfirmQuit", "MessageLabel").GetComponent<UILabel>().text);
		// Opening the quit dialog pauses the game.
		Assert.Equal(0f, Time.timeScale);
		Find("ConfirmQuit").SendMessage("OnYesClicked");
		// Quitting is not immediate: the host has not quit after two frames but has after the
		// third, and by then the profile is saved to PlayerPrefs.
		World.RunFrames(2);
		Assert.False(Host.HasQuit);
		Host.RunFrame();
		Assert.True(Host.HasQuit);
		Assert.True(PlayerPrefs.HasKey("Profile"));
	}

	[Fact]
	public void EscapeClosesDialogsAndPopupsElseTheTutorialElsePopsTheScreenElseAsksToQuit()
	{
		Build();
		// Stacks every layer the back key handles: a pushed UpgradeTreeScreen over MissionScreen,
		// a running stage, an active tutorial panel, an open YesNo dialog, and the currency store
		// that the spend is expected to open.
		FrontEndStateController screens = FrontEndStateController.Instance();
		screens.m_currentScreen = "MissionScreen";
		screens.PushScreen("UpgradeTreeScreen");
		GameStateDataController.Instance().m_stageInProgress = true;
		GameObject tutorial = MetaGameTutorialWidget.Instance().transform.GetChild(0).gameObject;
		tutorial.SetActive(true);
		g_dialogs.ShowYesNo("?", "Y", "N", b => { });
		GameCurrencyController.Instance().SpendZomberries(5, "test");
		// One key press followed by one frame, so the key is handled before the next check.
		System.Action escape = () =>
		{
			Host.PressKey(KeyCode.Escape);
			Host.RunFrame();
		};

		// The first press closes the dialog and the store together and restores the time scale to
		// 1; the tutorial stays.
		escape();
		Assert.False(g_dialogs.IsShowing() || GameCurrencyController.Instance().IsShowing());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(tutorial.activeSelf);
		// The second press hides only the tutorial, and the pushed screen stays on top.
		escape();
		Assert.False(tutorial.activeSelf);
		Assert.True(screens.IsAtScreen("UpgradeTreeScreen"));
		// The third press pops back to MissionScreen.
		escape();
		Assert.True(screens.IsAtScreen("MissionScreen"));
		Assert.False(g_dialogs.IsShowing());
		// With nothing left to close or pop, the fourth press opens the quit confirmation.
		escape();
		Assert.Equal("ConfirmQuit+Shared", Showing());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}
}

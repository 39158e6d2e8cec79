/*
 * Covers mission specs, reward pots, mode grading and the results screen. Spec adds a MissionSpec
 * of a given mode on its own child object, and Child finds a named child's component under a root.
 * OpenResults boots the game, records a finished mission with two soldiers (one killed) and its
 * rewards, loads the results scene, and polls frames until the screen exists. The war-point and
 * continue facts both start from that state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Missions, their rewards and grades, and the results screen in the example's scenes.</summary>
public class MissionTests
{
	static MissionSpec Spec(GameObject parent, eMode mode)
	{
		// Each spec gets its own child named after its mode, so several specs of one mode can
		// coexist.
		MissionSpec spec = Scenes.Child(parent, mode.ToString()).AddComponent<MissionSpec>();
		spec.m_mode = mode;
		return spec;
	}

	static T Child<T>(Component root, string name) where T : Component
	{
		return GameObjectUtils.GetChildComponent<T>(root.transform, name);
	}

	/// <summary>Boots, ends a mission with two soldiers (one killed), research points and an unlock to win, opens the results.</summary>
	static ResultsScreen15 OpenResults(ModeResults mode)
	{
		World.Boot();
		CurrentMissionResults.Instance().MissionFinished(mode, true);
		// These values come back on the results list as 50% and 30 for the first soldier, and KIA
		// and 20 for the second, whose -1 marks the killed one.
		CurrentMissionResults.Instance().AddSoldierResult(SoldierRoster.Instance().CreateNewSoldier(0, 0), 0.5f, 30, 0);
		CurrentMissionResults.Instance().AddSoldierResult(SoldierRoster.Instance().CreateNewSoldier(0, 0), -1f, 20, 0);
		// Ten research points and the GunTurretL2Tower unlock are the rewards that continue must
		// apply.
		CurrentMissionSetup.Instance().Init(1, 2, eLocale.CITY, eMode.RESCUE, eTimeOfDay.DAY, new MissionRewards { m_researchPoints = 10, m_equipmentUnlock = "GunTurretL2Tower" }, 1f, null, null);
		FlowController.Instance().LoadResultsScreen();
		ResultsScreen15 screen = null;
		// Allows up to 30 frames for the results scene and returns null if its screen never
		// appears.
		for (int i = 0; i < 30 && screen == null; i++)
		{
			Host.RunFrame();
			screen = (ResultsScreen15)Object.FindObjectOfType(typeof(ResultsScreen15));
		}
		return screen;
	}

	[Fact]
	public void SpecsAreKeptByModeOverriddenAndReappliedOnReset()
	{
		World.Reset();
		GameObject go = new GameObject("Missions");
		MissionSpecController controller = go.AddComponent<MissionSpecController>();
		// A spec with the raw mode value 6 sits alongside the others; only the closing error check
		// covers it.
		Spec(go, (eMode)6);
		Spec(go, eMode.RESCUE);
		// Of the two RESCUE specs, the later one, rescue, is the one kept for that mode.
		MissionSpec rescue = Spec(go, eMode.RESCUE), repair = Spec(go, eMode.REPAIR);
		Host.RunFrame();
		Assert.Same(rescue, controller.GetSpecForMode(eMode.RESCUE));
		Assert.Same(repair, controller.GetSpecForMode(eMode.REPAIR));
		// No SURVIVAL spec was added, so the lookup gives null.
		Assert.Null(controller.GetSpecForMode(eMode.SURVIVAL));
		MissionSpec other = Spec(new GameObject("Other"), eMode.RESCUE);
		// Both reset messages must drop the override and bring back the authored spec.
		foreach (string reset in new[] { "OnResetProfile", "OnResetScenario" })
		{
			controller.OverrideSpecs(new[] { other });
			Assert.Same(other, controller.GetSpecForMode(eMode.RESCUE));
			go.SendMessage(reset);
			Assert.Same(rescue, controller.GetSpecForMode(eMode.RESCUE));
		}
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void MissionCreatedEmptiesThePotsOntoTheAuthoredResearchPoints()
	{
		World.Reset();
		GameObject pots = new GameObject("Pots");
		pots.AddComponent<ZomberryPot>().m_capacity = 3f;
		pots.AddComponent<ResearchPot>().m_capacity = 4f;
		// The pots hold 3 zomberries and 4 research points. The first MissionCreated adds them to
		// the authored 5, giving 3 and 9; the second finds the pots empty and gives 0 and 5, so
		// the authored value is the base each time, not the previous sum.
		MissionRewards rewards = new MissionRewards { m_researchPoints = 5 };
		rewards.Init();
		rewards.MissionCreated();
		Assert.Equal((3, 9), (rewards.m_zomberries, rewards.m_researchPoints));
		rewards.MissionCreated();
		Assert.Equal((0, 5), (rewards.m_zomberries, rewards.m_researchPoints));
	}

	[Fact]
	public void ModesAreGradedStricterForAnUnlockMission()
	{
		World.Reset();
		// Out of 3: saving 3 is gold either way and 2 is silver either way; 1 is silver for a
		// plain mission but fails an unlock mission; 0 fails both.
		foreach (var (saved, plain, unlock) in new[] { (3, eModeResult.GOLD, eModeResult.GOLD), (2, eModeResult.SILVER, eModeResult.SILVER),
			(1, eModeResult.SILVER, eModeResult.FAILED), (0, eModeResult.FAILED, eModeResult.FAILED) })
		{
			Assert.Equal((plain, unlock), (new RescueResults(saved, 3).GetResult(false), new RescueResults(saved, 3).GetResult(true)));
		}
		List<string> panels = new List<string> { "Earlier" };
		ModeResults rescue = new RescueResults(3, 4);
		// GetPanelsList appends to the list it is given rather than replacing it.
		rescue.GetPanelsList(ref panels);
		Assert.Equal(new[] { "Earlier", "RescueResults" }, panels);
		// Three saved out of four gives 0.75.
		Assert.Equal(0.75f, rescue.GetRewardPercentage());
		ExterminationResults half = new ExterminationResults(0.5f, 0f);
		// Half extermination is silver for a plain mission but fails an unlock mission; full
		// extermination is gold even for an unlock mission.
		Assert.Equal((eModeResult.GOLD, eModeResult.SILVER, eModeResult.FAILED), (new ExterminationResults(1f, 0f).GetResult(true), half.GetResult(false), half.GetResult(true)));
	}

	[Fact]
	public void ResultsScreenAloneLoadsItsDataAndPlaysModeRewardsAndSoldierPanelsThenContinue()
	{
		World.Reset();
		Scenes.Register();
		SceneManager.LoadScene("Boot");	// its objects only: the results screen loads next, before the boot starts
		SceneManager.LoadScene("ResultsScreen15");
		List<string> shown = new List<string>();
		string last = null;
		// Runs up to 600 frames and stops once the continue button shows. Each frame records the
		// first list entry's name and labels whenever they change, so shown becomes the sequence
		// of panels played.
		for (int i = 0; i < 600 && last != "Continue"; i++)
		{
			Host.RunFrame();
			ResultsScreen15 screen = (ResultsScreen15)Object.FindObjectOfType(typeof(ResultsScreen15));
			Transform list = screen.GetComponentInChildren<ListWidget>().transform;
			// An empty list keeps the previous value, so a gap between panels is not recorded.
			string now = list.childCount == 0 ? last : list.GetChild(0).name + " " + string.Join(",", list.GetChild(0).GetComponentsInChildren<UILabel>().Select(l => l.text));
			// The continue button counts only after some panel has been seen.
			if (last != null && Child<Collider>(screen, "ContinueButton").gameObject.activeSelf)
			{
				now = "Continue";
			}
			if (now != last)
			{
				shown.Add(last = now);
			}
		}
		// Panels play one at a time in the order mode result, rewards, soldier results, then
		// continue.
		Assert.Equal(new[] { "ExterminationResults FAILED", "RewardsPanel 105,5,6,GunTurretL2Tower", "SoldierResultsPanel ", "Continue" }, shown);
		Assert.Equal(6, SoldierRoster.Instance().m_soldiers.Count);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void SetWarPointsTwiceAwardsOnlyTheDifferenceAndAddTicksTheLabel()
	{
		ResultsScreen15 screen = OpenResults(new RescueResults(1, 1));
		UILabel label = Child<UILabel>(screen, "WarPointsLabel");
		// The second call sets 150 as the total, so only 50 more is awarded, and the label changes
		// at once.
		screen.SetWarPoints(100);
		screen.SetWarPoints(150);
		Assert.Equal((150L, "150"), (PlayerData15.Instance().GetPoints(), label.text));
		// Adding makes the label tick upward over frames: after 15 frames it is between the two
		// values, and by 35 frames it shows 1,150 with a thousands separator and has stopped.
		screen.AddWarPoints(1000);
		Assert.True(screen.IsWarPointsTicking());
		World.RunFrames(15);
		Assert.NotEqual("150", label.text);
		Assert.NotEqual("1,150", label.text);
		World.RunFrames(20);
		Assert.Equal((false, 1150, 1150L, "1,150"), (screen.IsWarPointsTicking(), screen.GetWarPoints(), PlayerData15.Instance().GetPoints(), label.text));
	}

	[Fact]
	public void ContinueAppliesTheResultsOnceAndLoadsTheFrontEnd()
	{
		// One of two civilians was rescued, so the first widget shows success and the second shows
		// failure.
		ResultsScreen15 screen = OpenResults(new RescueResults(1, 2));
		SoldierData[] soldiers = SoldierRoster.Instance().m_soldiers.ToArray();
		string[] states = screen.GetComponentsInChildren<CivilianResultWidget>().Select(c => string.Join(",", new[] { "SuccessState", "FailState" }
			.Select(n => GameObjectUtils.FindChildGameObject(c.transform, n)).Where(g => g.activeSelf).Select(g => g.name + " " + g.GetComponentInChildren<UILabel>().text))).ToArray();
		Assert.Equal(new[] { "SuccessState Civilian 1", "FailState Civilian 2" }, states);
		// Two hundred frames let every panel play and the continue button appear; by then 50 war
		// points have been awarded.
		World.RunFrames(200);
		Collider continueButton = Child<Collider>(screen, "ContinueButton");
		Assert.True(continueButton.gameObject.activeSelf);
		Assert.Equal(50L, PlayerData15.Instance().GetPoints());
		string[] shown = screen.GetComponentInChildren<ListWidget>().GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
		Assert.Equal(new[] { "Soldier 4", "50%", "30", "Soldier 5", "KIA", "20" }, shown);
		int researchPoints = PlayerData15.Instance().GetNumResearchPoints();
		screen.SendMessage("OnContinueClicked");
		// The button's collider is disabled at once on the click.
		Assert.False(continueButton.enabled);
		// The 10 authored research points scaled by the 1-of-2 rescue give 5.
		Assert.Equal(researchPoints + 5, PlayerData15.Instance().GetNumResearchPoints());
		// The killed fifth soldier is removed and the first four keep their order; the fourth has
		// gained its 30 xp.
		Assert.Equal(soldiers.Take(4), SoldierRoster.Instance().m_soldiers);
		Assert.Equal(30, soldiers[3].m_xp);
		Assert.True(EquipmentDatabase.Instance().IsOwned("GunTurretL2Tower"));
		World.RunFrames(80);
		Assert.NotNull(FrontEndStateController.Instance());
		Assert.Equal(FlowController.eState.FRONTEND, FlowController.Instance().GetState());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}
}

/*
 * Checks the roster screen, soldier training and stat limits, the narrative director's message
 * order, and the notifications scheduled on pause or quit. Most tests begin from World.NewGame,
 * open front-end screens, and read UILabel texts and active states through the small helpers at
 * the top. Narrative instead builds a small front end by hand and hands its director and globe
 * locations to the test. Signals go through SigslotController with a single argument each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests
{
	// One object per name under parent, each with the components; returns the last.
	static GameObject Add(GameObject parent, string names, params Type[] types)
	{
		// go is declared outside the loop so the last object made is returned; the lambda uses it
		// within the same pass. A null parent makes root objects.
		GameObject go = null;
		foreach (string name in names.Split(' '))
		{
			go = new GameObject(name);
			go.transform.parent = parent ? parent.transform : null;
			Array.ForEach(types, t => go.AddComponent(t));
		}
		return go;
	}

	/// <summary>
	/// With several names, only the component on the last object is returned, which Narrative uses
	/// to set only Athens' longitude.
	/// </summary>
	static T Add<T>(GameObject parent, string name) where T : Component { return Add(parent, name, typeof(T)).GetComponent<T>(); }
	static GameObject Child(Component root, string name) { return GameObjectUtils.FindChildGameObject(root.transform, name); }
	static string Text(Component root, string name) { return Child(root, name).GetComponent<UILabel>().text; }
	static GameObject Dialog(string name) { return Child(DialogManager.Instance(), name); }
	static bool Shown(string dialog) { return Dialog(dialog).activeSelf; }
	static void Signal(string name, object arg) { SigslotController.SendSignal(name, new[] { arg }); }
	static bool NoErrors() { return !Host.Log.Any(l => l.StartsWith("Error:")); }

	// A new game's roster screen opened again; its rows top to bottom.
	static Transform[] Open()
	{
		FrontEndStateController.Instance().TransitionToNewScreen("RosterScreen");
		Host.RunFrame();
		Transform list = Program.Find("Frontend/RosterScreen/List").transform;
		// GetComponentsInChildren also returns the list itself and deeper children. Keeping only
		// direct children drops both, and sorting on -y puts the highest row first.
		return list.GetComponentsInChildren<Transform>().Where(t => t.parent == list).OrderBy(t => -t.localPosition.y).ToArray();
	}

	[Fact]
	public void RosterListSortsByIdRecruitsLastWithoutDuplicates()
	{
		World.NewGame();
		SoldierRoster roster = SoldierRoster.Instance();
		// The soldiers are reversed, so rows come out in ID order only if the screen sorts them.
		roster.m_soldiers.Reverse();
		roster.m_recruitLevels = new List<int> { 1, 0 };
		// Recruit rows show these costs by index, with 2500 formatted as "2,500"; the premium
		// recruit row shows 40.
		roster.m_recruitCosts = new[] { 100, 2500 };
		roster.m_premiumRecruitLevels = new List<int> { 2 };
		// The screen is opened twice; the second pass checks that reopening does not add the rows
		// again.
		for (int i = 0; i < 2; i++)
		{
			Transform[] rows = Open();
			Assert.Equal("Soldier 1,Soldier 2,Soldier 3,Recruit 0,Recruit 1,Recruit 2", string.Join(",", rows.Select(r => r.name)));
			Assert.Equal("100 2,500 40", string.Join(" ", rows.Skip(3).Select(r => Text(r, "CostLabel"))));
		}
	}

	[Fact]
	public void RosterRowsShowStateAndTheirButtonsWork()
	{
		World.NewGame();
		// Squad Alpha's outpost at tower 3.
		GameObject towers = new GameObject("Towers");
		GlobeTowerLocationData tower = Add<GlobeTowerLocationData>(towers, "Tower");
		tower.m_locationID = 3;
		tower.m_tower = Add(null, "Outpost", typeof(GlobeOutPostTowerData));
		tower.m_tower.GetComponent<GlobeOutPostTowerData>().m_squadName = "Alpha";
		towers.AddComponent<TowerLocationDataController>();
		SoldierData[] soldiers = SoldierRoster.Instance().m_soldiers.ToArray();
		// Soldier 0 is at outpost 3, so that outpost's squad name Alpha shows as its status.
		soldiers[0].m_outpostLocationID = 3;
		soldiers[0].m_location = SoldierRoster.Location.OUTPOST;
		soldiers[1].m_premium = true;
		soldiers[2].m_location = SoldierRoster.Location.HELICOPTER;
		// m_level 4 is shown as 5 in the LevelLabel.
		soldiers[2].m_level = 4;
		Transform[] rows = Open();
		Assert.Equal("Alpha 5 Assigned", Text(rows[0], "StatusLabel") + " " + Text(rows[2], "LevelLabel") + " " + Text(rows[2], "StatusLabel"));
		// A premium soldier's row hides its retire button.
		Assert.False(Child(rows[1], "RetireButton").activeSelf);

		rows[2].SendMessage("OnUnassignClicked");
		Assert.True(Text(rows[2], "StatusLabel") == "At base" && Child(rows[2], "UnassignedState").activeSelf);
		rows[2].SendMessage("OnRetireClicked");
		// After a frame, retiring has destroyed both the row and the soldier, so Unity's == null
		// holds for both.
		Host.RunFrame();
		Assert.True(SoldierRoster.Instance().m_soldiers.Count == 2 && rows[2] == null && soldiers[2] == null && NoErrors());
	}

	[Fact]
	public void TrainingShowsTheRowsSoldierAndUpgradesAStatOnlyWhenUpgradableAndPaidFor()
	{
		World.NewGame();
		Program.Find("Frontend/RosterScreen/List/Soldier 2").SendMessage("OnTrainingClicked");
		Transform screen = Program.Find("Frontend/SoldierTrainingScreen").transform;
		// Name, available XP, and the levels of health, accuracy, speed and reload after each click.
		foreach ((string stat, int xp, string shown) in new[] { ("", 0, "Soldier 2 1500 1111"), ("Health", 0, "Soldier 2 500 2111"), ("Speed", 0, "Soldier 2 500 2111"),
			("Health", 10000, "Soldier 2 8500 3111"), ("Health", 0, "Soldier 2 8500 3111") })
		{
			// Soldier 2 starts with 1500 XP. Health to 2 costs 1000, leaving 500, and Speed is not
			// bought with 500. After 10000 more, Health to 3 costs 2000, leaving 8500. A further
			// Health click changes nothing, even with enough XP.
			SoldierRoster.Instance().m_soldiers[1].AddXP(xp);
			// The empty stat sends OnUpgradeClicked, which needs no receiver, so the first pass
			// only reads the starting state.
			screen.SendMessage("OnUpgrade" + stat + "Clicked", null, SendMessageOptions.DontRequireReceiver);
			Assert.Equal(shown, Text(screen, "NameLabel") + " " + Text(screen, "XPLabel") + " " + string.Concat(screen.GetComponentsInChildren<UILabel>().Where(l => l.name == "LevelLabel").Select(l => l.text)));
		}
	}

	[Fact]
	public void SoldierStatUpgradeLimits()
	{
		World.NewGame();
		SoldierData soldier = SoldierRoster.Instance().m_soldiers[0];
		SoldierStat stat = soldier.GetComponentInChildren<SoldierStat>();
		// (soldier level, stat level, upgradable) up to max level 5
		foreach ((int level, int statLevel, bool upgradable) in new[] { (4, 1, true), (4, 2, false), (9, 2, true), (9, 3, false), (18, 5, false) })
		{
			// The table shows the caps: soldier level 4 allows stat level 2 but not 3, level 9
			// allows 3 but not 4, and stat level 5 is never upgradable.
			soldier.m_level = level;
			stat.SetLevel(statLevel);
			Assert.Equal(upgradable, stat.IsUpgradable());
		}
	}

	// The front end with its dialogs, Berlin and Athens (helicopter 0 there) on the globe, the director.
	static void Narrative(Action<FENarrativeDirector, GlobeLocationData[]> test)
	{
		World.Reset();
		FENarrativeDirector director = null;
		// Everything is made inside Host.Build, and a frame runs before the test uses it.
		Host.Build(() =>
		{
			GameObject game = Add(null, "Game", typeof(TimeScaleController), typeof(ZomberryParams), typeof(GameStateDataController), typeof(TimeData), typeof(FrontEndStateController),
				typeof(PettyData), typeof(OutbreakDataController), typeof(BattleLogWidget), typeof(SoldierRoster), typeof(GlobeController), typeof(HelicopterDataController), typeof(EquipmentDatabase));
			game.GetComponent<HelicopterDataController>().m_helicopters = new[] { new HelicopterData { m_locationID = 1 } };
			Add<GlobeLocationData>(Add(null, "Globe", typeof(GlobeDataController)), "Berlin Athens").m_longitude = 23f;
			Scenes.BuildDialogs(new GameObject("Frontend"));
			director = Add<FENarrativeDirector>(null, "Director");
		});
		Host.RunFrame();
		// Locations come in hierarchy order, Berlin then Athens; only Athens has longitude 23.
		test(director, GlobeDataController.Instance().GetComponentsInChildren<GlobeLocationData>());
		// Any error logged during the test fails it.
		Assert.True(NoErrors());
	}

	[Fact]
	public void NarrativeQueuesLateOutbreaksAndShowsMessagesInOrder()
	{
		Narrative((director, locations) =>
		{
			// At 360 seconds an outbreak alone brings no Character message.
			TimeData.Instance().m_timePassed = 360f;
			Signal("OnOutbreakCreated", locations[0]);
			director.ShowPrimaryMessage();
			Assert.False(Shown("Character"));

			TimeData.Instance().m_timePassed = 400f;
			// At 400 seconds these signals yield, one per ShowPrimaryMessage call: Character, the
			// side mission brief for locations[1], the protection details for locations[0], then
			// Character again with the details closed.
			Signal("OnOutbreakCreated", locations[0]);
			Signal("OnMissionCreated", locations[1]);
			Signal("OnLocationSignedUp", locations[0]);
			Signal("OnHelicopterReadyForMission", 0);
			director.ShowPrimaryMessage();
			Assert.True(Shown("Character"));
			director.ShowPrimaryMessage();
			Assert.Equal("雅典", Text(Dialog("SideMissionBrief").transform, "LocationLabel"));
			director.ShowPrimaryMessage();
			Assert.Equal("柏林", Text(Dialog("ProtectionMissionDetails").transform, "LocationLabel"));
			director.ShowPrimaryMessage();
			Assert.True(Shown("Character") && !Shown("ProtectionMissionDetails"));
		});
	}

	[Fact]
	public void LargeOutbreakHintShowsOnceThenNoticeLeadsToBrief()
	{
		Narrative((director, locations) =>
		{
			// With 4 target links, the first outbreak gets the full Character dialog and the
			// second only CharacterSmall.
			OutbreakDataController.Instance().m_lastTargetNumLinksToInfect = 4;
			Signal("OnOutbreakStarted", locations[0]);
			Assert.True(Shown("Character"));
			Signal("OnOutbreakStarted", locations[1]);
			Assert.True(Shown("CharacterSmall") && !Shown("Character"));
			Dialog("CharacterSmall").SendMessage("OnGotoClicked");
			locations[1].m_sideMissionActive = true;
			// The brief waits while the globe turns; after four frames the globe is at Athens'
			// longitude 23 and the brief is open.
			director.ShowMissionBreif(locations[1]);
			Assert.False(Shown("SideMissionBrief"));
			World.RunFrames(4);
			Assert.True(GlobeController.Instance().m_long == 23f && Shown("SideMissionBrief"));
		});
	}

	// The scheduled delays in id order, in whole minutes (a delay is floored a moment after it is set).
	static void AssertDelays(params int[] expected)
	{
		// Adding 2 seconds before flooring to whole minutes absorbs the small drift: 3598 gives
		// 3600 / 60 * 60 = 3600.
		Assert.Equal(expected, NotificationsAndroid.Scheduled.OrderBy(n => n.id).Select(n => (n.delaySeconds + 2) / 60 * 60));
	}

	[Fact]
	public void NotificationsScheduledOnPauseOrQuitAndCancelledOnResume()
	{
		World.Boot();
		// A time bar two of four 30-minute segments short, a weapon and a role researched in an hour.
		TimeData.Instance().m_accelerationBar = 0.5f;
		double hour = CurrentTime.GetCurrentTimeInSeconds() + 3600;
		EquipmentDatabase.Instance().m_researchables = new List<Researchable> { new Researchable { m_isEquipment = true, m_finishTime = hour }, new Researchable { m_finishTime = hour } };
		// Boost durations are in days: 3/24 is three hours and 70/1440 is seventy minutes.
		PlayerData15.Instance().AwardBoost(PlayerData15.eBoostType.XP, 0.5f, 3f / 24f);
		PlayerData15.Instance().AwardBoost(PlayerData15.eBoostType.XP, 0.5f, 70f / 1440f);
		Host.SetApplicationPaused(true);
		// Pausing twice still leaves five notifications, not ten.
		Host.SetApplicationPaused(true);
		AssertDelays(1800, 3600, 7200, 3600, 86400);
		// Resuming cancels all of them, and quitting schedules the same five again.
		Host.SetApplicationPaused(false);
		AssertDelays();
		Application.Quit();
		AssertDelays(1800, 3600, 7200, 3600, 86400);

		Host.SetApplicationPaused(false);
		// With notifications disabled, pausing schedules none.
		ProfileManager.Instance().m_notificationsEnabled = false;
		Host.SetApplicationPaused(true);
		AssertDelays();
	}
}

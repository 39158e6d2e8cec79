using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SoldierTests
{
	// One object per name under parent, each with the components; returns the last.
	static GameObject Add(GameObject parent, string names, params Type[] types)
	{
		GameObject go = null;
		foreach (string name in names.Split(' '))
		{
			go = new GameObject(name);
			go.transform.parent = parent ? parent.transform : null;
			Array.ForEach(types, t => go.AddComponent(t));
		}
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component { return Add(parent, name, typeof(T)).GetComponent<T>(); }
	static GameObject Child(Component root, string name) { return GameObjectUtils.FindChildGameObject(root.transform, name); }
	static string Text(Component root, string name) { return Child(root, name).GetComponent<UILabel>().text; }
	static GameObject Dialog(string name) { return Child(DialogManager.Instance(), name); }
	static bool Shown(string dialog) { return Dialog(dialog).activeSelf; }
	static void Signal(string name, object arg) { SigslotController.SendSignal(name, new[] { arg }); }
	static bool NoErrors() { return !Host.Log.Any(l => l.StartsWith("Error:")); }

	// The roster list, soldiers 0-2, recruits of levels 1, 0 and premium 2, squad Alpha at tower 3.
	static SoldierRosterList Roster()
	{
		World.Reset();
		GameObject row = Host.NewPrefab("Row"), recruit = Host.NewPrefab("Recruit"), soldier = Host.NewPrefab("Soldier");
		row.AddComponent<SoldierRosterListItem>();
		recruit.AddComponent<SquadSelectRecruitItem>();
		soldier.AddComponent<SoldierData>();
		Add(row, "NameLabel LevelLabel StatusLabel", typeof(UILabel));
		Add(row, "AssignedState UnassignedState RetireButton UnassignButton");
		Add(recruit, "LevelLabel CostLabel", typeof(UILabel));
		SoldierRosterList list = null;
		Host.Build(() =>
		{
			GameObject game = Add(null, "Game", typeof(FrontEndStateController), typeof(ZomberryParams), typeof(SoldierRoster), typeof(TowerLocationDataController));
			GlobeTowerLocationData tower = Add<GlobeTowerLocationData>(game, "Tower");
			tower.m_locationID = 3;
			tower.m_tower = Add(null, "Outpost", typeof(GlobeOutPostTowerData));
			tower.m_tower.GetComponent<GlobeOutPostTowerData>().m_squadName = "Alpha";
			SoldierRoster roster = game.GetComponent<SoldierRoster>();
			roster.m_soldierPrefab = soldier;
			roster.m_recruitLevels = new List<int> { 1, 0 };
			roster.m_recruitCosts = new[] { 100, 2500 };
			roster.m_premiumRecruitLevels = new List<int> { 2 };
			list = Add(null, "List", typeof(SRUIGrid), typeof(SoldierRosterList)).GetComponent<SoldierRosterList>();
			list.m_soldierItem = row;
			list.m_soldierRecruitItem = recruit;
		});
		for (int i = 0; i < 3; i++)
		{
			SoldierRoster.Instance().CreateNewSoldier(0, 0);
		}
		return list;
	}

	// Opens the list's screen; the rows top to bottom.
	static Transform[] Open(SoldierRosterList list)
	{
		list.SendMessage("OnTransitionToScreenStarted");
		Host.RunFrame();
		return list.GetComponentsInChildren<Transform>().Where(t => t.parent == list.transform).OrderBy(t => -t.localPosition.y).ToArray();
	}

	[Fact]
	public void RosterListSortsByIdRecruitsLastWithoutDuplicates()
	{
		SoldierRosterList list = Roster();
		SoldierRoster.Instance().m_soldiers.Reverse();
		for (int i = 0; i < 2; i++)
		{
			Transform[] rows = Open(list);
			Assert.Equal("Soldier 1,Soldier 2,Soldier 3,Recruit 0,Recruit 1,Recruit 2", string.Join(",", rows.Select(r => r.name)));
			Assert.Equal("100 2,500 40", string.Join(" ", rows.Skip(3).Select(r => Text(r, "CostLabel"))));
		}
	}

	[Fact]
	public void RosterRowsShowStateAndTheirButtonsWork()
	{
		SoldierRosterList list = Roster();
		SoldierData[] soldiers = SoldierRoster.Instance().m_soldiers.ToArray();
		soldiers[0].m_outpostLocationID = 3;
		soldiers[0].m_location = SoldierRoster.Location.OUTPOST;
		soldiers[1].m_premium = true;
		soldiers[2].m_location = SoldierRoster.Location.HELICOPTER;
		soldiers[2].m_level = 4;
		Transform[] rows = Open(list);
		Assert.Equal("Alpha 5 Assigned", Text(rows[0], "StatusLabel") + " " + Text(rows[2], "LevelLabel") + " " + Text(rows[2], "StatusLabel"));
		Assert.False(Child(rows[1], "RetireButton").activeSelf);

		rows[2].SendMessage("OnUnassignClicked");
		Assert.True(Text(rows[2], "StatusLabel") == "At base" && Child(rows[2], "UnassignedState").activeSelf);
		rows[2].SendMessage("OnRetireClicked");
		Host.RunFrame();
		Assert.True(SoldierRoster.Instance().m_soldiers.Count == 2 && rows[2] == null && soldiers[2] == null);
		rows[0].SendMessage("OnTrainingClicked");
		Assert.Same(soldiers[0], FrontEndStateController.Instance().GetSelectedSoldier());
		Assert.True(FrontEndStateController.Instance().IsAtScreen("SoldierTrainingScreen") && NoErrors());
	}

	[Fact]
	public void SoldierStatCostAndUpgradeLimits()
	{
		World.Reset();
		SoldierData soldier = Add<SoldierData>(null, "Soldier");
		SoldierStat stat = Add<SoldierStat>(soldier.gameObject, "Health");
		stat.m_xpToUpgrade = new NormalisedAnimationCurve { m_maxX = 3, m_values = new[] { 1740f, 3740f } };
		Host.RunFrame();
		soldier.m_xp = 1500;
		Assert.True(stat.GetUpgradeCost() == 1500 && stat.CanAfford());
		// (soldier level, stat level, upgradable) up to max level 3
		foreach ((int level, int statLevel, bool upgradable) in new[] { (4, 1, true), (4, 2, false), (9, 2, true), (9, 3, false), (12, 3, false) })
		{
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
		Host.Build(() =>
		{
			GameObject game = Add(null, "Game", typeof(TimeScaleController), typeof(ZomberryParams), typeof(GameStateDataController), typeof(TimeData), typeof(FrontEndStateController),
				typeof(PettyData), typeof(OutbreakDataController), typeof(BattleLogWidget), typeof(SoldierRoster), typeof(GlobeController), typeof(HelicopterDataController), typeof(EquipmentDatabase));
			game.GetComponent<HelicopterDataController>().m_helicopters = new[] { new HelicopterData { m_locationID = 1 } };
			Add(null, "PauseButton", typeof(OverlayPauseButton));
			Add(null, "Help", typeof(HelpManager));
			Add<GlobeLocationData>(Add(null, "Globe", typeof(GlobeDataController)), "Berlin Athens").m_longitude = 23f;
			GameObject dialogs = Add(null, "Dialogs", typeof(DialogManager));
			Add(dialogs, "Shared");
			foreach (FieldInfo field in typeof(DialogManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType.Name.EndsWith("Dialog")))
			{
				GameObject dialog = Add(dialogs, field.Name == "m_characterDialog" ? "Character" : field.Name == "m_characterSmallDialog" ? "CharacterSmall" : field.FieldType.Name, field.FieldType);
				Add(dialog, "MessageLabel", typeof(UILabel), typeof(UILabelTicker));
				Add(dialog, "LocationLabel ZomberriesLabel", typeof(UILabel));
				Add(Add(dialog, "GotoButton"), "GotoLabel", typeof(UILabel));
			}
			director = Add<FENarrativeDirector>(null, "Director");
		});
		Host.RunFrame();
		test(director, GlobeDataController.Instance().GetComponentsInChildren<GlobeLocationData>());
		Assert.True(NoErrors());
	}

	[Fact]
	public void NarrativeQueuesLateOutbreaksAndShowsMessagesInOrder()
	{
		Narrative((director, locations) =>
		{
			TimeData.Instance().m_timePassed = 360f;
			Signal("OnOutbreakCreated", locations[0]);
			director.ShowPrimaryMessage();
			Assert.False(Shown("Character"));

			TimeData.Instance().m_timePassed = 400f;
			Signal("OnOutbreakCreated", locations[0]);
			Signal("OnMissionCreated", locations[1]);
			Signal("OnLocationSignedUp", locations[0]);
			Signal("OnHelicopterReadyForMission", 0);
			director.ShowPrimaryMessage();
			Assert.True(Shown("Character"));
			director.ShowPrimaryMessage();
			Assert.Equal("雅典", Text(Dialog("SideMissionDetailsDialog").transform, "LocationLabel"));
			director.ShowPrimaryMessage();
			Assert.Equal("柏林", Text(Dialog("ProtectionMissionDetailsDialog").transform, "LocationLabel"));
			director.ShowPrimaryMessage();
			Assert.True(Shown("Character") && !Shown("ProtectionMissionDetailsDialog"));
		});
	}

	[Fact]
	public void LargeOutbreakHintShowsOnceThenNoticeLeadsToBrief()
	{
		Narrative((director, locations) =>
		{
			OutbreakDataController.Instance().m_lastTargetNumLinksToInfect = 4;
			Signal("OnOutbreakStarted", locations[0]);
			Assert.True(Shown("Character"));
			Signal("OnOutbreakStarted", locations[1]);
			Assert.True(Shown("CharacterSmall") && !Shown("Character"));
			Dialog("CharacterSmall").SendMessage("OnGotoClicked");
			locations[1].m_sideMissionActive = true;
			director.ShowMissionBreif(locations[1]);
			Assert.False(Shown("SideMissionDetailsDialog"));
			World.RunFrames(4);
			Assert.True(GlobeController.Instance().m_long == 23f && Shown("SideMissionDetailsDialog"));
		});
	}

	[Fact]
	public void SelectedResearchedEquipmentIsNotRecorded()
	{
		Narrative((director, locations) =>
		{
			Equipment[] items = { Add<Equipment>(EquipmentDatabase.Instance().gameObject, "Rifle"), Add<Equipment>(EquipmentDatabase.Instance().gameObject, "Pistol") };
			FrontEndStateController.Instance().SetSelectedEquipment(items[0]);
			Array.ForEach(new[] { items[0], items[1], items[1] }, e => Signal("OnEquipmentResearched", e));
			Assert.Equal(new[] { items[1] }, (List<Equipment>)typeof(FENarrativeDirector).GetField("m_researchedEquipment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(director));
		});
	}

	// The scheduled delays in id order, in whole minutes (a delay is floored a moment after it is set).
	static void AssertDelays(params int[] expected)
	{
		Assert.Equal(expected, NotificationsAndroid.Scheduled.OrderBy(n => n.id).Select(n => (n.delaySeconds + 2) / 60 * 60));
	}

	[Fact]
	public void NotificationsScheduledOnPauseOrQuitAndCancelledOnResume()
	{
		FlowTests.Boot();
		// A time bar two of four 30-minute segments short, a weapon and a role researched in an hour.
		TimeData.Instance().m_accelerationBar = 0.5f;
		double hour = CurrentTime.GetCurrentTimeInSeconds() + 3600;
		EquipmentDatabase.Instance().m_researchables = new List<Researchable> { new Researchable { m_isEquipment = true, m_finishTime = hour }, new Researchable { m_finishTime = hour } };
		PlayerData15.Instance().AwardBoost(PlayerData15.eBoostType.XP, 0.5f, 3f / 24f);
		PlayerData15.Instance().AwardBoost(PlayerData15.eBoostType.XP, 0.5f, 70f / 1440f);
		Host.SetApplicationPaused(true);
		Host.SetApplicationPaused(true);
		AssertDelays(1800, 3600, 7200, 3600, 86400);
		Host.SetApplicationPaused(false);
		AssertDelays();
		Application.Quit();
		AssertDelays(1800, 3600, 7200, 3600, 86400);

		Host.SetApplicationPaused(false);
		ProfileManager.Instance().m_notificationsEnabled = false;
		Host.SetApplicationPaused(true);
		AssertDelays();
	}
}

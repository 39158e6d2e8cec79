/*
 * Exercises saving and loading across several paths. A profile built under a persistent root is
 * written to a slot, replaced by another profile and read back. A save holding int points is read
 * into the long point fields. A corrupted entry stops the game and is not overwritten. Full runs
 * boot with Start and end with Quit, and a second Start reads what the first run saved. Tweak
 * files are saved as the editor does, then loaded from local storage, from the server folder, or
 * from cloud storage when the server lacks the file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavingTests
{
	// A profile from before points were saved as long: only the int keys, no other value.
	class OldPlayerSave : MonoBehaviour
	{
		/// <summary>
		/// Uses the same keys PlayerData15 reads, so OldIntPointsLoadIntoTheLongFields can check
		/// that values stored as int still load into the long fields.
		/// </summary>
		void OnSaveProfile(SaveProfileUtil profile)
		{
			int points = 1234;
			int maxPoints = 2000;
			profile.SerialiseValue("m_points", ref points);
			profile.SerialiseValue("m_maxPoints", ref maxPoints);
		}
	}

	// "Profile" (persistent) holding "Player", "Petty" and "Soldier" with its stat "Strength".
	static PersistantGameObject Profile<TPlayer>() where TPlayer : MonoBehaviour
	{
		// The root's name is also the PlayerPrefs key the profile is stored under, as
		// CorruptedEntryMarksLoadingFailedAndQuits reads it back by "Profile".
		GameObject root = new GameObject("Profile");
		PersistantGameObject persistent = root.AddComponent<PersistantGameObject>();
		new GameObject("Player").AddComponent<TPlayer>().transform.parent = root.transform;
		new GameObject("Petty").AddComponent<PettyData>().transform.parent = root.transform;
		GameObject soldier = new GameObject("Soldier");
		// Stats hang under the soldier object, not the root, so "Strength" is a grandchild that
		// GetComponentInChildren still finds.
		soldier.AddComponent<SoldierData>().transform.parent = root.transform;
		new GameObject("Strength").AddComponent<SoldierStat>().transform.parent = soldier.transform;
		// One frame lets the new components start up before a test writes, reads or looks them up.
		Host.RunFrame();
		return persistent;
	}

	static ProfileManager Manager()
	{
		return new GameObject("ProfileManager").AddComponent<ProfileManager>();
	}

	[Fact]
	public void ProfileRoundTripsThroughItsSlot()
	{
		World.Reset();
		ProfileManager manager = Manager();
		new GameObject("Notifications").AddComponent<NotificationManager>();
		PersistantGameObject root = Profile<PlayerData15>();
		PlayerData15 player = PlayerData15.Instance();
		PettyData petty = PettyData.Instance();
		SoldierData soldier = root.GetComponentInChildren<SoldierData>();
		SoldierStat stat = root.GetComponentInChildren<SoldierStat>();

		// Slot 0 gets the profile that is filled in below and saved.
		manager.NewProfile(0, "Ann");
		player.AdjustZomberries(30);
		player.AdjustCredits(20);
		player.AwardPoints(1000);
		player.AwardBoost(PlayerData15.eBoostType.XP, 0.5f, 2f);
		player.AddBonusGrenade(1f);
		player.AddHealthPacks(2);
		petty.m_tipNumber = 3;
		petty.m_shownMeleeHint = true;
		soldier.m_xp = 700;
		stat.SetLevel(2);
		// Saving can take several frames, so frames run until IsSaving clears, at most ten; the
		// assert after the loop fails if it is still saving.
		manager.Save(true, false);
		for (int i = 0; i < 10 && manager.IsSaving(); i++)
		{
			Host.RunFrame();
		}
		Assert.False(manager.IsSaving());

		// Switching to a new profile in slot 1 clears the player's values (zomberries back to 0,
		// hint unset). The remaining fields are then dirtied by hand, so the load has to overwrite
		// each of them.
		manager.NewProfile(1, "Bob");
		Assert.Equal(0, player.GetNumZomberries());
		Assert.False(petty.m_shownMeleeHint);
		petty.m_tipNumber = 9;
		soldier.m_xp = 0;
		stat.SetLevel(0);

		manager.Load(0);
		// A new profile brings 5 research points and 1 health pack, so 1 + 2 gives 3. Points are
		// compared as 1000L because a boxed int would not equal a boxed long.
		Assert.Equal(new object[] { 5, 30, 20, 1000L, 0.5f, 1, 3 }, new object[] { player.GetNumResearchPoints(), player.GetNumZomberries(),
			player.GetNumCredits(), player.GetPoints(), player.GetBoostAmount(PlayerData15.eBoostType.XP), player.GetNumBonusGrenades(), player.GetNumHealthPacks() });
		Assert.Equal(3, petty.m_tipNumber);
		Assert.True(petty.m_shownMeleeHint);
		Assert.Equal(700, soldier.m_xp);
		Assert.Equal(2, stat.GetLevel());
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error:"));
	}

	[Fact]
	public void OldIntPointsLoadIntoTheLongFields()
	{
		World.Reset();
		PersistantGameObject old = Profile<OldPlayerSave>();
		// The object is destroyed and a frame run so its deferred destruction completes before a
		// second "Profile" with the same names is built.
		old.Write();
		Object.Destroy(old.gameObject);
		Host.RunFrame();

		PersistantGameObject root = Profile<PlayerData15>();
		PlayerData15.Instance().AddHealthPacks(4);
		root.Read();
		// 1234 was written as an int under m_points and comes back as a long.
		Assert.Equal(1234L, PlayerData15.Instance().GetPoints());
		Assert.False(PlayerData15.Instance().GetPointsDirty());	// max points 2000 came back too
		Assert.Equal(4, PlayerData15.Instance().GetNumHealthPacks());	// absent from the save: left as it was
	}

	[Fact]
	public void CorruptedEntryMarksLoadingFailedAndQuits()
	{
		// Covers two corruptions: text that is no save at all, and a real save with one character
		// changed.
		foreach (bool tampered in new[] { false, true })
		{
			World.Reset();
			ProfileManager manager = Manager();
			PersistantGameObject root = Profile<PlayerData15>();
			manager.Save(false, false);
			string saved = PlayerPrefs.GetString("Profile");
			// Index 20 becomes 'B' if it was 'A' and 'A' otherwise, so it always differs; this
			// needs a saved string of at least 21 characters.
			string corrupt = tampered ? saved.Substring(0, 20) + (saved[20] == 'A' ? 'B' : 'A') + saved.Substring(21) : "not a save";
			PlayerPrefs.SetString("Profile", corrupt);

			root.Read();
			// A failed read ends the game and reports a Load Failed analytics event.
			Assert.True(Host.HasQuit);
			Assert.Contains(Host.Log, line => line.StartsWith("Analytics event: Load Failed Error="));
			manager.Save(false, false);
			Assert.Equal(corrupt, PlayerPrefs.GetString("Profile"));	// the unread profile is not overwritten
		}
	}

	// Starts the example's game in the world's data folder, as the program does; a second call is the next run.
	static PlayerData15 Start()
	{
		World.Boot(Path.GetDirectoryName(Application.dataPath));
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error:"));
		return PlayerData15.Instance();
	}

	// As the example's scripted run: to the front end, then the back key (to the mission screen, as in a
	// stage, then the quit dialog) and yes in the quit dialog.
	static void Quit()
	{
		// After start, 80 frames let the front end load before any key is pressed.
		Program.Find("TitleScreen15/TitleScreen").SendMessage("OnStartClicked");
		World.RunFrames(80);
		for (int i = 0; i < 2; i++)
		{
			Host.PressKey(KeyCode.Escape);
			World.RunFrames(10);
		}
		Program.Find("Frontend/Dialogs/ConfirmQuit").SendMessage("OnYesClicked");
		World.RunFrames(5);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void FirstRunStartsANewProfile()
	{
		World.Reset();
		PlayerData15 player = Start();
		// A new profile starts with 5 research points and 1 health pack.
		Assert.Equal(new[] { 5, 1 }, new[] { player.GetNumResearchPoints(), player.GetNumHealthPacks() });
	}

	[Fact]
	public void TheNextRunReadsBackWhatTheLastSaved()
	{
		World.Reset();
		PlayerData15 player = Start();
		player.AdjustZomberries(30);
		player.AddHealthPacks(2);
		// There is no World.Reset between the runs, so the second Start reads the save written on
		// quit: 30 zomberries and 1 + 2 = 3 health packs.
		Quit();
		player = Start();
		Assert.Equal(new[] { 5, 30, 3 }, new[] { player.GetNumResearchPoints(), player.GetNumZomberries(), player.GetNumHealthPacks() });
	}

	[Fact]
	public void RecruitsComeBackAndNoIDIsGivenTwice()
	{
		World.Reset();
		Start();
		SoldierRoster roster = SoldierRoster.Instance();
		// kept is level 2 with 700 XP; killed is created second, so its ID is the higher of the
		// two.
		SoldierData kept = roster.CreateNewSoldier(2, 700), killed = roster.CreateNewSoldier(0, 0);
		// Counted before the kill, so after the reload one soldier fewer is expected.
		int count = roster.m_soldiers.Count;
		SoldierStat[] stats = kept.GetComponentsInChildren<SoldierStat>(true);
		foreach (SoldierStat stat in stats)
		{
			stat.SetLevel(2);
		}
		roster.SoldierKilled(killed);
		Quit();
		Start();
		roster = SoldierRoster.Instance();
		SoldierData soldier = roster.m_soldiers.Single(s => s.GetID() == kept.GetID());
		// The reloaded soldier is looked up by ID. It must keep its object name "Soldier" plus ID,
		// as well as its name, level and XP.
		Assert.Equal(new object[] { count - 1, "Soldier" + kept.GetID(), kept.GetName(), 2, 700 }, new object[] { roster.m_soldiers.Count, soldier.name, soldier.GetName(), soldier.GetLevel(), soldier.m_xp });
		Assert.Equal(stats.Length, soldier.GetComponentsInChildren<SoldierStat>(true).Count(s => s.GetLevel() == 2));
		// The next ID follows the killed soldier's, so the counter survives the restart and a
		// removed soldier's ID is not handed out again.
		Assert.Equal(killed.GetID() + 1, roster.CreateNewSoldier(0, 0).GetID());
	}

	static ProfileWidget Widget(int slot)
	{
		ProfileWidget widget = null;
		// The slot gets children named LoadButton, with the UILabel that Label reads, and
		// DeleteButton, whose active state DeleteShown reads.
		Host.Build(() =>
		{
			GameObject go = new GameObject("Slot" + slot);
			new GameObject("LoadButton").AddComponent<UILabel>().transform.parent = go.transform;
			new GameObject("DeleteButton").transform.parent = go.transform;
			widget = go.AddComponent<ProfileWidget>();
			widget.m_slot = slot;
		});
		return widget;
	}

	static string Label(ProfileWidget widget)
	{
		return widget.GetComponentInChildren<UILabel>().text;
	}

	static bool DeleteShown(ProfileWidget widget)
	{
		return GameObjectUtils.FindChildGameObject(widget.transform, "DeleteButton").activeSelf;
	}

	[Fact]
	public void ProfileWidgetShowsItsSlotAndDeletesIt()
	{
		World.Reset();
		Manager().NewProfile(0, "Ann");
		ProfileWidget used = Widget(0);
		ProfileWidget empty = Widget(1);
		// One frame lets both widgets fill in from the manager.
		Host.RunFrame();
		string emptyText = Localization.instance.Get("TEXT_Profile_Empty");
		Assert.Equal("Ann", Label(used));
		Assert.True(DeleteShown(used));
		Assert.Equal(emptyText, Label(empty));
		Assert.False(DeleteShown(empty));

		// Delete updates the label and the button without another frame, and it removes the
		// profile from slot 0.
		used.SendMessage("OnDeleteClicked");
		Assert.Equal(emptyText, Label(used));
		Assert.False(DeleteShown(used));
		Assert.False(ProfileManager.Instance().ProfileExists(0));
	}

	static ZomberryParams Tweaks()
	{
		GameObject go = new GameObject("ZomberryParams");
		// m_fileName names the tweak file that the saves and loads below use.
		go.AddComponent<OnlineTweakedGameObject>().m_fileName = "ZomberryParams.bin";
		ZomberryParams tweaks = go.AddComponent<ZomberryParams>();
		Host.RunFrame();
		return tweaks;
	}

	// Saves as the editor does, whose working folder is the project (above dataPath); returns the file written.
	static string SaveInEditor(ZomberryParams tweaks, int fuelCost, int recruitCost)
	{
		tweaks.m_fillHeloicopterFuelCost = fuelCost;
		tweaks.m_premiumRecruitCosts[2] = recruitCost;
		// The working folder and editor flag change only inside the try and are put back in
		// finally, so a failing Save does not leave later code in the project folder or in editor
		// mode.
		string folder = Directory.GetCurrentDirectory();
		Host.IsEditor = true;
		Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.dataPath));
		try
		{
			tweaks.GetComponent<OnlineTweakedGameObject>().Save("");
			// The path is resolved before finally restores the working folder, so it points into
			// the project folder where Save wrote.
			return Path.GetFullPath("TweakFiles/ZomberryParams.bin");
		}
		finally
		{
			Directory.SetCurrentDirectory(folder);
			Host.IsEditor = false;
		}
	}

	static void LoadTweaks(ZomberryParams tweaks)
	{
		// The values are moved away from anything saved, so the asserts pass only if the load
		// replaced them.
		tweaks.m_fillHeloicopterFuelCost = 5;
		tweaks.m_premiumRecruitCosts[2] = 40;
		tweaks.GetComponent<OnlineTweakedGameObject>().LoadFromServer();
		World.RunFrames(2);
	}

	// The tweak server's folder, whose version list has the file at version 2.
	static string Server()
	{
		string server = Path.Combine(Application.persistentDataPath, R2TweakFileDownloader.g_serverFolder);
		Directory.CreateDirectory(server);
		// The version list uses lines of the form "name = version".
		File.WriteAllText(Path.Combine(server, "versions.txt"), "ZomberryParams = 2\n");
		return server;
	}

	[Fact]
	public void TweaksSavedInTheEditorLoadBackLocally()
	{
		World.Reset();
		ZomberryParams tweaks = Tweaks();
		// There is only a local copy and a version controller; no server folder exists in this
		// test.
		File.Copy(SaveInEditor(tweaks, 7, 45), Path.Combine(Application.persistentDataPath, "ZomberryParams.bin"));
		new GameObject("TweakVersions").AddComponent<OnlineTweakFileVersionController>();

		LoadTweaks(tweaks);
		Assert.Equal(7, tweaks.m_fillHeloicopterFuelCost);
		// GetPremiumRecruitCost(5, 1) equals the loaded index-2 cost 45 plus 10.
		Assert.Equal(45 + 10, tweaks.GetPremiumRecruitCost(5, 1));
	}

	[Fact]
	public void ATweakFileNotOnTheServerComesFromCloudStorage()
	{
		World.Reset();
		ZomberryParams tweaks = Tweaks();
		Server();
		GameObject versions = new GameObject("TweakVersions");
		versions.AddComponent<OnlineTweakFileVersionController>();
		versions.AddComponent<AmazonS3>();

		LoadTweaks(tweaks);
		// The warning carries the requested path after its 27-character prefix. The editor save is
		// copied there, and a second load picks it up.
		string asked = Host.Log.Last(l => l.StartsWith("Warning: AmazonS3: no file ")).Substring(27);
		Directory.CreateDirectory(Path.GetDirectoryName(asked));
		File.Copy(SaveInEditor(tweaks, 7, 45), asked);
		LoadTweaks(tweaks);
		Assert.Equal(7, tweaks.m_fillHeloicopterFuelCost);
	}

	[Fact]
	public void NewerOnlineTweakFileIsDownloadedAndAnEqualOneIsNot()
	{
		World.Reset();
		ZomberryParams tweaks = Tweaks();
		string server = Server();
		// The server now holds version 2 of the file, with 7 and 45.
		File.Copy(SaveInEditor(tweaks, 7, 45), Path.Combine(server, "ZomberryParams.bin"));
		OnlineTweakFileVersionController versions = new GameObject("TweakVersions").AddComponent<OnlineTweakFileVersionController>();

		LoadTweaks(tweaks);
		Assert.Equal(new[] { 7, 45 }, new[] { tweaks.m_fillHeloicopterFuelCost, tweaks.m_premiumRecruitCosts[2] });
		Assert.Equal(2, versions.GetVersionNumber("ZomberryParams.bin"));

		// The server file changes to 99s but versions.txt still says 2. LoadTweaks resets the
		// fields to 5 and 40, so 7 and 45 can only come from the copy already downloaded.
		File.Copy(SaveInEditor(tweaks, 99, 99), Path.Combine(server, "ZomberryParams.bin"), true);
		LoadTweaks(tweaks);
		Assert.Equal(new[] { 7, 45 }, new[] { tweaks.m_fillHeloicopterFuelCost, tweaks.m_premiumRecruitCosts[2] });
	}
}

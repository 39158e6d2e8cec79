/*
 * Builds front-end pieces by hand or from the registered scenes and checks how screens open, push
 * and return. Screen makes an inactive object carrying a given component, so the screen turns on
 * only when the front end activates it. FirstScreen is such a screen: it logs the screen messages
 * it receives and, on enable, whether the flow reports that it has just started. Each fact starts
 * from World.Reset or World.NewGame; the only shared value is FirstScreen's static flag.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A screen that records the screen messages it gets and whether the flow had just started.</summary>
class FirstScreen : MonoBehaviour
{
	/// <summary>
	/// Written on every enable of any FirstScreen, so it holds the value from the most recent one.
	/// </summary>
	public static bool g_flowJustStarted;
	public List<string> m_got = new List<string>();

	/// <summary>
	/// The null check lets a FirstScreen enable when no FrontEndFlow exists, as in the push fact,
	/// and leaves the flag false.
	/// </summary>
	void OnEnable() { g_flowJustStarted = FrontEndFlow.Instance() != null && FrontEndFlow.Instance().HasJustStarted("FirstScreen"); }
	void OnTransitionToScreenStarted() { m_got.Add("Started"); }
	void OnScreenResumed() { m_got.Add("Resumed"); }
}

/// <summary>Front-end screens, the company logo, the roster screen and scene bundles.</summary>
public class FrontEndTests
{
	static GameObject Screen<T>(string name) where T : Component
	{
		GameObject screen = new GameObject(name);
		// The object is made inactive before the component is added, so the component's Awake and
		// OnEnable wait until the screen is opened.
		screen.SetActive(false);
		screen.AddComponent<T>();
		return screen;
	}

	[Fact]
	public void FrontEndFlowOpensTheFirstScreenThenStepsAside()
	{
		World.Reset();
		GameObject first = Screen<FirstScreen>("First");
		new GameObject("Screens").AddComponent<FrontEndScreens>().m_screens = new[] { first };
		FrontEndFlow flow = null;
		// m_firstScreenType is set inside the same Host.Build call that adds the flow.
		Host.Build(() => (flow = new GameObject("Flow").AddComponent<FrontEndFlow>()).m_firstScreenType = "FirstScreen");
		Assert.True(first.activeSelf && FirstScreen.g_flowJustStarted);
		// Once it is done, the flow object is switched off and no longer reports the start.
		Assert.False(flow.gameObject.activeSelf || flow.HasJustStarted("FirstScreen"));
	}

	[Fact]
	public void ScreensOpenOnTransitionAndPushThenPopResumesTheCoveredScreen()
	{
		World.Reset();
		GameObject roster = Screen<RosterScreen>("Roster"), other = Screen<FirstScreen>("Other");
		FirstScreen below = Scenes.Child(roster, "List").AddComponent<FirstScreen>();
		new GameObject("Screens").AddComponent<FrontEndScreens>().m_screens = new[] { other, roster };
		FrontEndStateController state = new GameObject("Frontend").AddComponent<FrontEndStateController>();
		// A selected location of 3 must be cleared to -1 by the transition.
		state.SetSelectedLocation(3);
		state.TransitionToNewScreen("RosterScreen");
		Assert.Equal(-1, state.GetSelectedLocation());
		// The Started message also reaches the FirstScreen on the List child, below the screen's
		// root.
		Assert.Equal(new[] { "Started" }, below.m_got);

		// Push hides the roster and adds one stack entry. Pop restores the roster and sends it
		// Resumed instead of Started, while the pushed screen only ever gets Started.
		state.PushScreen("FirstScreen");
		Assert.True(other.activeSelf && !roster.activeSelf && state.IsAtScreen("FirstScreen"));
		Assert.Equal(1, state.GetStackSize());
		state.PopScreen();
		Assert.True(roster.activeSelf && !other.activeSelf && state.IsAtScreen("RosterScreen"));
		Assert.Equal(0, state.GetStackSize());
		Assert.Equal(new[] { "Started", "Resumed" }, below.m_got);
		Assert.Equal(new[] { "Started" }, other.GetComponent<FirstScreen>().m_got);
	}

	[Fact]
	public void TheFrontEndOpensOnTheRosterScreenWhoseConfirmLeadsToTheMissionScreenWhoseLaunchLoadsTheMission()
	{
		World.NewGame();
		Assert.True(FrontEndStateController.Instance().IsAtScreen("RosterScreen"));
		Program.Find("Frontend/RosterScreen").SendMessage("OnConfirmClicked");
		Assert.True(FrontEndStateController.Instance().IsAtScreen("MissionScreen"));
		// After the transition Program.Find no longer finds the roster.
		Assert.Null(Program.Find("Frontend/RosterScreen"));
		Program.Find("Frontend/MissionScreen").SendMessage("OnLaunchClicked");
		// Eighty frames give the LoadLevel scene time to load.
		World.RunFrames(80);
		Assert.Contains("Scene loaded: LoadLevel", Host.Log);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void TheLogoOpensTheTitleScreenPlaysTheHelicopterFadesOutOverSecondsTwoToFourThenHides()
	{
		World.Reset();
		Scenes.Register();
		SceneManager.LoadScene("Boot");
		GameObject logo = null;
		// Runs half-second frames until the title scene has made the logo, for at most 10 s.
		for (int i = 0; i < 20 && logo == null; i++)
		{
			Host.RunFrame(0.5f);
			logo = Program.Find("TitleScreen15/CompanyLogo");
		}
		MeshRenderer mesh = logo.GetComponentInChildren<MeshRenderer>();
		Assert.NotNull(Program.Find("TitleScreen15/TitleScreen"));
		Assert.Contains(Program.Find("Game/Audio").GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "FE_Helicopter");
		// Five more half-second frames reach the middle of the two-to-four-second fade, where
		// alpha is 0.5; two more reach alpha 0 with the logo still active, and the next frame
		// hides the logo and its mesh.
		for (int i = 0; i < 5; i++)
		{
			Host.RunFrame(0.5f);
		}
		Assert.Equal(0.5f, mesh.sharedMaterial.GetColor("_Color").a);
		Assert.True(mesh.enabled);
		Host.RunFrame(0.5f);
		Host.RunFrame(0.5f);
		Assert.True(logo.activeSelf && mesh.sharedMaterial.GetColor("_Color").a == 0f);
		Host.RunFrame(0.5f);
		Assert.False(logo.activeSelf || mesh.enabled);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void AScenesBundleIsLoadedFromTheBuildFolderElseTheBuiltInSceneAndUnloadedWhenAnotherLevelLoads()
	{
		// Runs once with a bundle file on disk and once without. Both passes register a built-in
		// Level and a bundled Level with different objects, so the object that appears shows which
		// scene was used.
		foreach (bool bundleBuilt in new[] { true, false })
		{
			World.Reset();
			Host.RegisterScene("Level", () => new GameObject("LevelObject"));
			Host.RegisterScene("Level", () => new GameObject("BundledLevelObject"), true);
			Host.RegisterScene("Other", () => { });
			AssetBundleManager manager = null;
			Host.Build(() =>
			{
				manager = new GameObject("Bundles").AddComponent<AssetBundleManager>();
				manager.m_bundlesBuilt = true;
				// A SceneAssetBundle child named Level marks that scene as one that can come from
				// a bundle.
				Scenes.Child(manager.gameObject, "Level").AddComponent<SceneAssetBundle>();
			});
			// Kept across scene loads, so the manager is still there to unload the bundle when
			// Other loads.
			Object.DontDestroyOnLoad(manager);
			string folder = Path.Combine(Application.dataPath, "..", "AssetBundles");
			Directory.CreateDirectory(folder);
			if (bundleBuilt)
			{
				// Only the bundle pass writes Level.unity3d into the AssetBundles folder beside
				// the data path.
				File.WriteAllText(Path.Combine(folder, "Level.unity3d"), "bundle");
			}
			SceneAssetBundle.AsyncBundleLoad load = AssetBundleManager.Instance().LoadLevelAdditiveAsync("Level");
			World.RunFrames(4);
			Assert.True(load.isDone);
			Assert.NotNull(Program.Find(bundleBuilt ? "BundledLevelObject" : "LevelObject"));	// the downloaded scene, not the built-in one
			SceneManager.LoadScene("Other");
			Host.RunFrame();
			// The unload is logged only in the pass that loaded a bundle.
			Assert.Equal(bundleBuilt, Host.Log.Contains("Unloading AssetBundle Level"));
			Assert.False(AssetBundleManager.Instance().LoadLevelAdditiveAsync("Level").isDone);	// a new load is not done before its scene is in
		}
	}
}

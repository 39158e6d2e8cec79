/*
 * Checks audio, front-end animation, icons, the horizontal menu, localisation and debug drawing on
 * objects built by hand after World.Reset. Audio sets the player's SFX volume and builds a
 * GeneralAudioManager with a pool of two sources and one-second clips at 0.8. A played source's
 * volume is therefore clip volume times call volume times the SFX setting. Host.RunFrame advances
 * time for fades, tweens and animations, and PressedItems and Part build the menu fact's scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class PresentationTests
{
	// The player's settings (SFX volume) and an audio manager of two sources with 1 s clips at 0.8.
	static GeneralAudioManager Audio(float sfxVolume, params string[] ids)
	{
		new GameObject("Settings").AddComponent<PlayerPreferences>().m_sfxVolume = sfxVolume;
		new GameObject("AudioManager").AddComponent<AudioManager>();
		GeneralAudioManager manager = null;
		Host.Build(() =>
		{
			manager = new GameObject("Audio").AddComponent<GeneralAudioManager>();
			manager.m_maxNumSources = 2;
			// Each ID becomes a clip named after itself, so a source's clip name tells which ID it
			// is playing.
			manager.m_clips = Array.ConvertAll(ids, id => new GeneralAudioManager.Clip { m_clip = new AudioClip(id, 1f), m_ID = id, m_volume = 0.8f });
		});
		return manager;
	}

	[Fact]
	public void ClickAndAnimationEventPlayClipsFromThePool()
	{
		World.Reset();
		GeneralAudioManager manager = Audio(0.25f, "Click", "Boom");
		UIButtonAudioClip button = new GameObject("Button").AddComponent<UIButtonAudioClip>();
		button.m_ID = "Click";
		// The click plays Click on the first source, and the animation event plays index 1, Boom,
		// on the second, leaving both pool sources busy.
		button.SendMessage("OnClick");
		GeneralAudioClipAnimationTool tool = new GameObject("Anim").AddComponent<GeneralAudioClipAnimationTool>();
		tool.m_IDs = new[] { "Click", "Boom" };
		tool.SendMessage("PlayAudioClip", 1);
		AudioSource[] sources = manager.GetComponents<AudioSource>();
		Assert.Equal(new[] { "Click", "Boom" }, Array.ConvertAll(sources, s => s.clip.name));
		// Clip volume 0.8 times SFX 0.25 gives 0.2.
		Assert.Equal(0.2f, sources[0].volume, 4);

		// All play: the last source is taken; clip 0.8 × call 0.5 × player 0.25.
		AudioSource looped = manager.PlayClip("Click", 0.5f, true);
		Assert.Same(sources[1], looped);
		Assert.Equal(0.1f, looped.volume, 4);
		// Forty frames run past the one-second clip length, and the looped source must still be
		// playing.
		World.RunFrames(40);
		Assert.True(looped.isPlaying);
		manager.PlayClip("Click");
		// StopClip stops every source playing Click, the looped one included.
		manager.StopClip("Click");
		Assert.False(sources[0].isPlaying || looped.isPlaying);

		// An unknown ID returns null and logs one error, the only log line in this fact.
		Assert.Null(manager.PlayClip("Nothing"));
		Assert.Equal(new[] { "Error: Failed to find audio clip with ID=Nothing" }, Host.Log);
	}

	[Fact]
	public void PlayOnEnableSkipsTheFirstEnableUnlessPlayOnAwake()
	{
		World.Reset();
		AudioSource source = Audio(1f, "Open").GetComponent<AudioSource>();
		GameObject panel = null;
		Host.Build(() =>
		{
			panel = new GameObject("Panel");
			panel.AddComponent<PlayAudioClipOnEnable>().m_ID = "Open";
		});
		Assert.False(source.isPlaying);
		panel.SetActive(false);
		// Turning the panel off and on again plays Open.
		panel.SetActive(true);
		Assert.True(source.isPlaying);

		source.Stop();
		Host.Build(() =>
		{
			PlayAudioClipOnEnable popup = new GameObject("Popup").AddComponent<PlayAudioClipOnEnable>();
			popup.m_ID = "Open";
			// With m_playOnAwake set, the very first enable plays as well.
			popup.m_playOnAwake = true;
		});
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void SoundFadesWithTheDistanceToTheLocalPlayer()
	{
		World.Reset();
		Audio(0.5f);
		new GameObject("Player").AddComponent<LocalPlayer>();
		AudioSource source = null;
		Host.Build(() =>
		{
			GameObject siren = new GameObject("Siren");
			siren.transform.position = new Vector3(35, 0, 0);
			source = siren.AddComponent<AudioSource>();
			siren.AddComponent<AudioDistanceToVolumeDropOff>().m_source = source;
		});
		Host.RunFrame();
		// Half way from 10 to 60: half volume, times the master SFX volume; full within 10.
		Assert.Equal(0.25f, source.volume, 4);
		// At 5 units, inside the 10-unit range, the source gets the full SFX volume of 0.5.
		source.transform.position = new Vector3(0, 5, 0);
		Host.RunFrame();
		Assert.Equal(0.5f, source.volume, 4);
		// At 61 units, beyond 60, the source is silent.
		source.transform.position = new Vector3(0, 0, 61);
		Host.RunFrame();
		Assert.Equal(0f, source.volume);
	}

	[Fact]
	public void CaseLidAndCameraMovesPlayForwardsBackwardsOrAtOnce()
	{
		World.Reset();
		AudioSource cue = Audio(1f, "FE_CaseOpen").GetComponent<AudioSource>();
		new GameObject("FrontEndAudio").AddComponent<FrontEndAudioManager>();
		FrontEndAnimations anims = null;
		Transform camera = null;
		Host.Build(() =>
		{
			anims = new GameObject("Case").AddComponent<FrontEndAnimations>();
			anims.m_caseOpenAnim = new GameObject("Lid").AddComponent<Animation>();
			anims.m_caseOpenAnim.AddClip(new AnimationClip("Lid", 2f), "FECase_MainLid");
			anims.m_cameraNode = new GameObject("CameraNode").transform;
			anims.m_cameraNode.gameObject.AddComponent<Animation>().clip = new AnimationClip("Camera", 5f);
			anims.m_frontToSliderFrames = new[] { 30, 60 };
			new GameObject("Ipad").transform.parent = anims.m_cameraNode;
			new GameObject("Iphone").transform.parent = anims.m_cameraNode;
			camera = new GameObject("Camera").AddComponent<Camera>().transform;
			camera.parent = anims.m_cameraNode;
		});
		// The camera is built under the camera node and is moved under the Iphone child at start.
		Assert.Equal("Iphone", camera.parent.name);

		// OpenCase(true, true) jumps the 2 s lid animation to its end within one frame, leaves it
		// not animating, and still plays the open cue.
		anims.OpenCase(true, true);
		Host.RunFrame();
		Assert.Equal(2f, anims.m_caseOpenAnim["FECase_MainLid"].time);
		Assert.False(anims.IsCaseLidAnimating());
		Assert.True(cue.isPlaying);

		// 30 frames at 30 fps, walked back from their end.
		anims.MoveCameraFromFrontToSlider(false);
		Host.RunFrame(0.25f);
		// Frames 30 to 60 form a one-second FrontToSlider clip; playing backwards from 1 s for a
		// 0.25 s frame leaves time at 0.75.
		Assert.Equal(0.75f, anims.m_cameraNode.GetComponent<Animation>()["FrontToSlider"].time, 4);
		Assert.True(anims.IsCameraMoving());
	}

	[Fact]
	public void IconSwitchCopiesTheNamedIconAndKeepsItForAnUnknownName()
	{
		World.Reset();
		FrontEndIcon icon = null;
		GameObject star = null;
		Host.Build(() =>
		{
			GameObject collection = new GameObject("Icons");
			star = new GameObject("Star");
			star.transform.parent = collection.transform;
			star.transform.localScale = new Vector3(2, 2, 2);
			star.AddComponent<MeshFilter>().mesh = new Mesh();
			star.AddComponent<MeshRenderer>().material = new Material("Gold");
			icon = new GameObject("Icon").AddComponent<FrontEndIcon>();
			icon.m_iconCollection = collection;
		});
		icon.SwitchToIcon("Star");
		// Moon is not in the collection, so the second call keeps what Star copied: the shared
		// mesh, scale 2 and the Gold material.
		icon.SwitchToIcon("Moon");
		Assert.Same(star.GetComponent<MeshFilter>().mesh, icon.GetComponent<MeshFilter>().mesh);
		Assert.Equal(new Vector3(2, 2, 2), icon.transform.localScale);
		Assert.Equal("Gold", icon.GetComponent<MeshRenderer>().material.name);
	}

	/// <summary>
	/// Sits on the menu's parent and records the item names it receives through OnButtonPressed.
	/// </summary>
	class PressedItems : MonoBehaviour
	{
		public List<string> m_names = new List<string>();
		void OnButtonPressed(string name) { m_names.Add(name); }
	}

	// A child at x with a mesh of half-size e.
	static GameObject Part(string name, Transform parent, float x, float e)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent;
		part.transform.position = new Vector3(x, 0, 0);
		// The mesh bounds are local and centred, while the renderer bounds are placed in world
		// space at the part's position; both are 2e wide in x.
		part.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(e, 1, 1) * 2) };
		part.AddComponent<MeshRenderer>().bounds = new Bounds(part.transform.position, new Vector3(e, 1, 1) * 2);
		return part;
	}

	[Fact]
	public void MenuDragStopsAtItsLimitsAndReleaseReportsTheItem()
	{
		World.Reset();
		FrontEndHorizontalMenu menu = null;
		Transform model = null;
		PressedItems screen = null;
		Host.Build(() =>
		{
			screen = new GameObject("Screen").AddComponent<PressedItems>();
			// A half-width of 0.5 scaled by 4 in x gives the menu limits from -2 to 2.
			menu = Part("Menu", screen.transform, 0, 0.5f).AddComponent<FrontEndHorizontalMenu>();
			menu.transform.localScale = new Vector3(4, 1, 1);
			model = new GameObject("Model").transform;
			// The model starts at depth 0.5; after a frame its meshes are expected at depth 0.
			model.position = new Vector3(0, 0, 0.5f);
			menu.m_scrollableModel = model.gameObject;
			menu.m_menuItems = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Items sit at x -3, 0 and 3, each 2 wide, and the strip's half-width of 4.5 makes
				// the model run from -4.5 to 4.5.
				menu.m_menuItems[i] = Part("Item" + i, model, (i - 1) * 3, 1);
			}
			Part("Strip", model, 0, 4.5f);
		});
		Host.RunFrame();
		Assert.Equal(0f, menu.m_menuItems[0].transform.position.z);	// the model's meshes sit at the menu's depth

		// The 9-wide model may not leave a gap inside the menu's 4-wide limits.
		menu.BeginTouch(Vector3.zero);
		// The 100-unit drag is clamped so the model's left edge cannot pass the menu's left limit:
		// -4.5 + x = -2 stops it at x 2.5.
		menu.UpdateTouch(new Vector3(100, 0, 0));
		Assert.Equal(2.5f, model.position.x, 4);
		// Releasing at x 2.5 lands on Item1, which is reported to the screen. Item0, now at -0.5,
		// is the selected item, and over 60 frames the model slides until Item0 sits at x 0.
		menu.EndTouch(model.position);
		Assert.Equal(new[] { "Item1" }, screen.m_names);
		Assert.Equal("Item0", menu.GetSelectedItem());
		World.RunFrames(60);
		Assert.Equal(0f, menu.m_menuItems[0].transform.position.x, 2);
	}

	[Fact]
	public void LocalizationLoadsChineseThroughResourcesAndRemembersIt()
	{
		World.Reset();
		// With no Localization object built, the static lookups load the Chinese text from
		// resources and store Chinese as the Language pref.
		Assert.Equal("空", Localization.Localize("TEXT_Profile_Empty"));
		Assert.Equal("3天", string.Format(Localization.Localize("TEXT_Duration_Days"), 3));
		Assert.Equal("Chinese", PlayerPrefs.GetString("Language"));
		// The trailing number of a location name is kept.
		Assert.Equal("塔楼 3", Localization.instance.LocationLocalise("Tower 3"));
	}

	[Fact]
	public void LocalizationPrefersInspectorAssetsAndMobileEntriesAndClearsOnAMissingLanguage()
	{
		World.Reset();
		Localization loc = null;
		Host.Build(() =>
		{
			loc = new GameObject("Localization").AddComponent<Localization>();
			// The inspector asset has both a plain and a Mobile entry for Start, and Get returns
			// the Mobile one, B; a key missing from this asset comes back unchanged even though
			// the resources text has it.
			loc.languages = new[] { new TextAsset("Chinese", Encoding.UTF8.GetBytes("Start = A\nStart Mobile = B")) };
		});
		Assert.Equal("B", loc.Get("Start"));
		Assert.Equal("TEXT_Profile_Empty", loc.Get("TEXT_Profile_Empty"));

		// An unknown language empties the table, so keys come back as themselves and no Language
		// pref is saved.
		loc.currentLanguage = "Klingon";
		Assert.Equal("Start", loc.Get("Start"));
		Assert.False(PlayerPrefs.HasKey("Language"));
	}

	[Fact]
	public void ByteReaderReadsLinesAndPairs()
	{
		// The input mixes CRLF and LF endings and contains a blank line, a // line, a value
		// holding = and an escaped \n.
		ByteReader reader = new ByteReader(Encoding.UTF8.GetBytes("one\r\n\n// Url = skipped\r\nUrl = a=b\nText = one\\ntwo\n"));
		// ReadLine returns the first line without its line ending.
		Assert.Equal("one", reader.ReadLine());
		// ReadDictionary reads the rest: blank and // lines are skipped, each key ends at the
		// first =, and the two characters \n become a newline.
		Assert.Equal(new Dictionary<string, string> { { "Url", "a=b" }, { "Text", "one\ntwo" } }, reader.ReadDictionary());
		// Once the input is used up, ReadLine gives null.
		Assert.Null(reader.ReadLine());
	}

	[Fact]
	public void OnScreenLogShowsTheLast21Lines()
	{
		World.Reset();
		for (int i = 0; i < 25; i++)
		{
			NGUIDebug.Log("line " + i);
		}
		Host.RunFrame();
		Assert.Equal(21, Host.GuiLabels.Count);
		Assert.Equal("line 4", Host.GuiLabels[0]);
		Assert.Equal("line 24", Host.GuiLabels[20]);
	}

	[Fact]
	public void BoundsAreOutlinedFlatAtTheDepthOfTheirCentre()
	{
		World.Reset();
		// A centre of (1,1,5) and size (2,4,6) give x from 0 to 2 and y from -1 to 3; all four
		// edges are drawn at the centre's z of 5, and the depth extent is not used.
		NGUIDebug.DrawBounds(new Bounds(new Vector3(1, 1, 5), new Vector3(2, 4, 6)));
		Vector3 V(float x, float y) => new Vector3(x, y, 5);
		Assert.Equal(new[] { (V(0, -1), V(2, -1)), (V(0, -1), V(0, 3)), (V(2, -1), V(2, 3)), (V(0, 3), V(2, 3)) }, Host.DrawnLines.Select(l => (l.start, l.end)));
	}
}

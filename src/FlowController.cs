/*
 * Persistent singleton that moves the game between title, story, front end, mission and results
 * scenes and tracks which one is current. Most public Load methods ignore a repeat request for the
 * current state or any request while a load is running. Otherwise they record the new state, stop
 * running coroutines and show LoadingScreen15, whose fade-in callback starts a coroutine. That
 * coroutine passes through EmptyScene, unloads atlases, loads the target scenes, hides the loading
 * screen and clears m_loading. The results screen skips the loading screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

internal class FlowController : MonoBehaviour 
{
	private static FlowController g_instance = null;
	public static FlowController Instance()
	{
		return g_instance;
	}

	public enum eState
	{
		UNINITIALISED,
		INITIALISED,
		TITLE_SCREEN,
		PRE_TUTORIAL,
		POST_TUTORIAL,
		FRONTEND,
		MISSION,
		RESULTS,
	};

	private eState m_state;
	/// <summary>
	/// Set by each load request and cleared only when its coroutine completes. ReloadFrontEnd and
	/// LoadResultsScreen do not check it.
	/// </summary>
	private bool m_loading;

	public bool m_simulateMissions = true;

	private void Awake()
	{	
		g_instance = this;

		// Keeps this controller alive across the Single-mode scene loads it starts itself.
		DontDestroyOnLoad(gameObject);
	}

	private void CreateLoadingScreen()
	{
	}

	public void BootGame()
	{
		m_state = eState.INITIALISED;
		StartCoroutine(LoadTitleScreen());
	}

	public eState GetState()
	{
		return m_state;
	}

	/// <summary>
	/// ExtractionData15 is loaded only when no ExtractionData instance exists yet. The Globe scene
	/// is loaded additively only after a GlobeDataController has appeared, polling once per frame.
	/// </summary>
	public IEnumerator LoadTitleScreen()
	{
		yield return 0;
        if (ExtractionData.Instance() == null)
        {
            Device.ClearShaderCache();
            SceneManager.LoadSceneAsync("ExtractionData15", LoadSceneMode.Additive);
        }

        if( Localization.instance != null )
        {
            // DUMB, but it kicks the various loc structures into upating
            Localization.instance.currentLanguage = Localization.instance.currentLanguage;
        }
        
		if(GlobeController.Instance() != null)
		{
			// Any existing globe is destroyed before the title scene loads.
			Destroy(GlobeController.Instance().gameObject);
		}

		yield return 0;

		Debug.Log("Load TitleScreen15");
		Device.ClearShaderCache();
		SceneManager.LoadSceneAsync("TitleScreen15", LoadSceneMode.Additive);
		m_state = eState.TITLE_SCREEN;
		
		if(R2TimeSync.Instance() != null)
		{
			R2TimeSync.Instance().SyncTimeWithServer();
		}
        
        while ( GlobeDataController.Instance() == null )
        {
            yield return 0;
        }

        Device.ClearShaderCache();
        SceneManager.LoadSceneAsync("Globe", LoadSceneMode.Additive);
	}
	
	///////////////// FRONTEND /////////////////
	///////////////// FRONTEND /////////////////
	///////////////// FRONTEND /////////////////

	public void LoadNewGame()
	{
		// A new game starts the stage, its clock at 0.
		GameStateDataController.Instance().m_stageInProgress = true;
		TimeData.Instance().m_timePassed = 0.0f;
		// LoadFrontEnd can still return early if the state is already FRONTEND or a load is
		// running, leaving these values set without a scene change.
		LoadFrontEnd();
	}

	public void LoadPreMissionStory()
	{
		if(m_state == eState.PRE_TUTORIAL || m_loading == true)
		{
			return;
		}

		// Stores the campaign coordinates so that LoadFrontEndCoroutine later aims the globe there
		// from PettyData.
		PettyData.Instance().m_globeLong = PlayerLocationData.Instance().GetCampaignLong();
		PettyData.Instance().m_globeLat = PlayerLocationData.Instance().GetCampaignLat();

		m_state = FlowController.eState.PRE_TUTORIAL;
		m_loading = true;

		// Cancels any load coroutine still in progress before starting a new loading screen.
		StopAllCoroutines();

		LoadingScreen15.Instance().Show(LoadingScreenReadyForPreMissionStory);
	}

	private void LoadingScreenReadyForPreMissionStory()
	{
		StartCoroutine(LoadFreshSceneCoroutine("Pre_Mission_StoryScreen"));
	}

	public void LoadPostMissionStory()
	{
		if(m_state == eState.POST_TUTORIAL || m_loading == true)
		{
			return;
		}

		m_state = FlowController.eState.POST_TUTORIAL;
		m_loading = true;
		
		StopAllCoroutines();
		
		LoadingScreen15.Instance().Show(LoadingScreenReadyForPostMissionStory);
	}

	private void LoadingScreenReadyForPostMissionStory()
	{
		StartCoroutine(LoadFreshSceneCoroutine("Post_Mission_StoryScreen"));
	}

	/// <summary>
	/// Loads EmptyScene first and waits for it, so the previous scene is gone before the target
	/// scene replaces it in Single mode. It then hides the loading screen, waits for the fade to
	/// finish, clears pause requests and ends the load.
	/// </summary>
	private IEnumerator LoadFreshSceneCoroutine(string sceneName)
	{
		Device.ClearShaderCache();
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("EmptyScene");
        yield return asyncOperation;
		Device.ClearShaderCache();
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);

        LoadingScreen15.Instance().Hide();
        while (LoadingScreen15.Instance().IsFinishedFading() == false)
        {
            yield return 0;
        }
        TimeScaleController.Instance().RemoveAllPauseRequests();

		m_loading = false;
	}
	
	public void LoadFrontEnd()
	{
		if(m_state == eState.FRONTEND || m_loading == true)
		{
			return;
		}
		
		m_state = FlowController.eState.FRONTEND;
		
		// The server is not pinged during the tutorial.
		if(GameStateDataController.Instance().IsTutorial() == false) 
		{
			GetServerUpdates.Instance().PingServer();
		}

		StopAllCoroutines();
		
		m_loading = true;

		LoadingScreen15.Instance().Show(LoadingScreenReadyForFrontEnd);
	}
	
	public void ReloadFrontEnd()
	{
		// Unlike LoadFrontEnd, this skips the state and loading checks, so it works while already
		// in FRONTEND or mid-load.
		m_state = FlowController.eState.FRONTEND;
		
		StopAllCoroutines();
		
		m_loading = true;
		
		LoadingScreen15.Instance().Show(LoadingScreenReadyForFrontEnd);
	}

	private void LoadingScreenReadyForFrontEnd()
	{
		StartCoroutine(LoadFrontEndCoroutine());
	}

	private IEnumerator LoadFrontEndCoroutine()
	{
		Debug.Log("Load EmptyScene");
		Device.ClearShaderCache();
        yield return SceneManager.LoadSceneAsync("EmptyScene", LoadSceneMode.Single);

		string textureSet = GLExtManager.Instance().GetTextureCompression().ToString();
		AtlasSwitcher.Instance().UnloadAtlas("HUD15_" + textureSet);
		AtlasSwitcher.Instance().UnloadAtlas("Results_" + textureSet);
		
		// Waits eight frames after unloading the atlases, then frees unused assets and runs
		// garbage collection.
		for(int i = 0; i < 8; ++i)
		{
			yield return 0;
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		// A globe that survived is reused. Otherwise Globe is loaded additively and the loop waits
		// for its controller.
		if(GlobeController.Instance() == null)
		{
			Device.ClearShaderCache();
			SceneManager.LoadScene("Globe", LoadSceneMode.Additive);
		}
		while(GlobeController.Instance() == null)
		{
			yield return 0;
		}
		GlobeController.Instance().EnableRenderering(true);
		
		// Restores the globe view saved in PettyData by LoadMissionCoroutine or
		// LoadPreMissionStory.
		GlobeController.Instance().SetTarget(PettyData.Instance().m_globeLong, PettyData.Instance().m_globeLat, 1.0f);
		GlobeController.Instance().SetTargetZoomScale(PettyData.Instance().m_globeZoomScale);

		Device.ClearShaderCache();
		SceneManager.LoadScene("Frontend15", LoadSceneMode.Additive);
		
		// The loading screen stays up until the Frontend15 scene has created its state controller.
		while(FrontEndStateController.Instance() == null)
		{
			yield return 0;
		}
        LoadingScreen15.Instance().Hide();

        m_loading = false;
	}

	
	///////////////// MISSION /////////////////
	///////////////// MISSION /////////////////
	///////////////// MISSION /////////////////

	public bool LoadMission()
	{   
		if(m_state == eState.MISSION || m_loading == true)
		{
			return false;
		}

		if(LoadingScreen15.Instance() == null) 
		{
			CreateLoadingScreen();
		}

		m_loading = true;
		m_state = eState.MISSION;

		StopAllCoroutines();

		LoadingScreen15.Instance().Show(LoadingScreenReadyForLoadMission);

		// Returns false when a mission is already current or another load is running, and true
		// once loading has started.
		return true;
	}

	private void LoadingScreenReadyForLoadMission()
	{
		StartCoroutine(LoadMissionCoroutine());
	}

	private IEnumerator LoadMissionCoroutine()
	{
		if(GlobeController.Instance() != null)
		{
			// Saves the globe's position and zoom into PettyData before destroying it, so
			// LoadFrontEndCoroutine can restore the view afterwards.
			PettyData.Instance().m_globeLong = GlobeController.Instance().GetLong();
			PettyData.Instance().m_globeLat = GlobeController.Instance().GetLat();
			PettyData.Instance().m_globeZoomScale = GlobeController.Instance().GetZoomScale();
			GlobeController.Instance().SetTargetZoomScale(PettyData.Instance().m_globeZoomScale);
			Destroy(GlobeController.Instance().gameObject);
		}
		// Polls until GlobeController.Instance() no longer returns an object.
		while(GlobeController.Instance() != null)
		{
			yield return 0;
		}

		Debug.Log("Load EmptyScene");
		Device.ClearShaderCache();
        yield return SceneManager.LoadSceneAsync("EmptyScene", LoadSceneMode.Single);

		// Atlases are unloaded only when an AtlasSwitcher exists.
		if(AtlasSwitcher.Instance() != null)
		{
			string textureSet = GLExtManager.Instance().GetTextureCompression().ToString();
			AtlasSwitcher.Instance().UnloadAtlas("FrontEnd15_" + textureSet);
			AtlasSwitcher.Instance().UnloadAtlas("InApp_" + textureSet);
			AtlasSwitcher.Instance().UnloadAtlas("Results_" + textureSet);
			AtlasSwitcher.Instance().UnloadAtlas("Weapons_" + textureSet);
		}


		yield return 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		for(int i = 0; i < 8; ++i) {
			yield return 0;
		}

		Device.ClearShaderCache();
		SceneManager.LoadScene("LoadLevel", LoadSceneMode.Single);

        // The loading screen is held until the world grid exists and reports ready.
        while ( WorldGrid.Instance() == null || WorldGrid.Instance().IsReady() == false )
        {
            yield return 0;
        }

        LoadingScreen15.Instance().Hide();
		m_loading = false;
	}

	
	///////////////// RESULTS /////////////////
	///////////////// RESULTS /////////////////
	///////////////// RESULTS /////////////////

	public void LoadResultsScreen()
	{
		// Only a repeated RESULTS request is ignored. m_loading is not checked, and no loading
		// screen is shown.
		if(m_state == eState.RESULTS)
		{
			return;
		}

		Debug.Log("LoadResultsScreen");

		StopAllCoroutines();
		StartCoroutine(LoadResultsScreenCoroutine());
	}

	private IEnumerator LoadResultsScreenCoroutine()
	{
		m_loading = true;
		m_state = eState.RESULTS;

		Device.ClearShaderCache();
        yield return SceneManager.LoadSceneAsync("EmptyScene", LoadSceneMode.Single);

		string textureSet = GLExtManager.Instance().GetTextureCompression().ToString();
		AtlasSwitcher.Instance().UnloadAtlas("HUD15_" + textureSet);

		for(int i = 0; i < 8; ++i)
		{
			yield return 0;
		}

		Debug.Log("Now LoadResultsScreen");
		Device.ClearShaderCache();
		SceneManager.LoadScene("ResultsScreen15", LoadSceneMode.Single);

		m_loading = false;
	}
}

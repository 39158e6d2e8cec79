/*
 * Singleton overlay that covers scene changes. Show instantiates the widget prefab under this
 * object, sets a tip, plays the fade-in and blocks UI input. Once the fade and all label tickers
 * finish, or after 15 seconds, it waits up to 5 seconds for saving to be allowed, saves, and calls
 * the callback. Hide plays the fade-out, destroys the widget and restores input.
 */
using UnityEngine;
using System.Collections;

internal class LoadingScreen15 : MonoBehaviour {
	public GameObject m_widgetPrefab;
	private GameObject m_widgetGO;
	private Animation m_animation;
	private UILabelTicker[] m_tickers;
	private UILabelTicker m_tipsTicker;
	
	public string[] m_tipLocalizedTextIDs;

	public string[] m_tips = new string[] {
		"Keep moving",
		"Do better"
	};

	private static LoadingScreen15 g_instance = null;
	public static LoadingScreen15 Instance()
	{
		return g_instance;
	}
	
	void Awake()
	{
		g_instance = this;
	}

	/// <summary>
	/// Without localisation, a random entry from m_tips is returned. With localisation, the search
	/// starts at PettyData's stored tip index, wraps past the end, and skips IDs whose lookup
	/// returns the ID itself. It stores the next index and returns the first tip found. Example
	/// with 3 IDs and a stored 3: the index wraps to 0, ID 0 is translated, so it is returned and 1
	/// is stored. If no ID is translated within Length tries, an empty string results.
	/// </summary>
	private string GetNextTip()
	{
        if (!BuildSettings.UseLocalisedStrings())
        {
            // The integer Range excludes its upper bound, so every tip index is valid.
            int randomTip = UnityEngine.Random.Range(0, m_tips.Length);
            return m_tips[randomTip];
        }

        int pettyDataTip = PettyData.Instance().m_tipNumber;
        if (m_tipLocalizedTextIDs.Length == 0)
        {
            return string.Empty;
        }

        for (int i = 0; i < m_tipLocalizedTextIDs.Length; i++)
        {
            if (pettyDataTip >= m_tipLocalizedTextIDs.Length)
            {
                pettyDataTip = 0;
            }
            string loadingScreenTip = Localization.instance.Get(m_tipLocalizedTextIDs[pettyDataTip]);
            if (loadingScreenTip != m_tipLocalizedTextIDs[pettyDataTip])
            {
                PettyData.Instance().m_tipNumber = pettyDataTip + 1;
                return loadingScreenTip;
            }
            ++pettyDataTip;
        }
        return string.Empty;
	}

	public delegate void FinishedFadeInCallback();
	public void Show(FinishedFadeInCallback callback)
	{
		m_widgetGO = (GameObject)Instantiate(m_widgetPrefab);
		m_widgetGO.name = m_widgetPrefab.name;
		m_widgetGO.transform.parent = this.transform;
		m_widgetGO.transform.localPosition = Vector3.zero;
		m_widgetGO.transform.localScale = Vector3.one;
		m_widgetGO.transform.localRotation = Quaternion.identity;
		// This and the following lookups search this object's children, which now include the new
		// widget.
		m_animation = gameObject.GetComponentInChildren<Animation>();

		m_tickers = gameObject.GetComponentsInChildren<UILabelTicker>();
		m_tipsTicker = GameObjectUtils.GetChildComponent<UILabelTicker>(transform, "MainTipText");
		m_tipsTicker.SetText(GetNextTip());

		m_animation.Rewind("MasterFadeIn");
		m_animation.Play("MasterFadeIn");

		// UI input stays blocked until SaveAndHide finishes.
		UICamera.ignoreInput = true;

		if (callback != null)
		{
			StartCoroutine(CallbackWhenFinished(callback));
		}
	}

	public bool IsFinishedFading()
	{
		// With no widget, there is nothing left to fade, so it reports finished.
		if (m_widgetGO == null || (m_animation.isPlaying == false && AreTickersFinished()))
		{
			return true;
		}
		return false;
	}

	private IEnumerator CallbackWhenFinished(FinishedFadeInCallback callback)
	{
		// Real time is used so the timeouts run even when the game is paused. The time scale is
		// forced to 1 each frame so the fade can play.
		float timeout = Time.realtimeSinceStartup+15.0f;
		while ((m_animation.isPlaying == true || AreTickersFinished() == false) && Time.realtimeSinceStartup < timeout)
		{
			Time.timeScale = 1;
			yield return 0;
		}

		yield return 0;
		yield return 0;

		Debug.Log("Waiting to save");
		timeout = Time.realtimeSinceStartup+5.0f;
		while(ProfileManager.Instance().IsSafeToSave(true) == false && Time.realtimeSinceStartup < timeout)
		{
			yield return 0;
		}
		Debug.Log("Trying to save timedout=" + (Time.realtimeSinceStartup >= timeout)); 

		ProfileManager.Instance().SaveSettings();
		if(FlowController.Instance() != null)
		{
			// The second argument is true only when the flow state is FRONTEND.
			ProfileManager.Instance().Save(true, FlowController.Instance().GetState() == FlowController.eState.FRONTEND);
		}

		// The callback runs even if the save wait timed out.
		callback();
	}
	
	public void Hide()
	{
		StartCoroutine(SaveAndHide());
	}
	
	private IEnumerator SaveAndHide()
	{
		if (m_animation != null)
		{
			m_animation.Rewind("MasterFadeOut");
			m_animation.Play("MasterFadeOut");
		}
		// The widget is destroyed only after the fade-out animation stops.
		while (m_animation != null && m_animation.isPlaying == true)
		{
			Time.timeScale = 1;
			yield return 0;
		}

		Destroy(m_widgetGO);
		m_widgetGO = null;
		m_animation = null;
		m_tickers = null;
		m_tipsTicker = null;

		UICamera.ignoreInput = false;
	}
	
	private bool AreTickersFinished()
	{
		if (m_tickers == null)
		{
			return true;
		}

		foreach (UILabelTicker ticker in m_tickers)
		{
			if (ticker.AllTextDisplayed() == false)
			{
				return false;
			}
		}

		return true;
	}
}

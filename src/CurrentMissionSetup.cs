using UnityEngine;

/// <summary>
/// The mission being played, as it was set up.
/// </summary>
public class CurrentMissionSetup : MonoBehaviour
{
	public int m_stage;
	public int m_location;
	public eLocale m_locale;
	public eMode m_mode;
	public eTimeOfDay m_timeOfDay;
	public MissionRewards m_rewards;
	public float m_scaling;				// difficulty scale
	public object m_squad;				// the soldiers sent
	public object m_helicopter;			// the helicopter carrying them

	private static CurrentMissionSetup g_instance = null;
	public static CurrentMissionSetup Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void Init(int stage, int location, eLocale locale, eMode mode, eTimeOfDay timeOfDay, MissionRewards rewards, float scaling, object squad, object helicopter)
	{
		m_stage = stage;
		m_location = location;
		m_locale = locale;
		m_mode = mode;
		m_timeOfDay = timeOfDay;
		m_rewards = rewards;
		m_scaling = scaling;
		m_squad = squad;
		m_helicopter = helicopter;
	}
}

/*
 * Keeps one MissionSpec per mode, filled from the MissionSpec components under this object at
 * Start and again on profile or scenario reset; GetSpecForMode indexes the array by the mode's
 * integer value.
 */
using UnityEngine;

public class MissionSpecController : MonoBehaviour
{
    private MissionSpec[] m_specs = new MissionSpec[6];

	private static MissionSpecController g_instance = null;

	public static MissionSpecController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	private void Start()
	{
	    MissionSpec[] specs = gameObject.GetComponentsInChildren<MissionSpec>();
	    OverrideSpecs(specs);
	}
	
    // GETTERS
    public MissionSpec GetSpecForMode(eMode mode)
    {
        return m_specs[(int)mode];
    }

    public void OverrideSpecs(MissionSpec[] specs)
    {
        foreach (MissionSpec spec in specs)
        {
            int index = (int)spec.m_mode;
            // Specs whose mode is 6 or more are ignored. A later spec with the same mode replaces
            // an earlier one, and slots with no matching spec keep their previous entry because
            // the array is never cleared.
            if (index < 6)
            {
                m_specs[index] = spec;
            }
        }
    }

    private void OnResetProfile()
    {
        MissionSpec[] specs = gameObject.GetComponentsInChildren<MissionSpec>();
        OverrideSpecs(specs);
    }

    private void OnResetScenario()
    {
        MissionSpec[] specs = gameObject.GetComponentsInChildren<MissionSpec>();
        OverrideSpecs(specs);
    }


}

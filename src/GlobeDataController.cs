using UnityEngine;

/// <summary>
/// The globe's locations: the GlobeLocationData below this object, in order; a location's id is its index.
/// </summary>
public class GlobeDataController : MonoBehaviour
{
	private GlobeLocationData[] m_locations;

	private static GlobeDataController g_instance = null;
	public static GlobeDataController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
		m_locations = GetComponentsInChildren<GlobeLocationData>(true);
	}

	public GlobeLocationData GetLocationData(int id)
	{
		return m_locations[id];
	}
}

using UnityEngine;

/// <summary>
/// The mission level's grid; ready once its scene has set up (after its Start).
/// </summary>
public class WorldGrid : MonoBehaviour
{
	private bool m_ready = false;

	private static WorldGrid g_instance = null;
	public static WorldGrid Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	private void Start()
	{
		m_ready = true;
	}

	public bool IsReady()
	{
		return m_ready;
	}
}

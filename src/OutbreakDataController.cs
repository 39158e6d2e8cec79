using UnityEngine;

/// <summary>
/// The outbreak state: how many links the last outbreak set out to infect.
/// </summary>
public class OutbreakDataController : MonoBehaviour
{
	public int m_lastTargetNumLinksToInfect = 0;

	private static OutbreakDataController g_instance = null;
	public static OutbreakDataController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public int GetLastTargetNumLinksToInfect()
	{
		return m_lastTargetNumLinksToInfect;
	}
}

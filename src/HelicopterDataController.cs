using UnityEngine;

/// <summary>
/// Holds the player's helicopters; a helicopter's id is its index.
/// </summary>
public class HelicopterDataController : MonoBehaviour
{
	public HelicopterData[] m_helicopters = new HelicopterData[0];

	private static HelicopterDataController g_instance = null;
	public static HelicopterDataController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public HelicopterData GetHelicopter(int helicopterID)
	{
		return m_helicopters[helicopterID];
	}
}

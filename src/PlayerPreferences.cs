/*
 * Holds the player's sound volume and makes the last awoken copy reachable through Instance().
 */
using UnityEngine;

public class PlayerPreferences : MonoBehaviour
{
	// The player's sound effects volume, 0..1.
	public float m_sfxVolume = 1.0f;

	private static PlayerPreferences g_instance = null;
	public static PlayerPreferences Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}
}

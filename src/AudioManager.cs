using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager g_instance = null;
	public static AudioManager Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	// The player's SFX volume setting; PlayerPreferences holds the one value.
	public float GetMasterSFXVolume()
	{
		return PlayerPreferences.Instance().m_sfxVolume;
	}
}

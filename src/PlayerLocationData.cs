using UnityEngine;

/// <summary>
/// Where the player's campaign is on the globe.
/// </summary>
public class PlayerLocationData : MonoBehaviour
{
	public float m_campaignLong = 0.0f;
	public float m_campaignLat = 0.0f;

	private static PlayerLocationData g_instance = null;
	public static PlayerLocationData Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public float GetCampaignLong()
	{
		return m_campaignLong;
	}

	public float GetCampaignLat()
	{
		return m_campaignLat;
	}
}

using UnityEngine;

/// <summary>
/// Gold for side missions. The pot starts full and fills at m_fillPerDay per real day up to
/// m_capacity; a side mission created takes the whole gold in it (a fraction stays behind).
/// </summary>
public class ZomberryPot : MonoBehaviour
{
	public float m_fillPerDay = 10f;
	public float m_capacity = 10f;

	private float m_amount = 0f;
	private float m_lastFillDay = -1f;

	private static ZomberryPot g_instance = null;
	public static ZomberryPot Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public int GetSideMissionReward()
	{
		float now = CurrentTime.GetCurrentTimeInDays();
		m_amount = m_lastFillDay < 0f ? m_capacity : Mathf.Min(m_amount + (now - m_lastFillDay) * m_fillPerDay, m_capacity);
		m_lastFillDay = now;

		int reward = (int)m_amount;
		m_amount -= reward;
		return reward;
	}
}

using UnityEngine;

/// <summary>
/// A side-mission reward pot. It starts full and fills at m_fillPerDay per real day up to
/// m_capacity; a side mission created takes the whole units in it (a fraction stays behind).
/// </summary>
public class SideMissionPot : MonoBehaviour
{
	public float m_fillPerDay = 10f;
	public float m_capacity = 10f;

	private float m_amount = 0f;
	private float m_lastFillDay = -1f;

	protected int TakeFromPot()
	{
		float now = CurrentTime.GetCurrentTimeInDays();
		m_amount = m_lastFillDay < 0f ? m_capacity : Mathf.Min(m_amount + (now - m_lastFillDay) * m_fillPerDay, m_capacity);
		m_lastFillDay = now;

		int taken = (int)m_amount;
		m_amount -= taken;
		return taken;
	}
}

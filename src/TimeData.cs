using UnityEngine;

/// <summary>
/// The stage clock (time passed and remaining while a stage runs), the total play time, and the
/// acceleration bar, which refills one segment every m_segmentRefillSeconds.
/// </summary>
public class TimeData : MonoBehaviour
{
	public float m_stageLengthSeconds = 3600.0f;
	public float m_timePassed = 0.0f;

	// Fraction of the bar that is full, 0..1.
	public float m_accelerationBar = 1.0f;
	public int m_numBarSegments = 4;
	public float m_segmentRefillSeconds = 1800.0f;

	private float m_totalSecondsPlayed = 0.0f;

	private static TimeData g_instance = null;
	public static TimeData Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	private void Update()
	{
		m_totalSecondsPlayed += Time.unscaledDeltaTime;
		if (GameStateDataController.Instance().IsStageInProgress())
		{
			m_timePassed = Mathf.Min(m_timePassed + Time.deltaTime, m_stageLengthSeconds);
		}
		m_accelerationBar = Mathf.Min(1.0f, m_accelerationBar + Time.unscaledDeltaTime / (m_numBarSegments * m_segmentRefillSeconds));
	}

	public float GetTimePassed()
	{
		return m_timePassed;
	}

	public float GetTimeRemaining()
	{
		return m_stageLengthSeconds - m_timePassed;
	}

	public int GetTotalMinutesPlayed()
	{
		return Mathf.FloorToInt(m_totalSecondsPlayed / 60.0f);
	}

	public void FillAccelerationBar()
	{
		m_accelerationBar = 1.0f;
	}

	// Tells NotificationManager when the next segment and the whole bar will be refilled (0 when full).
	public void SetupNotifications()
	{
		float segments = m_accelerationBar * m_numBarSegments;
		float secondsToFull = (m_numBarSegments - segments) * m_segmentRefillSeconds;
		float secondsToSegment = Mathf.Min(secondsToFull, (1.0f - (segments - Mathf.FloorToInt(segments))) * m_segmentRefillSeconds);
		NotificationManager.Instance().SetBarSegmentRefillTime(secondsToSegment);
		NotificationManager.Instance().SetBarCompletelyFullTime(secondsToFull);
	}
}

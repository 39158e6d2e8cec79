/*
 * Keeps one time scale request per game object and, after every change, writes the lowest request
 * to Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each requester asks for a time scale; the lowest request wins, 1 with none.
/// </summary>
public class TimeScaleController : MonoBehaviour
{
	private Dictionary<GameObject, float> m_pauseRequests = new Dictionary<GameObject, float>();

	private static TimeScaleController g_instance = null;
	public static TimeScaleController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void AddPauseRequest(GameObject requester, float timeScale)
	{
		// A second request from the same object replaces its first.
		m_pauseRequests[requester] = timeScale;
		ApplyTimeScale();
	}

	public void RemovePauseRequest(GameObject requester)
	{
		m_pauseRequests.Remove(requester);
		ApplyTimeScale();
	}

	public void RemoveAllPauseRequests()
	{
		m_pauseRequests.Clear();
		ApplyTimeScale();
	}

	private void ApplyTimeScale()
	{
		// Requests of 0.5 and 0 give 0, and no requests give 1; a single request of 2 gives 2,
		// since only the requests themselves take part.
		float timeScale = m_pauseRequests.Count > 0 ? float.MaxValue : 1.0f;
		foreach (float requested in m_pauseRequests.Values)
		{
			timeScale = Mathf.Min(timeScale, requested);
		}
		Time.timeScale = timeScale;
	}
}

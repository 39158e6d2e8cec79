/*
 * Eases longitude, latitude and zoom toward their targets. SetTarget stores the position targets
 * and a time, and each Update moves all three values by this frame's share of what remains, so
 * they arrive together. Zoom has no time of its own and uses whatever time is left.
 */
using UnityEngine;

/// <summary>
/// The globe view: longitude, latitude and zoom move to their targets over the time given.
/// </summary>
public class GlobeController : MonoBehaviour
{
	public float m_long = 0.0f;
	public float m_lat = 0.0f;
	public float m_zoomScale = 1.0f;

	private float m_targetLong;
	private float m_targetLat;
	private float m_targetZoomScale;
	private float m_timeToTarget = 0.0f;

	private static GlobeController g_instance = null;
	public static GlobeController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
		m_targetLong = m_long;
		m_targetLat = m_lat;
		m_targetZoomScale = m_zoomScale;
	}

	private void OnDestroy()
	{
		if (g_instance == this)
		{
			g_instance = null;
		}
	}

	private void Update()
	{
		// If the time left is no greater than this frame's step, including zero, the values snap
		// straight to the targets.
		if (m_timeToTarget <= Time.deltaTime)
		{
			m_timeToTarget = 0.0f;
			m_long = m_targetLong;
			m_lat = m_targetLat;
			m_zoomScale = m_targetZoomScale;
		}
		else
		{
			// Covers this frame's share of the distance left.
			float t = Time.deltaTime / m_timeToTarget;
			m_timeToTarget -= Time.deltaTime;
			// With 1 second left and a 0.25 step, t is 0.25, so a longitude going from 0 to 100
			// reaches 25; next frame t is 0.25/0.75 and it reaches 50, so the motion is linear.
			m_long = Mathf.Lerp(m_long, m_targetLong, t);
			m_lat = Mathf.Lerp(m_lat, m_targetLat, t);
			m_zoomScale = Mathf.Lerp(m_zoomScale, m_targetZoomScale, t);
		}
	}

	// coords: x = longitude, y = latitude.
	public void SetTarget(Vector2 coords, float time)
	{
		SetTarget(coords.x, coords.y, time);
	}

	public void SetTarget(float longitude, float latitude, float time)
	{
		m_targetLong = longitude;
		m_targetLat = latitude;
		m_timeToTarget = time;
	}

	public void SetTargetZoomScale(float zoomScale)
	{
		m_targetZoomScale = zoomScale;
	}

	public bool IsAtTarget()
	{
		return m_long == m_targetLong && m_lat == m_targetLat && m_zoomScale == m_targetZoomScale;
	}

	public void EnableRenderering(bool enable)
	{
		foreach (Renderer globeRenderer in GetComponentsInChildren<Renderer>(true))
		{
			globeRenderer.enabled = enable;
		}
	}

	public float GetLong()
	{
		return m_long;
	}

	public float GetLat()
	{
		return m_lat;
	}

	public float GetZoomScale()
	{
		return m_zoomScale;
	}
}

/*
 * Holds one globe location's coordinates, infection level and state flags as inspector fields,
 * each read through a getter.
 */
using UnityEngine;

/// <summary>
/// One location on the globe; its name is its object's name.
/// </summary>
public class GlobeLocationData : MonoBehaviour
{
	public float m_longitude = 0.0f;
	public float m_latitude = 0.0f;
	// 0..1
	public float m_infectionLevel = 0.0f;
	public bool m_infected = false;
	public bool m_outbreakWaiting = false;
	public bool m_zompod = false;
	public bool m_attachedToZomPod = false;
	public bool m_sideMissionActive = false;
	public bool m_protectionMission = false;

	public string GetLocationName()
	{
		// The name is the object's name, so the names set by the title scene's builder are what
		// LocationEventMessage localises and shows.
		return name;
	}

	// x = longitude, y = latitude.
	public Vector2 GetCoords()
	{
		// Feeds straight into GlobeController.SetTarget(Vector2, float), which reads the same
		// order.
		return new Vector2(m_longitude, m_latitude);
	}

	public float GetInfectionLevel()
	{
		return m_infectionLevel;
	}

	public bool IsInfected()
	{
		return m_infected;
	}

	public bool IsOutbreakWaiting()
	{
		return m_outbreakWaiting;
	}

	public bool IsZompod()
	{
		return m_zompod;
	}

	public bool IsAttachedToZomPod()
	{
		return m_attachedToZomPod;
	}

	public bool IsSideMissionActive()
	{
		return m_sideMissionActive;
	}

	public bool IsProtectionMission()
	{
		return m_protectionMission;
	}
}

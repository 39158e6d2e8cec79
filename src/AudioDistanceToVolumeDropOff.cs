/*
 * Fades an audio source by its distance to the local player, scaled by the master SFX volume.
 */
using UnityEngine;

class AudioDistanceToVolumeDropOff : MonoBehaviour
{
    private LocalPlayer m_player;
    public AudioSource m_source;
    public float m_minDistance = 10.0f;
    public float m_maxDistance = 60.0f;
    public float m_maxVolume = 1.0f;

    // Callbacks

    void Awake()
    {
        m_player = LocalPlayer.Instance();
    }

    void Update()
    {
        if (m_player == null)
        {
            return;
        }
        Vector3 offset = transform.position - m_player.transform.position;
        // The squared compare skips the square root when out of range. With min 10, max 60 and
        // distance 35, InverseLerp gives 0.5, so the volume is half of m_maxVolume times the
        // master volume; under 10 it is full.
        if (offset.sqrMagnitude < m_maxDistance * m_maxDistance)
        {
            m_source.volume = m_maxVolume * (1.0f - Mathf.InverseLerp(m_minDistance, m_maxDistance, offset.magnitude)) *AudioManager.Instance().GetMasterSFXVolume();
        }
        else
        {
            m_source.volume = 0.0f;
        }
    }
}

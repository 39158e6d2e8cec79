/*
 * Plays an audio clip by ID each time its object is enabled, skipping the first enable unless
 * m_playOnAwake is set.
 */
using UnityEngine;

public class PlayAudioClipOnEnable : MonoBehaviour
{
    public string m_ID;
    public bool m_playOnAwake;

    private bool m_hasEnabled = false;

    // Callbacks

    void OnEnable()
    {
        if (!m_playOnAwake && !m_hasEnabled)
        {
            m_hasEnabled = true;
            return;
        }

        m_hasEnabled = true;
        if (GeneralAudioManager.Instance() != null)
        {
            GeneralAudioManager.Instance().PlayClip(m_ID);
        }
    }

}

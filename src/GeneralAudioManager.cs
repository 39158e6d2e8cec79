/*
 * Plays short sounds by string ID through a fixed pool of AudioSources that Awake adds to this
 * GameObject. Clips are looked up in a dictionary built from m_clips. PlayClip takes a free pooled
 * source, or takes over the last one when all are busy, while StopClip halts sources by the clip
 * asset they play.
 */
using UnityEngine;
using System.Collections.Generic;

class GeneralAudioManager : MonoBehaviour
{
    [System.Serializable]
    public class Clip
    {
        public AudioClip m_clip = null;
        public string m_ID = string.Empty;
        public float m_volume = 0.75f;
        public float m_pitch = 1.0f;
    }
    public Clip[] m_clips = null;
    Dictionary<string, Clip> m_idToClip = null;

    AudioSource[] m_sources = null;
    public int m_maxNumSources = 4;

    // Callbacks

    void Awake()
    {
        g_instance = this;
        // m_maxNumSources must be at least 1, since FindFreeSource indexes the last element when
        // none is free.
        m_sources = new AudioSource[m_maxNumSources];
        for (int i = 0; i < m_sources.Length; ++i)
        {
            m_sources[i] = gameObject.AddComponent<AudioSource>();
        }

        m_idToClip = new Dictionary<string, Clip>(m_clips.Length);
        foreach (var clip in m_clips)
        {
            // Dictionary.Add throws on a duplicate m_ID, so IDs must be unique.
            m_idToClip.Add(clip.m_ID, clip);
        }
    }

    void OnDestroy()
    {
        g_instance = null;
    }

    // Instance

    private static GeneralAudioManager g_instance = null;
    public static GeneralAudioManager Instance() { return g_instance; }

    // Methods

    private AudioSource FindFreeSource()
    {
        // Find an open source
        for (int i = 0; i < m_sources.Length; ++i)
        {
            if (!m_sources[i].isPlaying)
            {
                return m_sources[i];
            }
        }

        // None free, reuse the last one
        return m_sources[m_sources.Length - 1];
    }

    public void StopClip(string id)
    {
        Clip clip;
        if (m_idToClip.TryGetValue(id, out clip))
        {
            for (int i = 0; i < m_sources.Length; ++i)
            {
                // Matches on the AudioClip asset, so any other ID sharing that asset is stopped
                // too; unknown IDs are ignored.
                if (m_sources[i].isPlaying && m_sources[i].clip == clip.m_clip)
                {
                    m_sources[i].Stop();
                }
            }
        }
    }

    public AudioSource PlayClip(string id, float volume = 1.0f, bool looped = false)
    {
        Clip clip;
        if (m_idToClip.TryGetValue(id, out clip))
        {
            AudioSource source = FindFreeSource();
            // With clip volume 0.75, volume 1 and an sfx preference of 0.8, the source plays at
            // 0.6.
            source.volume = clip.m_volume * volume * PlayerPreferences.Instance().m_sfxVolume;
            source.loop = looped;
            source.pitch = clip.m_pitch;
            source.clip = clip.m_clip;
            source.Play();
            return source;
        }
        Debug.LogError("Failed to find audio clip with ID=" + id);
        return null;
    }
}

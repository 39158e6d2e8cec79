/*
 * Plays the shared audio manager clip whose ID sits at the given index.
 */
using UnityEngine;

public class GeneralAudioClipAnimationTool : MonoBehaviour
{
    public string[] m_IDs;

    // Methods

    public void PlayAudioClip(int index)
    {
        GeneralAudioManager.Instance().PlayClip(m_IDs[index]);
    }
}

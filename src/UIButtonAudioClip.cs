/*
 * Plays the clip with this ID when the object receives OnClick.
 */
using UnityEngine;

public class UIButtonAudioClip : MonoBehaviour
{
    public string m_ID;

    void OnClick()
    {
        GeneralAudioManager.Instance().PlayClip(m_ID);
    }
}

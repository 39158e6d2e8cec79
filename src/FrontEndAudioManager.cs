/*
 * Registers itself as the shared instance in Awake and plays each front end cue by handing its ID
 * to GeneralAudioManager.PlayClip, so a GeneralAudioManager instance must exist first.
 */
using UnityEngine;

/// <summary>
/// Plays the front end's sound cues through GeneralAudioManager.
/// </summary>
public class FrontEndAudioManager : MonoBehaviour
{
	public string m_triggerHelicopterCue = "FE_Helicopter";
	public string m_caseOpenCue = "FE_CaseOpen";

	private static FrontEndAudioManager g_instance = null;
	public static FrontEndAudioManager Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void OnTriggerHelicopter()
	{
		GeneralAudioManager.Instance().PlayClip(m_triggerHelicopterCue);
	}

	public void OnCaseOpen()
	{
		GeneralAudioManager.Instance().PlayClip(m_caseOpenCue);
	}
}

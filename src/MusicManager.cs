/*
 * Registers itself as the shared instance in Awake and plays each music cue by handing its ID to
 * GeneralAudioManager.PlayClip. The default IDs match the clips the Boot and results screen
 * builders give GeneralAudioManager, whose instance must already exist.
 */
using UnityEngine;

/// <summary>
/// Plays the music stings for purchases and mission outcomes through GeneralAudioManager.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public string m_iapCue = "Music_IAP";
	public string m_missionSuccessCue = "Music_MissionSuccess";
	public string m_missionFailedCue = "Music_MissionFailed";

	private static MusicManager g_instance = null;
	public static MusicManager Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void OnIAP()
	{
		GeneralAudioManager.Instance().PlayClip(m_iapCue);
	}

	public void OnSuccessfullMission()
	{
		GeneralAudioManager.Instance().PlayClip(m_missionSuccessCue);
	}

	public void OnFailedMission()
	{
		GeneralAudioManager.Instance().PlayClip(m_missionFailedCue);
	}
}

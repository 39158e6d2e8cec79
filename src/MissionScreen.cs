using UnityEngine;

/// <summary>
/// The screen the roster's confirm opens; its launch button starts the mission.
/// </summary>
class MissionScreen : MonoBehaviour
{
	void OnLaunchClicked()
	{
		FlowController.Instance().LoadMission();
	}
}

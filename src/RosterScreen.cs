/*
 * Clears the selected location on entry; confirming switches to the mission screen.
 */
using UnityEngine;

class RosterScreen : MonoBehaviour 
{
	void OnTransitionToScreenStarted()
	{
		FrontEndStateController.Instance().SetSelectedLocation(-1);
	}	

	void OnConfirmClicked()
	{
		FrontEndStateController.Instance().TransitionToNewScreen("MissionScreen");
	}
}

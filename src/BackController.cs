/*
 * Handles each Escape key press with a fixed priority. First it closes any open dialogs and the
 * currency panel. If neither was open, it closes the tutorial widget, steps back through front-end
 * screens while a stage is running with time left, or otherwise asks the player to confirm
 * quitting.
 */
using UnityEngine;

public class BackController : MonoBehaviour {
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Both panels are checked before deciding, so one press can close dialogs and the
			// currency panel together.
			bool consumedEscape = false;
			if(DialogManager.Instance() != null && DialogManager.Instance().IsShowing())
			{
				DialogManager.Instance().CloseAll();
				consumedEscape = true;
			}
			if(GameCurrencyController.Instance() != null && GameCurrencyController.Instance().IsShowing())
			{
				GameCurrencyController.Instance().CloseAll();
				consumedEscape = true;
			}
			if(consumedEscape == false)
			{
				if(MetaGameTutorialWidget.Instance() != null && MetaGameTutorialWidget.Instance().IsShowing())
				{
					MetaGameTutorialWidget.Instance().ForceClose();
					return;
				}
				else if(FrontEndStateController.Instance() != null && GameStateDataController.Instance().IsStageInProgress() && TimeData.Instance().GetTimeRemaining() > 0.0f)
				{
					// On the mission screen, Escape asks to quit instead of navigating.
					if(FrontEndStateController.Instance().IsAtScreen("MissionScreen"))
					{
						DialogManager.Instance().ShowConfirmQuitDialog();
					}
					else if(FrontEndStateController.Instance().IsAtScreen("LeaderboardScreen"))
					{
						// The leaderboard screen ignores Escape entirely.
						return;
					}
					else if(FrontEndStateController.Instance().GetStackSize() > 0)
					{
						FrontEndStateController.Instance().PopScreen();
					}
					else
					{
						FrontEndStateController.Instance().TransitionToNewScreen("MissionScreen");
					}
				}
				else if(DialogManager.Instance() != null)
				{
					// Reached when no stage is in progress, its time has run out, or there is no
					// front-end controller.
					DialogManager.Instance().ShowConfirmQuitDialog();
				}
			}
		}
	}
}

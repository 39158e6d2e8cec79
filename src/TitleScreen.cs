using UnityEngine;

public class TitleScreen : MonoBehaviour
{
	// The player's start button.
	private void OnStartClicked()
	{
		FlowController.Instance().LoadNewGame();
	}
}

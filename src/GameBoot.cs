using UnityEngine;

/// <summary>
/// Held by the boot scene beside the boot objects: once they are awake, it starts the game's flow.
/// </summary>
public class GameBoot : MonoBehaviour
{
	private void Start()
	{
		FlowController.Instance().BootGame();
	}
}

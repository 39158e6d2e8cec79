using UnityEngine;

/// <summary>
/// The game stays paused while this dialog is shown; resume hides it.
/// </summary>
public class PauseDialog : MonoBehaviour
{
	void OnEnable()
	{
		TimeScaleController.Instance().AddPauseRequest(gameObject, 0.0f);
	}

	void OnDisable()
	{
		TimeScaleController.Instance().RemovePauseRequest(gameObject);
	}

	void OnResumeClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
	}
}

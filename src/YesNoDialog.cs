/*
 * Awake looks up the three labels and the infection group by child name, so Init only works after
 * Awake has run. Init fills the texts and keeps the callback, and each button hides the dialog and
 * reports its answer.
 */
using UnityEngine;

/// <summary>
/// Message with yes and no buttons; an infection level of 0..1 shows the infection slider, -1 hides it.
/// </summary>
public class YesNoDialog : MonoBehaviour
{
	private UILabel m_messageLabel;
	private UILabel m_yesLabel;
	private UILabel m_noLabel;
	private GameObject m_infectionLevelGO;
	private YesNoCallback m_callback;

	void Awake()
	{
		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "MessageLabel");
		m_yesLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "YesLabel");
		m_noLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "NoLabel");
		m_infectionLevelGO = GameObjectUtils.FindChildGameObject(transform, "InfectionLevel");
	}

	public void Init(string message, string yesLabel, string noLabel, float infectionLevel, YesNoCallback callback)
	{
		m_messageLabel.text = message;
		m_yesLabel.text = yesLabel;
		m_noLabel.text = noLabel;
		m_callback = callback;

		// Any negative level hides the group, not only -1. A level above 1, such as 1.4, shows as
		// 1, since the slider clamps its value.
		GameObjectUtils.SetActiveRecursively(m_infectionLevelGO, infectionLevel >= 0.0f);
		if (infectionLevel >= 0.0f)
		{
			m_infectionLevelGO.GetComponentInChildren<UISlider>().sliderValue = infectionLevel;
		}
	}

	void OnYesClicked()
	{
		// Hiding comes first, so the callback may show this dialog again with a new Init.
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		m_callback(true);
	}

	void OnNoClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		m_callback(false);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Message with up to three option buttons ("Option0".."Option2", each with a UILabel); the
/// picked option's index goes to the callback.
/// </summary>
public class OptionsDialog : MonoBehaviour
{
	private const int MAX_OPTIONS = 3;

	private UILabel m_messageLabel;
	private GameObject[] m_optionButtons = new GameObject[MAX_OPTIONS];
	private OptionsCallback m_callback;

	void Awake()
	{
		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "MessageLabel");
		for (int i = 0; i < MAX_OPTIONS; i++)
		{
			m_optionButtons[i] = GameObjectUtils.FindChildGameObject(transform, "Option" + i);
		}
	}

	/// <summary>
	/// Buttons beyond the number of options are hidden.
	/// </summary>
	public void Init(string message, List<string> options, OptionsCallback callback)
	{
		m_messageLabel.text = message;
		m_callback = callback;
		for (int i = 0; i < MAX_OPTIONS; i++)
		{
			GameObjectUtils.SetActiveRecursively(m_optionButtons[i], i < options.Count);
			if (i < options.Count)
			{
				m_optionButtons[i].GetComponentInChildren<UILabel>().text = options[i];
			}
		}
	}

	void OnOption0Clicked()
	{
		Select(0);
	}

	void OnOption1Clicked()
	{
		Select(1);
	}

	void OnOption2Clicked()
	{
		Select(2);
	}

	private void Select(int option)
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		m_callback(option);
	}
}

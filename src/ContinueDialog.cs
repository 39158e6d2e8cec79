/*
 * Shows a message with a single continue button; a click hides the dialog first and then calls the
 * callback if one was given.
 */
using UnityEngine;



internal class ContinueDialog : MonoBehaviour
{
	UILabel m_messageLabel;
	ContinueCallback m_callback;
	
	void Awake()
	{
		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "MessageLabel");
	}
	
	public void Init(string message, string buttonString, ContinueCallback callback)
	{
		m_messageLabel.text = message;
		m_callback = callback;
	}
	
	void OnContinueClicked()
	{
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
		if (m_callback != null)
		{
			m_callback();
		}
	}
}

using UnityEngine;

/// <summary>
/// A character's message, typed out by the ticker on "MessageLabel" or shown at once. The goto
/// button ("GotoButton" with "GotoLabel") shows only with a callback. A positive
/// autoContinueAfterTime hides the dialog after that many seconds.
/// </summary>
public class CharacterDialog : MonoBehaviour
{
	private UILabel m_messageLabel;
	private UILabelTicker m_ticker;
	private GameObject m_gotoButton;
	private UILabel m_gotoLabel;
	private ContinueCallback m_callback;
	private float m_autoContinueTimer;

	void Awake()
	{
		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "MessageLabel");
		m_ticker = GameObjectUtils.GetChildComponent<UILabelTicker>(transform, "MessageLabel");
		m_gotoButton = GameObjectUtils.FindChildGameObject(transform, "GotoButton");
		m_gotoLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "GotoLabel");
	}

	public void Init(string message, bool tickerText, float autoContinueAfterTime, string gotoText, ContinueCallback callback)
	{
		if (tickerText)
		{
			m_ticker.SetText(message);
		}
		else
		{
			// Empty text stops a ticker still typing an earlier message.
			m_ticker.SetText("");
			m_messageLabel.text = message;
		}

		m_callback = callback;
		GameObjectUtils.SetActiveRecursively(m_gotoButton, callback != null);
		m_gotoLabel.text = gotoText;

		m_autoContinueTimer = autoContinueAfterTime;
	}

	void Update()
	{
		if (m_autoContinueTimer > 0.0f)
		{
			m_autoContinueTimer -= Time.unscaledDeltaTime;
			if (m_autoContinueTimer <= 0.0f)
			{
				OnContinueClicked();
			}
		}
	}

	void OnContinueClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
	}

	/// <summary>
	/// Hides before calling back, so the callback may open another dialog.
	/// </summary>
	void OnGotoClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		m_callback();
	}
}

using UnityEngine;

/// <summary>
/// Types a text into the UILabel on its object, m_charactersPerSecond at a time (real time, so it
/// also runs while the game is paused).
/// </summary>
public class UILabelTicker : MonoBehaviour
{
	public float m_charactersPerSecond = 40.0f;

	private UILabel m_label;
	private string m_text = "";
	private float m_numShown = 0.0f;

	public void SetText(string text)
	{
		m_label = GetComponent<UILabel>();
		m_text = text;
		m_numShown = 0.0f;
		m_label.text = "";
	}

	public bool AllTextDisplayed()
	{
		return m_numShown >= m_text.Length;
	}

	void Update()
	{
		if (!AllTextDisplayed())
		{
			m_numShown += Time.unscaledDeltaTime * m_charactersPerSecond;
			m_label.text = m_text.Substring(0, Mathf.Min(Mathf.FloorToInt(m_numShown), m_text.Length));
		}
	}
}

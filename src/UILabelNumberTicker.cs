using UnityEngine;

/// <summary>
/// Counts the UILabel on its object from one number to another over m_duration real seconds.
/// </summary>
public class UILabelNumberTicker : MonoBehaviour
{
	public float m_duration = 1.0f;

	private UILabel m_label;
	private int m_from;
	private int m_to;
	private float m_elapsed;
	private bool m_updating = false;

	public void Go(int from, int to)
	{
		m_label = GetComponent<UILabel>();
		m_from = from;
		m_to = to;
		m_elapsed = 0.0f;
		m_updating = true;
		m_label.text = NGUIUtils.GetNiceNumber(from);
	}

	public bool IsUpdating()
	{
		return m_updating;
	}

	void Update()
	{
		if (m_updating)
		{
			m_elapsed += Time.unscaledDeltaTime;
			float t = Mathf.Clamp01(m_elapsed / m_duration);
			m_label.text = NGUIUtils.GetNiceNumber(Mathf.RoundToInt(Mathf.Lerp(m_from, m_to, t)));
			m_updating = t < 1.0f;
		}
	}
}

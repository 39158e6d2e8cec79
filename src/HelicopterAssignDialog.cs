/*
 * Asks whether to assign a helicopter to a location, showing the location's ground report with a
 * message from the caller, and passes the answer to the callback.
 */
using UnityEngine;

internal class HelicopterAssignDialog : MonoBehaviour
{
	private YesNoCallback m_callback;
	private GroundReportWidget m_report;

	void Awake()
	{
		m_report = gameObject.GetComponentInChildren<GroundReportWidget>();
	}

	public void Init(string message, GlobeLocationData location, YesNoCallback callback)
	{
		m_callback = callback;
		m_report.Init(location);
	
		UILabel label = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "MessageLabel");
		label.text = message;
	}
	
	/// <summary>
	/// The callback runs before the dialog hides. It is called without a null check, so Init must
	/// have been given a non-null callback.
	/// </summary>
	void OnYesClicked()
	{
		m_callback(true);
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
	
	void OnNoClicked()
	{
		m_callback(false);
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
}

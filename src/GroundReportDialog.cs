/*
 * Shows a ground report by passing the location to its child widget, and hides itself when
 * continue is clicked.
 */
using UnityEngine;

internal class GroundReportDialog : MonoBehaviour
{
	private GroundReportWidget m_report;

	void Awake()
	{
		m_report = gameObject.GetComponentInChildren<GroundReportWidget>();
	}

	public void Init(GlobeLocationData location)
	{
		m_report.Init(location);
	}

	void OnContinueClicked()
	{
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
	
}

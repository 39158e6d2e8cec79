using UnityEngine;

/// <summary>
/// Briefing for a location that has signed up for protection; the briefing text is the dialog's own.
/// </summary>
public class ProtectionMissionDetailsDialog : MonoBehaviour
{
	private UILabel m_locationLabel;

	void Awake()
	{
		m_locationLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "LocationLabel");
	}

	public void Init(GlobeLocationData location)
	{
		m_locationLabel.text = Localization.instance.LocationLocalise(location.name);
	}

	void OnContinueClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
	}
}

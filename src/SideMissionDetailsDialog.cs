using UnityEngine;

/// <summary>
/// Brief for a location's side mission: accept hands the location to the callback (null when the
/// brief is only informative), close just hides.
/// </summary>
public class SideMissionDetailsDialog : MonoBehaviour
{
	public delegate void AcceptMissionCallback(GlobeLocationData location);

	private UILabel m_locationLabel;
	private GlobeLocationData m_location;
	private AcceptMissionCallback m_callback;

	void Awake()
	{
		m_locationLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "LocationLabel");
	}

	public void Init(GlobeLocationData location, AcceptMissionCallback callback)
	{
		m_locationLabel.text = Localization.instance.LocationLocalise(location.name);
		m_location = location;
		m_callback = callback;
	}

	void OnAcceptClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		if (m_callback != null)
		{
			m_callback(m_location);
		}
	}

	void OnCloseClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
	}
}

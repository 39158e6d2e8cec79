/*
 * Awake caches the child UILabel named "LocationLabel", so Init, which writes the localised
 * location name into it and stores the callback, needs the dialog to have woken first.
 */
using UnityEngine;

/// <summary>
/// Reports a protected location; continue hides it and calls back.
/// </summary>
public class ProtectMissionSuccessDialog : MonoBehaviour
{
	private UILabel m_locationLabel;
	private ContinueCallback m_callback;

	void Awake()
	{
		m_locationLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "LocationLabel");
	}

	public void Init(GlobeLocationData location, ContinueCallback callback)
	{
		m_locationLabel.text = Localization.instance.LocationLocalise(location.name);
		m_callback = callback;
	}

	void OnContinueClicked()
	{
		GameObjectUtils.SetActiveRecursively(gameObject, false);
		// Init may be given a null callback; the dialog then only hides.
		if (m_callback != null)
		{
			m_callback();
		}
	}
}

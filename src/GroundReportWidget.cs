/*
 * Fills a ground-report panel for a location with its localised name, an infection slider and a
 * message chosen from the location's state. Init runs through ordered checks and returns at the
 * first match. Each message comes from a localisation key or from a built-in English string,
 * depending on BuildSettings. The ground-report and helicopter-assign dialogs each find one of
 * these widgets among their children.
 */
using UnityEngine;

internal class GroundReportWidget : MonoBehaviour
{
	/// <summary>
	/// Parent object of the slider; it is hidden for locations that are not infected.
	/// </summary>
	private GameObject m_infectionLevelGO;
	private UISlider m_infectionLevelSlider;
	private UILabel m_messageLabel;
	private UILabel m_locationLabel;

	void Awake()
	{
		m_infectionLevelGO = GameObjectUtils.FindChildGameObject(transform, "InfectionLevel");
		m_infectionLevelSlider = m_infectionLevelGO.GetComponentInChildren<UISlider>();

		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "ReportLabel");
		m_locationLabel = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "LocationLabel");
	}
	
	public void Init(GlobeLocationData location)
	{
		float infectionLevel = location.GetInfectionLevel();

		Debug.Log(location.name + " "+infectionLevel);
		m_locationLabel.text = Localization.instance.LocationLocalise(location.name);
			
		// An uninfected location hides the slider and gets one of two messages, depending on
		// whether an outbreak is waiting. The method returns before the slider value is set.
		if (!location.IsInfected())
		{
			GameObjectUtils.SetActiveRecursively(m_infectionLevelGO, false);
			if (location.IsOutbreakWaiting())
			{
				if(BuildSettings.UseLocalisedStrings()) {
					m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Partial");
				} else {
					m_messageLabel.text = "The local authorities are handling the virus here. There is a chance of an outbreak so we should be prepared.";
				}
			}
			else
			{
				if(BuildSettings.UseLocalisedStrings()) {
					// The localised text is a format string that receives the location name as its
					// only argument.
					m_messageLabel.text = string.Format(Localization.instance.Get("TEXT_GroundReport_Full"),location.GetLocationName());
				} else {
					m_messageLabel.text = location.GetLocationName() + " is free from infection.";
				}
			}
			return;
		}
		
		m_infectionLevelSlider.sliderValue = infectionLevel;
	
		// The zompod thresholds are tested from highest to lowest, and each needs a value above
		// its bound. A level of 0.75 fails 0.9 and passes 0.7, giving Med. Exactly 0.7 falls
		// through to the 0.4 test and gives Low, and 0.4 or below gives Weak.
		if (location.IsZompod())
		{
			if (infectionLevel > 0.9f)
			{
				if(BuildSettings.UseLocalisedStrings()) {
					m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Zompod_High");
				} else {
					m_messageLabel.text = "An outbreak is going crazy. We need to cut off some infections.";
				}
				return;
			}
			
			if (infectionLevel > 0.7f)
			{
				if(BuildSettings.UseLocalisedStrings()) {
					m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Zompod_Med");
				} else {
					m_messageLabel.text = "The Pod is attackable but ground activity is heavy. We recommend reducing the connecting infections to weaken it.";
				}
				return;
			}

			if (infectionLevel > 0.4f)
			{
				if(BuildSettings.UseLocalisedStrings()) {
					m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Zompod_Low");
				} else {
					m_messageLabel.text = "The Pod activity is high but a strong ground team should be able to take it down.";
				}
				return;
			}

			if(BuildSettings.UseLocalisedStrings()) {
				m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Zompod_Weak");
			} else {
				m_messageLabel.text = "The Pod is weak. A ground team should be deployed before it spreads and strengthens.";
			}
			return;
		}

		// An infected location that is not attached to a zompod gets one message whatever its
		// level; only attached locations reach the thresholds below.
		if (!location.IsAttachedToZomPod())
		{
			if(BuildSettings.UseLocalisedStrings()) {
				m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Infection_Detached");
			} else {
				m_messageLabel.text = "The infection is not being fed by a Pod. A clean up chopper could finish the infection off and prevent it from attaching to another outbreak.";
			}
			return;
		}
		
		// These bounds are also strict: exactly 0.8 gives Med, and exactly 0.5 falls through to
		// Low.
		if (infectionLevel > 0.8f)
		{
			if(BuildSettings.UseLocalisedStrings()) {
				m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Infection_High");
			} else {
				m_messageLabel.text = "The infection is high here. We recommend the surrounding locations are targeted first.";
			}
			return;
		}
	
		if (infectionLevel > 0.5f)
		{				
			if(BuildSettings.UseLocalisedStrings()) {
				m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Infection_Med");
			} else {
				m_messageLabel.text = "The infection is moderate but a strong ground team should be able to win back the whole location.";
			}
			return;
		}
		
		if(BuildSettings.UseLocalisedStrings()) {
			m_messageLabel.text = Localization.instance.Get("TEXT_GroundReport_Infection_Low");
		} else {
			m_messageLabel.text = "The infection is vulnerable. A ground team should be able to win back the whole location.";
		}
	}
}

/*
 * Pairs an event type with a location and, when Show is called, turns it into one dialog through
 * DialogManager's shared instance.
 */
using UnityEngine;

/// <summary>
/// A queued event at a location, put up through the dialogs when shown.
/// </summary>
public class LocationEventMessage
{
	public enum eEventType
	{
		OUTBREAK_WARNING,
		SIDE_MISSION,
		PROTECTION_MISSION,
		HELICOPTER_ARRIVED
	}

	private eEventType m_type;
	private GlobeLocationData m_location;

	public LocationEventMessage(eEventType type, GlobeLocationData location)
	{
		m_type = type;
		m_location = location;
	}

	public void Show()
	{
		// Localised up front, though only the two message cases use it.
		string locationName = Localization.instance.LocationLocalise(m_location.name);
		switch (m_type)
		{
		case eEventType.OUTBREAK_WARNING:
			// With localised strings on, the location name fills the format's first placeholder;
			// otherwise a fixed English sentence is built.
			if (BuildSettings.UseLocalisedStrings())
			{
				DialogManager.Instance().ShowCharacter(string.Format(Localization.instance.Get("TEXT_Outbreak_In_Location"), locationName));
			}
			else
			{
				DialogManager.Instance().ShowCharacter("There are signs of an outbreak in " + locationName + ".");
			}
			break;
		case eEventType.SIDE_MISSION:
			DialogManager.Instance().ShowSideMissionBrief(m_location, null);
			break;
		case eEventType.PROTECTION_MISSION:
			DialogManager.Instance().ShowProtectionMissionDetails(m_location);
			break;
		case eEventType.HELICOPTER_ARRIVED:
			// This message is fixed English text, whatever the localisation setting.
			DialogManager.Instance().ShowCharacter("Our helicopter has arrived in " + locationName + ".");
			break;
		}
	}
}

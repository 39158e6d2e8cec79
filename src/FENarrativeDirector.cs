/*
 * Singleton that listens for game signals and turns them into player-facing notices. Handlers for
 * side missions, protection sign-ups, helicopter arrivals and late outbreaks queue
 * LocationEventMessage entries, which ShowPrimaryMessage shows one per call, oldest first. An
 * outbreak start is announced straight away, either as a one-time large-outbreak dialog or as a
 * battle log entry whose View action moves the globe to the outbreak. Equipment, soldier and
 * mission-finished signals rebuild the lists of soldiers and affordable equipment that can be
 * upgraded.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

class FENarrativeDirector : MonoBehaviour {
	/// <summary>
	/// First-in, first-out queue. Entries are appended at the end and shown and removed from index
	/// 0. The capacity of 16 is only the starting size.
	/// </summary>
	List<LocationEventMessage> m_primaryLocationEvents = new List<LocationEventMessage>(16);
	/// <summary>
	/// Kept because GoToOutbreak runs later, when the player presses View, and has no parameters of
	/// its own. It holds the most recent outbreak only.
	/// </summary>
	private GlobeLocationData m_lastOutbreakLocation = null;
	private static FENarrativeDirector g_instance = null;
	public static FENarrativeDirector Instance()
	{
		return g_instance;
	}
	
	void Awake()
	{
		g_instance = this;
	}

	private void Start()
	{
		// Slots are registered by method-name string, so each name must match a handler method
		// here exactly. Every name registered here is also unregistered in OnDestroy, so the two
		// lists must be changed together.
		SigslotController.RegisterSlot(this, "OnOutbreakCreated");
		SigslotController.RegisterSlot(this, "OnOutbreakStarted");
		SigslotController.RegisterSlot(this, "OnLocationSignedUp");
		SigslotController.RegisterSlot(this, "OnLocationPaydayReady");
		SigslotController.RegisterSlot(this, "OnMissionCreated");
		SigslotController.RegisterSlot(this, "OnMissionFinished");

		SigslotController.RegisterSlot(this, "OnEquipmentResearched");
		SigslotController.RegisterSlot(this, "OnEquipmentUpgraded");
		SigslotController.RegisterSlot(this, "OnSoldierLevelledUp");

		SigslotController.RegisterSlot(this, "OnHelicopterReadyForMission");
	}

	void OnDestroy()
	{
		SigslotController.UnRegisterSlot(this, "OnOutbreakCreated");
		SigslotController.UnRegisterSlot(this, "OnOutbreakStarted");
		SigslotController.UnRegisterSlot(this, "OnLocationSignedUp");
		SigslotController.UnRegisterSlot(this, "OnLocationPaydayReady");
		SigslotController.UnRegisterSlot(this, "OnMissionCreated");
		SigslotController.UnRegisterSlot(this, "OnMissionFinished");
		
		SigslotController.UnRegisterSlot(this, "OnEquipmentResearched");
		SigslotController.UnRegisterSlot(this, "OnEquipmentUpgraded");
		SigslotController.UnRegisterSlot(this, "OnSoldierLevelledUp");

		SigslotController.UnRegisterSlot(this, "OnHelicopterReadyForMission");
	}

	private void OnResetScenario()
	{
		// Drops queued messages without showing them.
		m_primaryLocationEvents.Clear();
	}

	public void ShowPrimaryMessage()
	{
		// When the queue is empty, the call does nothing.
		if(m_primaryLocationEvents.Count > 0)
		{	
			m_primaryLocationEvents[0].Show();
			m_primaryLocationEvents.RemoveAt(0);
		}
	}
	
	public void ShowSecondaryMessage()
	{

	}

	void OnOutbreakCreated(GlobeLocationData location)
	{
		// An outbreak warning is only queued once the stage clock has passed 360. Outbreaks before
		// that produce no queued message, but they are still announced by OnOutbreakStarted.
		if(TimeData.Instance().GetTimePassed() > 360.0f)
		{
			LocationEventMessage message = new LocationEventMessage(LocationEventMessage.eEventType.OUTBREAK_WARNING, location);
			m_primaryLocationEvents.Add(message);
		}
	}

	void OnMissionCreated(GlobeLocationData location)
	{
		LocationEventMessage message = new LocationEventMessage(LocationEventMessage.eEventType.SIDE_MISSION, location);
		m_primaryLocationEvents.Add(message);
	}

	private void OnOutbreakStarted(GlobeLocationData location)
	{
		m_lastOutbreakLocation = location;

		// The large-outbreak dialog appears once, because the flag is set right after showing it.
		// It needs more than 3 target links, so a target of 4 triggers it and a target of 3 falls
		// through to the battle log entry.
		if(PettyData.Instance().m_shownBreakDownInfectionsHint == false && OutbreakDataController.Instance().GetLastTargetNumLinksToInfect() > 3)
		{
			if(BuildSettings.UseLocalisedStrings())
			{
				string largeOutbreakString = string.Format(Localization.instance.Get("TEXT_First_Large_Outbreak"), location.GetLocationName());
				DialogManager.Instance().ShowCharacterGoto(largeOutbreakString, "View", GoToOutbreak, true, 0.0f);
			}
			else
			{
				DialogManager.Instance().ShowCharacterGoto("A large outbreak has started in " + location.GetLocationName() + ".\nOnce the infection slows down we may need to kill the surrounding infections before going into the Pod.", "View", GoToOutbreak, true, 0.0f);
			}

			PettyData.Instance().m_shownBreakDownInfectionsHint = true;
		}
		else if(BuildSettings.UseLocalisedStrings())
		{
			string outbreakString = string.Format(Localization.instance.Get("TEXT_Outbreak_In_Location"), location.GetLocationName().ToUpper());
			BattleLogWidget.Instance().ShowSmallCharacterGoto(outbreakString, Localization.instance.Get("TEXT_Action_View"), GoToOutbreak, false, 3.0f);
		}
		else
		{
			BattleLogWidget.Instance().ShowSmallCharacterGoto("OUTBREAK IN " + location.GetLocationName().ToUpper(), "View", GoToOutbreak, false, 3.0f);
		}
	}
	
	private void GoToOutbreak()
	{
		// Moves the globe to the outbreak remembered by the most recent OnOutbreakStarted.
		GlobeController.Instance().SetTarget(m_lastOutbreakLocation.GetCoords(), 0.1f);
	}

	private void OnLocationSignedUp(GlobeLocationData location)
	{
		LocationEventMessage message = new LocationEventMessage(LocationEventMessage.eEventType.PROTECTION_MISSION, location);
		m_primaryLocationEvents.Add(message);
  	}

	private void OnLocationPaydayReady(GlobeLocationData location)
	{
	}

	private void OnHelicopterReadyForMission(int helicopterID)
	{
		// The helicopter's location is looked up by ID, so the message points at where the
		// helicopter sits.
		HelicopterData helicopterData = HelicopterDataController.Instance().GetHelicopter(helicopterID);
		GlobeLocationData location = GlobeDataController.Instance().GetLocationData(helicopterData.GetLocationID());

		LocationEventMessage message = new LocationEventMessage(LocationEventMessage.eEventType.HELICOPTER_ARRIVED, location);
		m_primaryLocationEvents.Add(message);
	}
	
	private void OnMissionFinished(GlobeLocationData location)
	{	
		RefreshUnlockables();
	}


	/// <summary>
	/// These two lists are rebuilt from scratch by RefreshUnlockables each time it runs.
	/// </summary>
	private List<SoldierData> m_soldiersWithUpgrades = new List<SoldierData>(32);
	private List<Equipment> m_equipmentWithUpgrades = new List<Equipment>(64);

	/// <summary>
	/// These collect equipment changed away from the player's current selection. The researched
	/// list skips duplicates; the upgraded list does not, so an item upgraded twice appears twice.
	/// </summary>
	private List<Equipment> m_upgradedEquipment = new List<Equipment>(64);
	private List<Equipment> m_researchedEquipment = new List<Equipment>(64);

	private void OnEquipmentResearched(Equipment equipment)
	{
		// Equipment the front end currently has selected is not recorded, though the unlockables
		// are still refreshed.
		if(FrontEndStateController.Instance().GetSelectedEquipment() != equipment) {
			if(!m_researchedEquipment.Contains(equipment)) {
				m_researchedEquipment.Add(equipment);
			}	
		}
    	
		RefreshUnlockables();
    } 
	
	private void OnEquipmentUpgraded(Equipment equipment)
	{
		if(FrontEndStateController.Instance().GetSelectedEquipment() != equipment) {
			m_upgradedEquipment.Add(equipment);
		}
    	
		RefreshUnlockables();
    } 

	private void OnSoldierLevelledUp(SoldierData soldier)
	{
		RefreshUnlockables();
	}

	public void ShowMissionBreif(GlobeLocationData location)
	{
		StartCoroutine(ShowMissionBreifCoroutine(location));
	}

	private IEnumerator ShowMissionBreifCoroutine(GlobeLocationData location)
	{
		// Waits one frame at a time until the globe reaches its target, so the brief appears after
		// the camera move. An active side mission takes priority over a protection mission; if
		// neither applies, nothing is shown.
		while(GlobeController.Instance().IsAtTarget() == false)
		{		
			yield return 0;
		}

		if(location.IsSideMissionActive()) 
		{
			DialogManager.Instance().ShowSideMissionBrief(location, null);
			yield break;
		} 
		else if(location.IsProtectionMission()) 
		{
			DialogManager.Instance().ShowProtectionMissionDetails(location);
			yield break;
		}
	}

	private void TrainSoldier()
	{
		FrontEndStateController.Instance().PushScreen("SoldierTrainingScreen");
	}

	private void UpgradeEquipment()
	{
		FrontEndStateController.Instance().PushScreen("UpgradeTreeScreen");
	}

	/// <summary>
	/// The soldier list is filtered by HasAvailableUpgrade. The equipment list is cleared, then
	/// primary and then secondary items are appended through the ref parameter.
	/// </summary>
	private void RefreshUnlockables()
	{
		m_soldiersWithUpgrades.Clear();
		List<SoldierData> soldiers = SoldierRoster.Instance().m_soldiers;
		foreach(SoldierData soldier in soldiers)
		{
			if(soldier.HasAvailableUpgrade()) 
			{
				m_soldiersWithUpgrades.Add(soldier);
			}
		}

		m_equipmentWithUpgrades.Clear();
		EquipmentDatabase.Instance().GetUpgradableAndAffordableItems(Equipment.eType.PRIMARY, ref m_equipmentWithUpgrades);
		EquipmentDatabase.Instance().GetUpgradableAndAffordableItems(Equipment.eType.SECONDARY, ref m_equipmentWithUpgrades);
	}
}

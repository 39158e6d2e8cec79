/*
 * Runs the post-mission results sequence as a queue of panels shown one at a time in a list. Start
 * builds the queue from the mode's panel list, an optional rewards panel and a final soldier
 * results panel, then shows the first panel. Each panel receives this screen through OnShow and
 * calls PanelFinished when it is done, which swaps in the next panel or, once the queue is empty,
 * reveals the continue button. War points are tracked here and awarded to the player as they
 * change, and continuing applies the mission results and loads the front end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultsScreen15 : MonoBehaviour
{
	ScenePrefabContainer m_prefabs;
	
	ListWidget m_list;
	
	GameObject m_continueButton;
	
	UILabel m_warpointsLabel;
	int m_warPoints = 0;
	
	List<string> m_panelsToShow = new List<string>(16);
	
	IEnumerator Start()
	{
		// Without extraction data, this loads that scene additively and fabricates sample mission
		// results, rewards and soldiers so the screen can still run.
		if (ExtractionData.Instance() == null) 
		{
			// No extraction data loaded, so set up debug data.
			
			Debug.LogWarning("DEBUG LOADING RESULTS SCREEN");
			
	        Device.ClearShaderCache();
			
			SceneManager.LoadScene("ExtractionData15", LoadSceneMode.Additive);
			// An additive load completes later, so the coroutine waits one frame at a time until
			// the data instance appears.
			while (ExtractionData.Instance() == null)
			{				
				yield return 0;
			}

			// Make some bogus mission results, fill some generic soldier data in and go!
			Debug.LogWarning("IGNORE ERRORS BEFORE THIS");
			
			ModeResults results = new ExterminationResults(0.5f, 0.0f);
			CurrentMissionResults.Instance().MissionFinished(results, true);
			CurrentMissionResults.Instance().OnCreditsPickup();
			CurrentMissionResults.Instance().OnZomberryPickup();
				
			// Bogus rewards, some credits, a unique equipment unlock, zomberries, researchpoints
			MissionRewards rewards = new MissionRewards();
			rewards.m_credits = 10;
			rewards.m_researchPoints = 10;
			rewards.m_zomberries = 10;
			rewards.m_equipmentUnlock = "GunTurretL2Tower";
			
			CurrentMissionSetup.Instance().Init(0, 0, eLocale.CITY, eMode.REPAIR, eTimeOfDay.NIGHT, rewards, 1.0f, null, null);

			// Lotsa soldiers.
			SoldierData soldier = SoldierRoster.Instance().CreateNewSoldier(0, 0);			
 			CurrentMissionResults.Instance().AddSoldierResult(soldier, UnityEngine.Random.Range(0.5f, 1.0f), 0, 0);

			SoldierData deadSoldier = SoldierRoster.Instance().CreateNewSoldier(0, 0);			
			CurrentMissionResults.Instance().AddSoldierResult(deadSoldier, -1f, UnityEngine.Random.Range(1000, 10000), 0);
			
			SoldierData otherSoldier = SoldierRoster.Instance().CreateNewSoldier(0, 0);			
			CurrentMissionResults.Instance().AddSoldierResult(otherSoldier, UnityEngine.Random.Range(0.5f, 1.0f), UnityEngine.Random.Range(1000, 10000), 0);			
		}
		
		m_prefabs = gameObject.GetComponentInChildren<ScenePrefabContainer>();
		
		m_list = gameObject.GetComponentInChildren<ListWidget>();
		
		m_continueButton = GameObjectUtils.FindChildGameObject(transform, "ContinueButton");
		GameObjectUtils.SetActiveRecursively(m_continueButton, false);
		
		m_warpointsLabel = GameObjectUtils.GetChildComponent<UILabel>(transform, "WarPointsLabel");
		m_warpointsLabel.text = "0";
		
		if (CurrentMissionResults.Instance().IsSuccess())
		{
			MusicManager.Instance().OnSuccessfullMission();
		}
		else {
			MusicManager.Instance().OnFailedMission();
		}
		
		// Create the list of panels to show for this mode result.
		m_panelsToShow.Clear();
		
		CurrentMissionResults.Instance().m_modeResults.GetPanelsList(ref m_panelsToShow);
		
		// The rewards panel is queued after the mode panels if a reward was picked up during the
		// mission or the setup lists rewards.
		if (CurrentMissionResults.Instance().HasPickedUpReward() 
		    || (CurrentMissionSetup.Instance().m_rewards != null && CurrentMissionSetup.Instance().m_rewards.HasRewards()))
		{
			m_panelsToShow.Add("RewardsPanel");
		}
		
		// Always queued, and always last, so the queue is not empty when StartNextPanel first
		// runs.
		m_panelsToShow.Add("SoldierResultsPanel");
		
		StartNextPanel();
	}
	
	void StartNextPanel()
	{
		// Takes the front of the queue, so panels appear in the order they were queued.
		GameObject nextWidget = AddWidgetToList(m_panelsToShow[0], 0);
		m_panelsToShow.RemoveAt(0);
		
		GameObjectUtils.SetActiveRecursively(nextWidget, true);
		
		nextWidget.SendMessage("OnShow", this);
	}
	
	public int GetWarPoints()
	{
		return m_warPoints;
	}
	
	public void SetWarPoints(int points)
	{
		// Awards only the change: going from 100 to 150 awards 50, and setting a lower value
		// awards a negative amount.
		PlayerData15.Instance().AwardPoints(points - m_warPoints);
		
		m_warPoints = points;
		m_warpointsLabel.text = NGUIUtils.GetNiceNumber(Mathf.CeilToInt(points));
	}
	
	public void AddWarPoints(int points)
	{
		UILabelNumberTicker ticker = m_warpointsLabel.GetComponent<UILabelNumberTicker>();
		// The label animates from the old total to the new one, while the points are recorded and
		// awarded at once.
		ticker.Go(m_warPoints, m_warPoints + points);
		
		m_warPoints += points;
		
		PlayerData15.Instance().AwardPoints(points);
	}
	
	public bool IsWarPointsTicking()
	{
		UILabelNumberTicker ticker = m_warpointsLabel.GetComponent<UILabelNumberTicker>();
		return ticker.IsUpdating();
	}
	
	public GameObject AddWidget(string widgetName)
	{
		GameObject go = m_prefabs.Instantiate(widgetName, transform, Vector3.zero, Quaternion.identity, Vector3.one);
		// Parented beside the list rather than added as a list element, so the list does not lay
		// it out.
		go.transform.parent = m_list.transform.parent;
		
		go.SetActive(true);
		
		go.SendMessage("OnShow", this, SendMessageOptions.DontRequireReceiver);
		
		return go;
	}
	
	public GameObject AddWidgetToList(string widgetName, float spacing)
	{
		GameObject go = m_prefabs.Instantiate(widgetName, transform, Vector3.zero, Quaternion.identity, Vector3.one);
		
		m_list.AddElement(go.transform, spacing);
		
		return go;
	}
	
	public void AddWidgetToList(GameObject widgetGO, float spacing)
	{
		m_list.AddElement(widgetGO.transform, spacing);	
	}
	
	public void PanelFinished()
	{
		if (m_panelsToShow.Count > 0) 
		{
			// The list holds only the current panel's widgets, so it is cleared before the next
			// panel is added.
			m_list.Clear();
			StartNextPanel();
			return;
		}
		
		GameObjectUtils.SetActiveRecursively(m_continueButton, true);
	}
	
	void OnContinueClicked()
	{
		// Disabling the collider stops a second click from applying the results again while the
		// front end loads.
		m_continueButton.GetComponent<Collider>().enabled = false;

		CurrentMissionResults.Instance().ApplyResults();
		
        FlowController.Instance().LoadFrontEnd();
	}
}

/*
 * Owns the child dialogs under this object and keeps normally one of them open through a single
 * static instance. Start finds each dialog and hides it. Every Show method except the two-argument
 * ShowContinue calls CloseAll first. Most then move the Shared child under the chosen dialog,
 * activate that dialog and call its Init. Because Shared moves with the open dialog, IsShowing can
 * detect dialogs it does not list through Shared alone. Update sets whether the overlay pause
 * button is enabled on every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



internal class DialogManager : MonoBehaviour
{
	/// <summary>
	/// Each field is filled once in Start; the null checks in CloseAll and IsShowing cover calls
	/// made before that.
	/// </summary>
	private YesNoDialog m_yesNo;
	private FillSpeedUpBarDialog m_fillSpeedUp;
	private FillHelicopterFuelDialog m_refuelDialog;
	private ContinueDialog m_continue;
	private OptionsDialog m_optionsDialog;
	private ProtectionMissionDetailsDialog m_protectionMissionDetailsDialog;
	private ProtectMissionSuccessDialog m_missionSuccessDialog;
	private SideMissionDetailsDialog m_sideMissionBriefDialog;
	private CharacterDialog m_characterDialog;
	private CharacterDialog m_characterSmallDialog;
	private HelpManager m_helpManager;
	private PauseDialog m_pauseDialog;
	private HelicopterAssignDialog m_helicopterAssign;
	private GroundReportDialog m_groundReportDialog;
	private ConfirmQuitDialog m_confirmQuitDialog;
	/// <summary>
	/// Reparented under whichever dialog is being shown, so it turns on with that dialog and goes
	/// inactive in the hierarchy when that dialog is hidden.
	/// </summary>
	private Transform m_shared;
	
	private static DialogManager g_instance = null;
	/// <summary>
	/// g_instance is set in Start rather than Awake, so this returns null to any caller that runs
	/// before this component's Start.
	/// </summary>
	public static DialogManager Instance()
	{
		return g_instance;
	}
	
	private void Start()
	{
		g_instance = this;
		
		// GetComponentInChildren without includeInactive skips inactive objects, so each dialog
		// must be active in the scene when Start runs for these lookups to find it. Each dialog is
		// hidden straight after it is found.
		m_yesNo = gameObject.GetComponentInChildren<YesNoDialog>();
		GameObjectUtils.SetActiveRecursively(m_yesNo.gameObject, false);
		
		m_fillSpeedUp = gameObject.GetComponentInChildren<FillSpeedUpBarDialog>();
		GameObjectUtils.SetActiveRecursively(m_fillSpeedUp.gameObject, false);

		m_refuelDialog = gameObject.GetComponentInChildren<FillHelicopterFuelDialog>();
		GameObjectUtils.SetActiveRecursively(m_refuelDialog.gameObject, false);
		
		m_continue = gameObject.GetComponentInChildren<ContinueDialog>();
		GameObjectUtils.SetActiveRecursively(m_continue.gameObject, false);
		
		m_optionsDialog = gameObject.GetComponentInChildren<OptionsDialog>();
		GameObjectUtils.SetActiveRecursively(m_optionsDialog.gameObject, false);

		m_missionSuccessDialog = gameObject.GetComponentInChildren<ProtectMissionSuccessDialog>();
		GameObjectUtils.SetActiveRecursively(m_missionSuccessDialog.gameObject, false);
		
		m_protectionMissionDetailsDialog = gameObject.GetComponentInChildren<ProtectionMissionDetailsDialog>();
		GameObjectUtils.SetActiveRecursively(m_protectionMissionDetailsDialog.gameObject, false);
		
		m_sideMissionBriefDialog = gameObject.GetComponentInChildren<SideMissionDetailsDialog>();
		GameObjectUtils.SetActiveRecursively(m_sideMissionBriefDialog.gameObject, false);

		// Both character dialogs have the same component type, so they are told apart by child
		// name rather than by a type lookup.
		m_characterDialog = GameObjectUtils.GetChildComponent<CharacterDialog>(this.transform, "Character");
		GameObjectUtils.SetActiveRecursively(m_characterDialog.gameObject, false);
        
		m_characterSmallDialog = GameObjectUtils.GetChildComponent<CharacterDialog>(this.transform, "CharacterSmall");
		GameObjectUtils.SetActiveRecursively(m_characterSmallDialog.gameObject, false);
		
		m_pauseDialog = gameObject.GetComponentInChildren<PauseDialog>();
		GameObjectUtils.SetActiveRecursively(m_pauseDialog.gameObject, false);
		
		m_helicopterAssign = gameObject.GetComponentInChildren<HelicopterAssignDialog>();
		GameObjectUtils.SetActiveRecursively(m_helicopterAssign.gameObject, false);
		
		m_groundReportDialog = gameObject.GetComponentInChildren<GroundReportDialog>();
		GameObjectUtils.SetActiveRecursively(m_groundReportDialog.gameObject, false);

		m_confirmQuitDialog = gameObject.GetComponentInChildren<ConfirmQuitDialog>();
		GameObjectUtils.SetActiveRecursively(m_confirmQuitDialog.gameObject, false);
				
		// Shared starts hidden; the Show methods bring it back by reparenting it under the dialog
		// they activate.
		m_shared = GameObjectUtils.FindChildTransform(this.transform, "Shared");
		GameObjectUtils.SetActiveRecursively(m_shared.gameObject, false);
		
		
		// Help is not a child dialog: it is reached through its own singleton and is closed rather
		// than deactivated.
		m_helpManager = HelpManager.Instance();
		m_helpManager.Close();
	}

	/// <summary>
	/// Also hides Shared itself. A Show method that does not reparent Shared, such as the character
	/// and help ones, therefore leaves it hidden wherever it was last parented.
	/// </summary>
	public void CloseAll()
	{
		if (m_yesNo != null)
		{
			GameObjectUtils.SetActiveRecursively(m_yesNo.gameObject, false);
		}
		if (m_fillSpeedUp != null)
		{
			GameObjectUtils.SetActiveRecursively(m_fillSpeedUp.gameObject, false);
		}
		if (m_refuelDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_refuelDialog.gameObject, false);
		}
		if (m_continue != null)
		{
			GameObjectUtils.SetActiveRecursively(m_continue.gameObject, false);
		}
		if (m_optionsDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_optionsDialog.gameObject, false);
		}
		if (m_missionSuccessDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_missionSuccessDialog.gameObject, false);
		}
		if (m_protectionMissionDetailsDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_protectionMissionDetailsDialog.gameObject, false);
		}
		if (m_sideMissionBriefDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_sideMissionBriefDialog.gameObject, false);
		}
		if (m_characterDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_characterDialog.gameObject, false);
		}
		if (m_characterSmallDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_characterSmallDialog.gameObject, false);
		}
		if (m_helpManager != null)
		{
			m_helpManager.Close();
		}
		if (m_pauseDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_pauseDialog.gameObject, false);
		}
		if (m_helicopterAssign != null)
		{
			GameObjectUtils.SetActiveRecursively(m_helicopterAssign.gameObject, false);
		}
		if (m_groundReportDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_groundReportDialog.gameObject, false);
		}
		if (m_confirmQuitDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_confirmQuitDialog.gameObject, false);
		}

		if (m_shared != null)
		{
			GameObjectUtils.SetActiveRecursively(m_shared.gameObject, false);
		}
	}
	
	/// <summary>
	/// Shared is checked because it is active in the hierarchy only while it sits under an open
	/// dialog. This covers dialogs not listed here, such as yes/no, continue, options and the
	/// mission dialogs. Character dialogs and help never receive Shared, so each is checked
	/// separately.
	/// </summary>
	public bool IsShowing()
	{
		return  (m_shared != null && m_shared.gameObject.activeInHierarchy) ||
				(m_characterDialog != null && m_characterDialog.gameObject.activeInHierarchy) ||
				(m_characterSmallDialog != null && m_characterSmallDialog.gameObject.activeInHierarchy) ||
				(m_helpManager != null && m_helpManager.IsOpen()) ||
				(m_pauseDialog != null && m_pauseDialog.gameObject.activeInHierarchy) ||
				(m_helicopterAssign != null && m_helicopterAssign.gameObject.activeInHierarchy) ||
				(m_groundReportDialog != null && m_groundReportDialog.gameObject.activeInHierarchy) ||
				(m_fillSpeedUp != null && m_fillSpeedUp.gameObject.activeInHierarchy)	||
				(m_refuelDialog != null && m_refuelDialog.gameObject.activeInHierarchy)	||
				(m_confirmQuitDialog != null && m_confirmQuitDialog.gameObject.activeInHierarchy)
			;
	}
	
	public bool IsPauseShowing()
	{
		return m_pauseDialog != null && m_pauseDialog.gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// CloseAll deactivates Shared, so it must be reparented before the recursive activation turns
	/// it back on with the pause dialog. No Init is called for the pause dialog.
	/// </summary>
	public void ShowPause()
	{
		CloseAll();
		m_shared.parent = m_pauseDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_pauseDialog.gameObject, true);
	}

	public void ShowFillSpeedUp()
	{
		CloseAll();
		m_shared.parent = m_fillSpeedUp.transform;
		GameObjectUtils.SetActiveRecursively	(m_fillSpeedUp.gameObject, true);
		m_fillSpeedUp.Init();
	}
	
	public void ShowRefuelDialog(FillHelicopterFuelDialog.HelicopterRefueledCallback callback,  GlobeLocationData locationData)
	{
		CloseAll();
		m_shared.parent = m_refuelDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_refuelDialog.gameObject, true);
		m_refuelDialog.Init(callback, locationData);
	}	
	
	public void ShowYesNo(string message, string yesLabelString, string noLabelString, YesNoCallback callback)
	{
		CloseAll();
		m_shared.parent = m_yesNo.transform;
		GameObjectUtils.SetActiveRecursively(m_yesNo.gameObject, true);
		// Passes -1 as the infection level, whereas the other overload forwards the caller's
		// value.
		m_yesNo.Init(message, yesLabelString, noLabelString, -1, callback);
	}

	public void ShowYesNo(string message, string yesLabelString, string noLabelString, float infectionLevel, YesNoCallback callback)
	{
		CloseAll();
		m_shared.parent = m_yesNo.transform;
		GameObjectUtils.SetActiveRecursively(m_yesNo.gameObject, true);
		m_yesNo.Init(message, yesLabelString, noLabelString, infectionLevel, callback);
	}

	public void ShowHelicopterAssign(string message, GlobeLocationData location, YesNoCallback callback)
	{
		CloseAll();
		m_shared.parent = m_helicopterAssign.transform;
		GameObjectUtils.SetActiveRecursively(m_helicopterAssign.gameObject, true);
		m_helicopterAssign.Init(message, location, callback);
	}
	
	public void ShowGroundReport(GlobeLocationData location)
	{
		CloseAll();
		m_shared.parent = m_groundReportDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_groundReportDialog.gameObject, true);
		m_groundReportDialog.Init(location);
	}
	
	public void ShowContinue(string message, string buttonString, ContinueCallback callback)
	{
		CloseAll();
		m_shared.parent = m_continue.transform;
		GameObjectUtils.SetActiveRecursively(m_continue.gameObject, true);
		m_continue.Init(message, buttonString, callback);
	}

	/// <summary>
	/// Unlike the three-argument overload, this does not call CloseAll, so any dialog already open
	/// stays open. The button text passed on is always the fixed word Continue.
	/// </summary>
	public void ShowContinue(string message, ContinueCallback callback)
	{
		m_shared.parent = m_continue.transform;
		GameObjectUtils.SetActiveRecursively(m_continue.gameObject, true);
		m_continue.Init(message, "Continue", callback);
	}
	
	/// <summary>
	/// Character dialogs are not given Shared. This is the only character method that checks for a
	/// missing dialog, and it passes an empty goto text and no callback.
	/// </summary>
	public void ShowCharacter(string message, bool tickerText = true, float autoContinueAfterTime = 0)
	{
		CloseAll();
		if (m_characterDialog != null)
		{
			GameObjectUtils.SetActiveRecursively(m_characterDialog.gameObject, true);
			m_characterDialog.Init(message, tickerText, autoContinueAfterTime, String.Empty, null);
		}
	}

	public void ShowCharacterSmall(string message, bool tickerText = true, float autoContinueAfterTime = 0)
	{
		CloseAll();
		GameObjectUtils.SetActiveRecursively(m_characterSmallDialog.gameObject, true);
		m_characterSmallDialog.Init(message, tickerText, autoContinueAfterTime, String.Empty, null);
	}

	/// <summary>
	/// Uses the same dialog as ShowCharacter, but passes a goto text and a callback through to
	/// Init.
	/// </summary>
	public void ShowCharacterGoto(string message, string gotoText, ContinueCallback callback, bool tickerText = true, float autoContinueAfterTime = 0)
	{
		CloseAll();
		GameObjectUtils.SetActiveRecursively(m_characterDialog.gameObject, true);
		m_characterDialog.Init(message, tickerText, autoContinueAfterTime, gotoText, callback);
	}

	public void ShowConfirmQuitDialog()
	{
		CloseAll();
		m_shared.parent = m_confirmQuitDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_confirmQuitDialog.gameObject, true);
		m_confirmQuitDialog.Init();
	}
	/// <summary>
	/// Closes every dialog and help, not just the character dialogs.
	/// </summary>
	public void CloseCharacter()
	{
		CloseAll();
	}
	
	public void ShowOptions(string message, List<string> options, OptionsCallback callback)
	{
		CloseAll();
		m_shared.parent = m_optionsDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_optionsDialog.gameObject, true);
		m_optionsDialog.Init(message, options, callback);
	}

	public void ShowProtectionMissionDetails(GlobeLocationData locationData)
	{
		CloseAll();
		m_shared.parent = m_protectionMissionDetailsDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_protectionMissionDetailsDialog.gameObject, true);
		m_protectionMissionDetailsDialog.Init(locationData);
	}
	
	public void ShowProtectionMissionSuccess(GlobeLocationData locationData, ContinueCallback callback)
	{
		CloseAll();
		m_shared.parent = m_missionSuccessDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_missionSuccessDialog.gameObject, true);
		m_missionSuccessDialog.Init(locationData, callback);
	}
	
	public void ShowSideMissionBrief(GlobeLocationData missionLocation, SideMissionDetailsDialog.AcceptMissionCallback callback)
	{
		CloseAll();
		m_shared.parent = m_sideMissionBriefDialog.transform;
		GameObjectUtils.SetActiveRecursively(m_sideMissionBriefDialog.gameObject, true);
		m_sideMissionBriefDialog.Init(missionLocation, callback);
	}
	
	/// <summary>
	/// Opens help through HelpManager instead of a child dialog, and logs an analytics event each
	/// time.
	/// </summary>
	public void ShowHelpDialog()
	{
		CloseAll();
		m_helpManager.Open();
		AnalyticsTracker.Instance().LogEvent("HELP DIALOG PRESSED", null);
	}
	
    /// <summary>
    /// The button is enabled only during a stage that is not a tutorial, with time remaining above
    /// 0, and not while LocationSearchScreen is shown. For example, once the remaining time reaches
    /// 0, the button is disabled on the next frame.
    /// </summary>
    private void Update()
    {
       bool showPause = GameStateDataController.Instance().IsStageInProgress() && !GameStateDataController.Instance().IsTutorial() && TimeData.Instance().GetTimeRemaining() > 0 && !FrontEndStateController.Instance().IsAtScreen("LocationSearchScreen");
       OverlayPauseButton.Instance().SetButtonEnabled(showPause);
    }
}

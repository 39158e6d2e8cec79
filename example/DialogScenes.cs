using UnityEngine;

/// <summary>
/// The front end's dialogs as DialogManager and the dialog scripts find them: each dialog a child of
/// "Dialogs" with the named children its script looks up, beside the shared backdrop "Shared". A button
/// sends its message to its dialog's object, e.g. "click Frontend/Dialogs/ConfirmQuit OnYesClicked".
/// </summary>
static partial class Scenes
{
	/// <summary>The costs the gold dialogs read in Awake and the inventory the quit waits on (game data).</summary>
	internal static void BuildDialogData(GameObject data)
	{
		data.AddComponent<ZomberryParams>();
		data.AddComponent<PlayerInventory>();
	}

	internal static void BuildDialogs(GameObject frontEnd)
	{
		GameObject dialogs = Child(frontEnd, "Dialogs");
		dialogs.AddComponent<DialogManager>();
		Child(dialogs, "Shared");
		Child(Dialog<YesNoDialog>(dialogs, "YesNo", "MessageLabel", "YesLabel", "NoLabel"), "InfectionLevel").AddComponent<UISlider>();
		Dialog<FillSpeedUpBarDialog>(dialogs, "FillSpeedUp", "ZomberriesLabel");
		Dialog<FillHelicopterFuelDialog>(dialogs, "Refuel", "ZomberriesLabel");
		Dialog<ContinueDialog>(dialogs, "Continue", "MessageLabel");
		Dialog<OptionsDialog>(dialogs, "Options", "MessageLabel", "Option0", "Option1", "Option2");
		Dialog<ProtectMissionSuccessDialog>(dialogs, "ProtectionMissionSuccess", "LocationLabel");
		Dialog<ProtectionMissionDetailsDialog>(dialogs, "ProtectionMissionDetails", "LocationLabel");
		Dialog<SideMissionDetailsDialog>(dialogs, "SideMissionBrief", "LocationLabel");
		foreach (string name in new[] { "Character", "CharacterSmall" })
		{
			GameObject character = Dialog<CharacterDialog>(dialogs, name, "MessageLabel");
			character.transform.Find("MessageLabel").gameObject.AddComponent<UILabelTicker>();
			Child(Child(character, "GotoButton"), "GotoLabel").AddComponent<UILabel>();
		}
		Dialog<PauseDialog>(dialogs, "Pause");
		GroundReport(Dialog<HelicopterAssignDialog>(dialogs, "HelicopterAssign", "MessageLabel"));
		GroundReport(Dialog<GroundReportDialog>(dialogs, "GroundReport"));
		Dialog<ConfirmQuitDialog>(dialogs, "ConfirmQuit", "MessageLabel");

		Dialog<HelpManager>(frontEnd, "Help", "HelpPanel");
		Dialog<OverlayPauseButton>(frontEnd, "OverlayPause", "PauseButton");
		Dialog<MetaGameTutorialWidget>(frontEnd, "Tutorial", "TutorialPanel").transform.Find("TutorialPanel").gameObject.SetActive(false);
		GameObject currency = Child(frontEnd, "GameCurrency");
		currency.AddComponent<GameCurrencyController>();
		Child(currency, "PurchasePanel");
		Child(currency, "SuccessDialog");
	}

	/// <summary>A child holding the script, with a child holding a label for each name.</summary>
	static GameObject Dialog<T>(GameObject parent, string name, params string[] labels) where T : Component
	{
		GameObject dialog = Child(parent, name);
		dialog.AddComponent<T>();
		foreach (string label in labels)
		{
			Child(dialog, label).AddComponent<UILabel>();
		}
		return dialog;
	}

	static void GroundReport(GameObject dialog)
	{
		Child(Dialog<GroundReportWidget>(dialog, "Report", "ReportLabel", "LocationLabel"), "InfectionLevel").AddComponent<UISlider>();
	}
}

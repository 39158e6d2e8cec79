using UnityEngine;
using P = Purchases.eProduct;

/// <summary>
/// The front end's dialogs as DialogManager and the dialog scripts find them: each dialog a child of
/// "Dialogs" with the named children its script looks up, beside the shared backdrop "Shared". A button
/// sends its message to its dialog's object, e.g. "click Frontend/Dialogs/ConfirmQuit OnYesClicked".
/// </summary>
static partial class Scenes
{
	/// <summary>
	/// The costs the gold dialogs read in Awake, the inventory the quit waits on and the store's products
	/// (game data): pack sizes, gold prices, bonuses and the special item's days.
	/// </summary>
	internal static void BuildDialogData(GameObject data)
	{
		data.AddComponent<ZomberryParams>();
		data.AddComponent<PlayerInventory>();
		data.AddComponent<Purchases>();
		InAppPurchaseParams.ProductParams[] products = data.AddComponent<InAppPurchaseParams>().m_products;
		foreach (var (product, amount, goldCost, extra) in new[] { (P.GOLD_PACK_1, 100, 0, 0f), (P.GOLD_PACK_2, 600, 0, 0f), (P.GOLD_PACK_3, 1200, 0, 0.25f),
			(P.GOLD_PACK_4, 1900, 0, 0.004f), (P.RESEARCH_PACK_1, 10, 10, 0f), (P.RESEARCH_PACK_2, 80, 40, 0f) })
		{
			products[(int)product] = new InAppPurchaseParams.ProductParams { m_goldInPack = amount, m_researchPointsInPack = amount, m_goldCost = goldCost, m_extraPercentageFree = extra };
		}
		products[(int)P.GOLD_PACK_2].m_mostPopular = true;
		products[(int)P.SPECIAL_ITEM_1] = new InAppPurchaseParams.ProductParams { m_expiryInDays = 7f };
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
		BuildStore(Child(currency, "PurchasePanel"));
		Child(currency, "SuccessDialog");
	}

	/// <summary>The store's widgets in their grid, each named by its product; a widget's button sends OnBuyClicked to it.</summary>
	static void BuildStore(GameObject panel)
	{
		GameObject grid = Child(panel, "Grid");
		grid.AddComponent<SRUIGrid>().repositionNow = true;
		IAPSpecialItemWidget item = Pack(grid, P.SPECIAL_ITEM_1).AddComponent<IAPSpecialItemWidget>();
		item.m_productID = P.SPECIAL_ITEM_1;
		item.m_itemName = "Shotgun";
		foreach (P product in new[] { P.GOLD_PACK_1, P.GOLD_PACK_2, P.GOLD_PACK_3, P.GOLD_PACK_4 })
		{
			Pack(grid, product).AddComponent<IAPZomberriesWidget>().m_productID = product;
		}
		foreach (P product in new[] { P.RESEARCH_PACK_1, P.RESEARCH_PACK_2 })
		{
			Pack(grid, product).AddComponent<IAPResearchPointsWidget>().m_productID = product;
		}
	}

	static GameObject Pack(GameObject grid, P product)
	{
		GameObject pack = Dialog<IAPPurchaseWidget>(grid, product.ToString(), "Price", "Title", "Button", "GoldCost");
		pack.GetComponent<IAPPurchaseWidget>().m_productID = product;
		Child(pack, "Sticker_MostPopular");
		Widget(Child(pack, "Sticker"), "AmountLabel");
		Widget(Child(pack, "Sticker_SpecialOffer"), "AmountLabel", "SmallAmountLabel");
		return pack;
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

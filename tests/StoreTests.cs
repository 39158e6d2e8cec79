using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using P = Purchases.eProduct;

public class StoreTests
{
	static PlayerData15 g_player;
	static GameObject g_speedUp;
	static Dictionary<string, GameObject> g_roots = new Dictionary<string, GameObject>();

	// Store singletons, a 50-gold speed-up dialog, the purchase panel's packs, a grid of special items.
	static void Build()
	{
		Host.AddResource("Chinese", new TextAsset("Chinese", Encoding.UTF8.GetBytes("TEXT_Duration_Days = {0}天")));
		Host.Build(() =>
		{
			GameObject game = g_roots["Game"] = new GameObject("Game");
			game.AddComponent<Purchases>();
			var param = game.AddComponent<InAppPurchaseParams>().m_products;
			foreach (var (product, amount, goldCost, extra) in new[] { (P.GOLD_PACK_1, 100, 0, 0f), (P.GOLD_PACK_2, 600, 0, 0f),
				(P.GOLD_PACK_3, 1200, 0, 0.25f), (P.GOLD_PACK_4, 1900, 0, 0.004f), (P.RESEARCH_PACK_1, 10, 10, 0f), (P.RESEARCH_PACK_2, 80, 40, 0f) })
			{
				param[(int)product] = new InAppPurchaseParams.ProductParams { m_goldInPack = amount, m_researchPointsInPack = amount, m_goldCost = goldCost, m_extraPercentageFree = extra };
			}
			param[(int)P.GOLD_PACK_2].m_mostPopular = true;
			param[(int)P.SPECIAL_ITEM_1] = new InAppPurchaseParams.ProductParams { m_expiryInDays = 7f };
			foreach (System.Type type in new[] { typeof(GameStateDataController), typeof(TimeData), typeof(TimeScaleController),
				typeof(NotificationManager), typeof(MusicManager), typeof(PlayerPreferences), typeof(ZomberryParams), typeof(BackController) })
			{
				game.AddComponent(type);
			}
			game.GetComponent<ZomberryParams>().m_fillAccelerationBarCost = 50;
			game.AddComponent<GeneralAudioManager>().m_clips = new[] { new GeneralAudioManager.Clip { m_ID = "Music_IAP", m_clip = new AudioClip("iap", 10f) } };
			g_player = new GameObject("Player").AddComponent<PlayerData15>();
			Transform database = new GameObject("Equipment").AddComponent<EquipmentDatabase>().transform;
			Child(database, "Shotgun").AddComponent<Equipment>();
			Child(database, "Armour").AddComponent<Equipment>();
			g_speedUp = new GameObject("SpeedUp");
			g_speedUp.AddComponent<FillSpeedUpBarDialog>();
			Child(g_speedUp.transform, "ZomberriesLabel");
			Transform currency = (g_roots["Currency"] = new GameObject("Currency")).AddComponent<GameCurrencyController>().transform;
			Child(currency, "SuccessDialog");
			Transform panel = Child(currency, "PurchasePanel").transform;
			foreach (P product in new[] { P.GOLD_PACK_2, P.GOLD_PACK_3, P.GOLD_PACK_4 })
			{
				Widget(panel, product).AddComponent<IAPZomberriesWidget>().m_productID = product;
			}
			Widget(panel, P.RESEARCH_PACK_2).AddComponent<IAPResearchPointsWidget>().m_productID = P.RESEARCH_PACK_2;
			Transform grid = new GameObject("Items").AddComponent<SRUIGrid>().transform;
			foreach (var (product, item, y) in new[] { (P.SPECIAL_ITEM_1, "Shotgun", 0f), (P.SPECIAL_ITEM_2, "Armour", -200f) })
			{
				IAPSpecialItemWidget widget = Widget(grid, product).AddComponent<IAPSpecialItemWidget>();
				widget.m_productID = product;
				widget.m_itemName = item;
				widget.transform.localPosition = new Vector3(0f, y, 0f);
			}
		});
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<UILabel>();
		return go;
	}

	static GameObject Widget(Transform parent, P product)
	{
		GameObject go = g_roots[product.ToString()] = Child(parent, product.ToString());
		go.AddComponent<IAPPurchaseWidget>().m_productID = product;
		foreach (string name in new[] { "Price", "Title", "Button", "GoldCost", "Sticker_MostPopular", "Sticker", "Sticker_SpecialOffer" })
		{
			Transform child = Child(go.transform, name).transform;
			Child(child, "AmountLabel");
			Child(child, "SmallAmountLabel");
		}
		return go;
	}

	static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		return names.Skip(1).Aggregate(g_roots[names[0]].transform, GameObjectUtils.FindChildTransform).gameObject;
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static bool IapMusic()
	{
		return g_roots["Game"].GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "iap");
	}

	static void NoErrors()
	{
		DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	static void Buy(string widget, bool paid = false)
	{
		PurchaseController.Instance().SetPaysForTest(paid);
		Find(widget).SendMessage("OnBuyClicked");
		PurchaseController.Instance().SetPaysForTest(false);
	}

	// Too little gold for the speed-up opens the purchase panel, which inits its widgets.
	static void OpenPanel()
	{
		g_speedUp.SendMessage("OnYesClicked");
		True(GameCurrencyController.Instance().IsShowing());
	}

	[Fact]
	public void GoldPricedProductSpendsGoldShowsSuccessAndDelivers()
	{
		World.Reset();
		Build();
		g_player.AwardIAPZomberries(45);
		OpenPanel();
		Buy("RESEARCH_PACK_2");
		Equal(5, g_player.GetNumZomberries());
		Equal(80, g_player.GetNumResearchPoints());
		True(Find("Currency/SuccessDialog").activeSelf);
		True(IapMusic());
		NoErrors();
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsSpentAndThePanelPausesUntilEscape()
	{
		World.Reset();
		Build();
		g_player.AwardIAPZomberries(30);
		OpenPanel();
		Equal(0f, Time.timeScale);
		Equal("40", Text("RESEARCH_PACK_2/GoldCost"));
		False(Find("RESEARCH_PACK_2/Price").activeSelf);
		Buy("RESEARCH_PACK_2");
		Equal(30, g_player.GetNumZomberries());
		Equal(0, g_player.GetNumResearchPoints());
		False(Find("Currency/SuccessDialog").activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		False(GameCurrencyController.Instance().IsShowing());
		Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void MoneyPurchaseDeliversOnlyWhenTheStorePays()
	{
		World.Reset();
		Build();
		OpenPanel();
		Equal("30元", Text("GOLD_PACK_3/Price"));
		Equal("竞逐礼包", Text("GOLD_PACK_3/Title"));
		Buy("GOLD_PACK_3");
		Equal(0, g_player.GetNumZomberries());
		False(IapMusic());
		Buy("GOLD_PACK_3", true);
		Equal(1500, g_player.GetNumZomberries());
		True(IapMusic());
		NoErrors();
	}

	[Fact]
	public void ExtraFreeStickerCountsTheSurplusOverTheBasePackRate()
	{
		World.Reset();
		Build();
		OpenPanel();
		Equal("600", Text("GOLD_PACK_2/Button"));
		Equal("96", Text("GOLD_PACK_2/Sticker/AmountLabel"));
		True(Find("GOLD_PACK_2/Sticker").activeSelf);
		// Gold-priced packs compare gold costs, not money prices.
		Equal("40", Text("RESEARCH_PACK_2/Sticker/AmountLabel"));
		False(Find("GOLD_PACK_4/Sticker").activeSelf);
	}

	[Fact]
	public void SpecialOfferShowsPercentageAndBonusOverTheStandardSticker()
	{
		World.Reset();
		Build();
		OpenPanel();
		Equal("25%", Text("GOLD_PACK_3/Sticker_SpecialOffer/AmountLabel"));
		Equal("300", Text("GOLD_PACK_3/Sticker_SpecialOffer/SmallAmountLabel"));
		False(Find("GOLD_PACK_3/Sticker").activeSelf);
		False(Find("GOLD_PACK_4/Sticker_SpecialOffer").activeSelf);
		True(Find("GOLD_PACK_2/Sticker_MostPopular").activeSelf);
		False(Find("GOLD_PACK_3/Sticker_MostPopular").activeSelf);
	}

	[Fact]
	public void PaidSpecialItemIsOwnedWithItsExpiryAndLeavesTheGrid()
	{
		World.Reset();
		Build();
		GameObject shotgun = Find("SPECIAL_ITEM_1");
		Equal("7天", Text("SPECIAL_ITEM_1/Button"));
		Buy("SPECIAL_ITEM_1");
		False(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		True(shotgun.activeSelf);
		Buy("SPECIAL_ITEM_1", true);
		True(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		InRange(EquipmentDatabase.Instance().FindEquipment("Shotgun").m_expiryDay - CurrentTime.GetCurrentTimeInDays(), 6.99f, 7.01f);
		False(shotgun.activeSelf);
		Equal(Vector3.zero, Find("SPECIAL_ITEM_2").transform.localPosition);
		True(IapMusic());
		shotgun.SetActive(true);
		False(shotgun.activeSelf);
		NoErrors();
	}

	[Fact]
	public void StageCreditsAreSpentFirstBankedOnCompleteDroppedOnQuit()
	{
		World.Reset();
		Build();
		g_player.AdjustCredits(100);
		g_player.AwardCredits(10);
		g_player.SpendCredits(15, "Recruit");
		Equal(95, g_player.GetNumCredits());
		g_player.SendMessage("OnQuitScenario");
		Equal(95, g_player.GetNumCredits());
		g_player.AwardCredits(20);
		g_player.SendMessage("OnScenarioComplete");
		g_player.AwardCredits(30);
		g_player.SendMessage("OnQuitScenario");
		Equal(115, g_player.GetNumCredits());
	}

	[Fact]
	public void ResearchPointsBoostCarriesFractionsAcrossAwards()
	{
		World.Reset();
		Build();
		g_player.AwardBoost(PlayerData15.eBoostType.RESEARCH_POINTS, 0.25f, 1f);
		g_player.AwardResearchPoints(3);
		Equal(3, g_player.GetNumResearchPoints());
		g_player.AwardResearchPoints(2);
		g_player.AwardResearchPoints(3);
		Equal(10, g_player.GetNumResearchPoints());
	}

	[Fact]
	public void ExpiredBoostsAndGrenadesAreDropped()
	{
		World.Reset();
		Build();
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 1f, -1f);
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 0.5f, 1f);
		g_player.AwardPoints(10);
		Equal(15, g_player.GetPoints());
		g_player.AddBonusGrenade(-1f);
		g_player.AddBonusGrenade(1f);
		Equal(1, g_player.GetNumBonusGrenades());
	}

	[Fact]
	public void FoulPlayIsReportedWhenMoreGoldIsSpentThanBoughtAndCollected()
	{
		World.Reset();
		Build();
		g_player.AwardIAPZomberries(10);
		g_player.AwardZomberries(5, "Pickup");
		g_player.SpendZomberries(15, "Refuel");
		DoesNotContain(Host.Log, l => l.Contains("FoulPlay"));
		g_player.AdjustZomberries(10);
		g_player.SpendZomberries(10, "Refuel");
		Contains("Analytics event: FoulPlay Action=Spending", Host.Log);
		Contains("Warning: Foul play detected: Spending", Host.Log);
	}
}

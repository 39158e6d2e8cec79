using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using P = Purchases.eProduct;

public class StoreTests
{
	static PlayerData15 g_player;
	static GameObject g_speedUp;
	static GameObject g_panel;
	static Dictionary<string, GameObject> g_roots = new Dictionary<string, GameObject>();

	// The store scene: the singletons a purchase passes through, a speed-up dialog that costs 50 gold,
	// GameCurrencyController's purchase panel (gold packs for money, a research pack for gold) and a
	// grid of special items.
	static void Build()
	{
		World.Reset();
		PurchaseController.Instance().SetPaysForTest(false);
		Host.AddResource("Chinese", new TextAsset("Chinese", Encoding.UTF8.GetBytes("TEXT_Duration_Days = {0}天")));
		Host.Build(() =>
		{
			GameObject game = g_roots["Game"] = new GameObject("Game");
			game.AddComponent<Purchases>();
			InAppPurchaseParams param = game.AddComponent<InAppPurchaseParams>();
			Params(param, P.GOLD_PACK_1, 100, 0, 0f);
			Params(param, P.GOLD_PACK_2, 600, 0, 0f).m_mostPopular = true;
			Params(param, P.GOLD_PACK_3, 1200, 0, 0.25f);
			Params(param, P.GOLD_PACK_4, 1900, 0, 0.004f);
			Params(param, P.RESEARCH_PACK_1, 10, 10, 0f);
			Params(param, P.RESEARCH_PACK_2, 80, 40, 0f);
			Params(param, P.SPECIAL_ITEM_1, 0, 0, 0f).m_expiryInDays = 7f;
			foreach (System.Type type in new[] { typeof(GameStateDataController), typeof(TimeData), typeof(TimeScaleController), typeof(NotificationManager),
				typeof(MusicManager), typeof(PlayerPreferences), typeof(ZomberryParams), typeof(BackController) })
			{
				game.AddComponent(type);
			}
			game.GetComponent<ZomberryParams>().m_fillAccelerationBarCost = 50;
			game.AddComponent<GeneralAudioManager>().m_clips = new[] { new GeneralAudioManager.Clip { m_ID = "Music_IAP", m_clip = new AudioClip("iap", 10f) } };
			g_player = new GameObject("Player").AddComponent<PlayerData15>();
			GameObject database = new GameObject("Equipment");
			database.AddComponent<EquipmentDatabase>();
			Child(database.transform, "Shotgun").AddComponent<Equipment>();
			Child(database.transform, "Armour").AddComponent<Equipment>();
			g_speedUp = new GameObject("SpeedUp");
			g_speedUp.AddComponent<FillSpeedUpBarDialog>();
			Child(g_speedUp.transform, "ZomberriesLabel");
			GameObject currency = g_roots["Currency"] = new GameObject("Currency");
			currency.AddComponent<GameCurrencyController>();
			Child(currency.transform, "SuccessDialog");
			g_panel = Child(currency.transform, "PurchasePanel");
			foreach (P product in new[] { P.GOLD_PACK_2, P.GOLD_PACK_3, P.GOLD_PACK_4 })
			{
				Widget(g_panel.transform, product).AddComponent<IAPZomberriesWidget>().m_productID = product;
			}
			Widget(g_panel.transform, P.RESEARCH_PACK_2).AddComponent<IAPResearchPointsWidget>().m_productID = P.RESEARCH_PACK_2;
			GameObject grid = new GameObject("Items");
			grid.AddComponent<SRUIGrid>();
			foreach (P product in new[] { P.SPECIAL_ITEM_1, P.SPECIAL_ITEM_2 })
			{
				IAPSpecialItemWidget item = Widget(grid.transform, product).AddComponent<IAPSpecialItemWidget>();
				item.m_productID = product;
				item.m_itemName = product == P.SPECIAL_ITEM_1 ? "Shotgun" : "Armour";
				item.transform.localPosition = new Vector3(0f, product == P.SPECIAL_ITEM_1 ? 0f : -200f, 0f);
			}
		});
	}

	static InAppPurchaseParams.ProductParams Params(InAppPurchaseParams param, P product, int amount, int goldCost, float extra)
	{
		InAppPurchaseParams.ProductParams p = new InAppPurchaseParams.ProductParams { m_goldInPack = amount, m_researchPointsInPack = amount, m_goldCost = goldCost, m_extraPercentageFree = extra };
		param.m_products[(int)product] = p;
		return p;
	}

	static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<UILabel>();
		return go;
	}

	// A product's widget as the store prefab has it: its labels and stickers.
	static GameObject Widget(Transform parent, P product)
	{
		GameObject go = g_roots[product.ToString()] = new GameObject(product.ToString());
		go.transform.parent = parent;
		go.AddComponent<IAPPurchaseWidget>().m_productID = product;
		foreach (string name in new[] { "Price", "Title", "Button", "GoldCost", "Sticker_MostPopular", "Sticker", "Sticker_SpecialOffer" })
		{
			Transform child = Child(go.transform, name).transform;
			if (name.StartsWith("Sticker_S") || name == "Sticker")
			{
				Child(child, "AmountLabel");
				Child(child, "SmallAmountLabel");
			}
		}
		return go;
	}

	static GameObject Find(string path)
	{
		Transform t = g_roots[path.Split('/')[0]].transform;
		foreach (string name in path.Split('/').Skip(1))
		{
			t = GameObjectUtils.FindChildTransform(t, name);
		}
		return t.gameObject;
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static bool IapMusicPlaying()
	{
		return g_roots["Game"].GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "iap");
	}

	// The speed-up dialog's yes with too little gold opens the purchase panel, which inits its widgets.
	static void OpenPanel()
	{
		g_speedUp.SendMessage("OnYesClicked");
		Assert.True(GameCurrencyController.Instance().IsShowing());
	}

	[Fact]
	public void GoldPricedProductSpendsGoldShowsSuccessAndDelivers()
	{
		Build();
		g_player.AwardIAPZomberries(45);
		OpenPanel();
		Find("RESEARCH_PACK_2").SendMessage("OnBuyClicked");
		Assert.Equal(5, g_player.GetNumZomberries());
		Assert.Equal(80, g_player.GetNumResearchPoints());
		Assert.True(Find("Currency/SuccessDialog").activeSelf);
		Assert.True(IapMusicPlaying());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsSpentAndThePausedPanelOpensUntilEscape()
	{
		Build();
		g_player.AwardIAPZomberries(30);
		OpenPanel();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("40", Text("RESEARCH_PACK_2/GoldCost"));
		Assert.False(Find("RESEARCH_PACK_2/Price").activeSelf);
		Find("RESEARCH_PACK_2").SendMessage("OnBuyClicked");
		Assert.Equal(30, g_player.GetNumZomberries());
		Assert.Equal(0, g_player.GetNumResearchPoints());
		Assert.False(Find("Currency/SuccessDialog").activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame();
		Assert.False(GameCurrencyController.Instance().IsShowing());
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void MoneyPurchaseDeliversOnlyWhenTheStorePays()
	{
		Build();
		OpenPanel();
		Assert.Equal("30元", Text("GOLD_PACK_3/Price"));
		Assert.Equal("竞逐礼包", Text("GOLD_PACK_3/Title"));
		Find("GOLD_PACK_3").SendMessage("OnBuyClicked");
		Assert.Equal(0, g_player.GetNumZomberries());
		Assert.False(IapMusicPlaying());
		PurchaseController.Instance().SetPaysForTest(true);
		Find("GOLD_PACK_3").SendMessage("OnBuyClicked");
		PurchaseController.Instance().SetPaysForTest(false);
		Assert.Equal(1500, g_player.GetNumZomberries());
		Assert.True(IapMusicPlaying());
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void ExtraFreeStickerCountsThePackSurplusOverTheBasePackRate()
	{
		Build();
		OpenPanel();
		Assert.Equal("600", Text("GOLD_PACK_2/Button"));
		Assert.Equal("96", Text("GOLD_PACK_2/Sticker/AmountLabel"));
		Assert.True(Find("GOLD_PACK_2/Sticker").activeSelf);
		// Opening the panel activates its children after the widget's OnEnable; enabled again, a pack
		// with no surplus hides its sticker.
		Find("GOLD_PACK_4").SetActive(false);
		Find("GOLD_PACK_4").SetActive(true);
		Assert.False(Find("GOLD_PACK_4/Sticker").activeSelf);
		// Gold-priced packs compare gold costs, not money prices.
		Assert.Equal("40", Text("RESEARCH_PACK_2/Sticker/AmountLabel"));
	}

	[Fact]
	public void SpecialOfferShowsItsPercentageAndBonusInsteadOfTheStandardSticker()
	{
		Build();
		OpenPanel();
		Assert.Equal("25%", Text("GOLD_PACK_3/Sticker_SpecialOffer/AmountLabel"));
		Assert.Equal("300", Text("GOLD_PACK_3/Sticker_SpecialOffer/SmallAmountLabel"));
		Assert.False(Find("GOLD_PACK_3/Sticker").activeSelf);
		Assert.False(Find("GOLD_PACK_2/Sticker_SpecialOffer").activeSelf);
		Assert.False(Find("GOLD_PACK_4/Sticker_SpecialOffer").activeSelf);
		Assert.True(Find("GOLD_PACK_2/Sticker_MostPopular").activeSelf);
		Assert.False(Find("GOLD_PACK_3/Sticker_MostPopular").activeSelf);
	}

	[Fact]
	public void SpecialItemAfterAPaidPurchaseIsOwnedWithItsExpiryAndLeavesTheGrid()
	{
		Build();
		GameObject shotgun = Find("SPECIAL_ITEM_1");
		Assert.Equal("7天", Text("SPECIAL_ITEM_1/Button"));
		shotgun.SendMessage("OnBuyClicked");
		Assert.False(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		Assert.True(shotgun.activeSelf);
		PurchaseController.Instance().SetPaysForTest(true);
		shotgun.SendMessage("OnBuyClicked");
		PurchaseController.Instance().SetPaysForTest(false);
		Equipment item = EquipmentDatabase.Instance().FindEquipment("Shotgun");
		Assert.True(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		Assert.InRange(item.m_expiryDay - CurrentTime.GetCurrentTimeInDays(), 6.99f, 7.01f);
		Assert.False(shotgun.activeSelf);
		Assert.Equal(Vector3.zero, Find("SPECIAL_ITEM_2").transform.localPosition);
		Assert.True(IapMusicPlaying());
		shotgun.SetActive(true);
		Assert.False(shotgun.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void StageCreditsAreSpentFirstBankedOnScenarioCompleteAndDroppedOnQuit()
	{
		Build();
		g_player.AdjustCredits(100);
		g_player.AwardCredits(10);
		g_player.SpendCredits(15, "Recruit");
		g_player.SendMessage("OnQuitScenario");
		Assert.Equal(95, g_player.GetNumCredits());
		g_player.AwardCredits(20);
		g_player.SendMessage("OnScenarioComplete");
		g_player.AwardCredits(30);
		g_player.SendMessage("OnQuitScenario");
		Assert.Equal(115, g_player.GetNumCredits());
	}

	[Fact]
	public void ResearchPointsBoostCarriesFractionsAcrossAwards()
	{
		Build();
		g_player.AwardBoost(PlayerData15.eBoostType.RESEARCH_POINTS, 0.25f, 1f);
		g_player.AwardResearchPoints(3);
		Assert.Equal(3, g_player.GetNumResearchPoints());
		g_player.AwardResearchPoints(2);
		g_player.AwardResearchPoints(3);
		Assert.Equal(10, g_player.GetNumResearchPoints());
	}

	[Fact]
	public void ExpiredBoostsAndGrenadesAreDropped()
	{
		Build();
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 1f, -1f);
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 0.5f, 1f);
		g_player.AwardPoints(10);
		Assert.Equal(15, g_player.GetPoints());
		g_player.AddBonusGrenade(-1f);
		g_player.AddBonusGrenade(1f);
		Assert.Equal(1, g_player.GetNumBonusGrenades());
	}

	[Fact]
	public void FoulPlayIsReportedWhenMoreGoldIsSpentThanBoughtAndCollected()
	{
		Build();
		g_player.AwardIAPZomberries(10);
		g_player.AwardZomberries(5, "Pickup");
		g_player.SpendZomberries(15, "Refuel");
		Assert.DoesNotContain(Host.Log, l => l.Contains("FoulPlay"));
		g_player.AdjustZomberries(10);
		g_player.SpendZomberries(10, "Refuel");
		Assert.Contains("Analytics event: FoulPlay Action=Spending", Host.Log);
		Assert.Contains("Warning: Foul play detected: Spending", Host.Log);
	}
}

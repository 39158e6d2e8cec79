/*
 * Drives the store's purchase panel and the player's currency rules through PlayerData15.
 * OpenPanel boots the example, loads the front end and asks for a speed-up the new profile cannot
 * afford, which opens the panel. Find walks paths below the panel, and Buy presses a product's buy
 * button with the store set to pay or not. The economy tests only Boot, then check how gold,
 * credits, boosts and research points are counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

/// <summary>The store's purchase panel in the example's front end, and the player's economy.</summary>
public class StoreTests
{
	/// <summary>
	/// Set by Boot in each test, since every test boots a new world.
	/// </summary>
	static PlayerData15 g_player;

	static void Boot()
	{
		World.Boot();
		g_player = PlayerData15.Instance();
	}

	// Too little gold for the speed-up opens the purchase panel, which inits its widgets.
	static void OpenPanel()
	{
		Boot();
		FlowController.Instance().LoadFrontEnd();
		World.RunFrames(80);
		DialogManager.Instance().ShowFillSpeedUp();
		Program.Find("Frontend/Dialogs/FillSpeedUp").SendMessage("OnYesClicked");
		True(GameCurrencyController.Instance().IsShowing());
	}

	static GameObject Find(string path)
	{
		// Each path segment is looked up below the previous one, starting from the panel's
		// transform.
		return path.Split('/').Aggregate(GameCurrencyController.Instance().transform, GameObjectUtils.FindChildTransform).gameObject;
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static bool IapMusic()
	{
		return GeneralAudioManager.Instance().GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "Music_IAP");
	}

	static void NoErrors()
	{
		DoesNotContain(Host.Log, l => l.StartsWith("Error:"));
	}

	static void Buy(string widget, bool paid = false)
	{
		PurchaseController.Instance().SetPaysForTest(paid);
		Find(widget).SendMessage("OnBuyClicked");
		// Paying is switched off again, so a later Buy without paid cannot succeed.
		PurchaseController.Instance().SetPaysForTest(false);
	}

	[Fact]
	public void GoldPricedProductSpendsGoldShowsSuccessAndDelivers()
	{
		OpenPanel();
		// 45 gold less the 40-gold price leaves 5.
		g_player.AwardIAPZomberries(45);
		Buy("RESEARCH_PACK_2");
		Equal(5, g_player.GetNumZomberries());
		Equal(5 + 80, g_player.GetNumResearchPoints());	// a new profile has 5
		True(Find("SuccessDialog").activeSelf);
		True(IapMusic());
		NoErrors();
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsSpentAndThePanelPausesUntilClosed()
	{
		OpenPanel();
		g_player.AwardIAPZomberries(30);
		// While it is open, the panel holds the time scale at 0.
		Equal(0f, Time.timeScale);
		Equal("40", Text("RESEARCH_PACK_2/GoldCost"));
		// A gold-priced product shows its gold cost and hides the money price.
		False(Find("RESEARCH_PACK_2/Price").activeSelf);
		Buy("RESEARCH_PACK_2");
		Equal(30, g_player.GetNumZomberries());
		Equal(5, g_player.GetNumResearchPoints());
		False(Find("SuccessDialog").activeSelf);
		Program.Find("Frontend/GameCurrency").SendMessage("OnCloseClicked");
		False(GameCurrencyController.Instance().IsShowing());
		Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void MoneyPurchaseDeliversOnlyWhenTheStorePays()
	{
		OpenPanel();
		Equal("30元", Text("GOLD_PACK_3/Price"));
		Equal("竞逐礼包", Text("GOLD_PACK_3/Title"));
		// Without the store paying, nothing is delivered and no purchase music plays.
		Buy("GOLD_PACK_3");
		Equal(0, g_player.GetNumZomberries());
		False(IapMusic());
		Buy("GOLD_PACK_3", true);
		Equal(1500, g_player.GetNumZomberries());
		True(IapMusic());
		// A bonus under one whole percent is neither shown nor given.
		Equal("1,900", Text("GOLD_PACK_4/Button"));
		Buy("GOLD_PACK_4", true);
		// 1500 from GOLD_PACK_3 plus the 1,900 shown for GOLD_PACK_4 gives 3400.
		Equal(3400, g_player.GetNumZomberries());
		NoErrors();
	}

	[Fact]
	public void StickersShowTheSurplusOverTheBasePackRateOrTheSpecialOfferInItsPlace()
	{
		OpenPanel();
		Equal("600", Text("GOLD_PACK_2/Button"));
		Equal("96", Text("GOLD_PACK_2/Sticker/AmountLabel"));
		True(Find("GOLD_PACK_2/Sticker").activeSelf);
		// Gold-priced packs compare gold costs, not money prices.
		Equal("40", Text("RESEARCH_PACK_2/Sticker/AmountLabel"));
		False(Find("GOLD_PACK_4/Sticker").activeSelf);
		// GOLD_PACK_3's special offer sticker, 25% and 300, replaces its regular surplus sticker.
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
		OpenPanel();
		// An extra frame lets the grid lay out, with GOLD_PACK_1 a row below the special item at y
		// -200.
		Host.RunFrame();
		GameObject shotgun = Find("SPECIAL_ITEM_1");
		Transform below = Find("GOLD_PACK_1").transform;
		Equal(-200f, below.localPosition.y);
		Equal("7天", Text("SPECIAL_ITEM_1/Button"));
		Buy("SPECIAL_ITEM_1");
		False(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		True(shotgun.activeSelf);
		Buy("SPECIAL_ITEM_1", true);
		True(EquipmentDatabase.Instance().IsOwned("Shotgun"));
		// The expiry is seven days from now, within a hundredth of a day.
		InRange(EquipmentDatabase.Instance().FindEquipment("Shotgun").m_expiryDay - CurrentTime.GetCurrentTimeInDays(), 6.99f, 7.01f);
		False(shotgun.activeSelf);
		// The bought item leaves the grid, and GOLD_PACK_1 moves up into its place.
		Equal(Vector3.zero, below.localPosition);
		True(IapMusic());
		// Reactivating the owned item hides it again at once.
		shotgun.SetActive(true);
		False(shotgun.activeSelf);
		NoErrors();
	}

	[Fact]
	public void StageCreditsAreSpentFirstBankedOnCompleteDroppedOnQuit()
	{
		Boot();
		g_player.AdjustCredits(100);
		g_player.AwardCredits(10);
		// Spending takes stage credits first: 10 from stage credits and 5 from the 100 banked,
		// leaving 95.
		g_player.SpendCredits(15, "Recruit");
		Equal(95, g_player.GetNumCredits());
		// Quitting drops unspent stage credits; none are left, so 95 stays.
		g_player.SendMessage("OnQuitScenario");
		Equal(95, g_player.GetNumCredits());
		g_player.AwardCredits(20);
		// Completing the stage banks the 20, giving 115; the 30 awarded afterwards are dropped on
		// quit.
		g_player.SendMessage("OnScenarioComplete");
		g_player.AwardCredits(30);
		g_player.SendMessage("OnQuitScenario");
		Equal(115, g_player.GetNumCredits());
	}

	[Fact]
	public void ResearchPointsBoostCarriesFractionsAcrossAwards()
	{
		Boot();
		g_player.AwardBoost(PlayerData15.eBoostType.RESEARCH_POINTS, 0.25f, 1f);
		// With a 0.25 boost, 3 × 1.25 = 3.75 gives 3 and carries 0.75. Next, 2 × 1.25 + 0.75 =
		// 3.25 gives 3 and carries 0.25. Then 3 × 1.25 + 0.25 = 4 gives 4, so the total is 3 + 3 +
		// 4 = 10.
		g_player.AwardResearchPoints(3);
		Equal(5 + 3, g_player.GetNumResearchPoints());
		g_player.AwardResearchPoints(2);
		g_player.AwardResearchPoints(3);
		Equal(5 + 10, g_player.GetNumResearchPoints());
	}

	[Fact]
	public void ExpiredBoostsAndGrenadesAreDropped()
	{
		Boot();
		// A negative duration is already expired, so only the 0.5 boost applies: 10 × 1.5 = 15.
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 1f, -1f);
		g_player.AwardBoost(PlayerData15.eBoostType.SCORE, 0.5f, 1f);
		g_player.AwardPoints(10);
		Equal(15, g_player.GetPoints());
		// Likewise, only the unexpired grenade is counted.
		g_player.AddBonusGrenade(-1f);
		g_player.AddBonusGrenade(1f);
		Equal(1, g_player.GetNumBonusGrenades());
	}

	[Fact]
	public void FoulPlayIsReportedWhenMoreGoldIsSpentThanBoughtAndCollected()
	{
		Boot();
		g_player.AwardIAPZomberries(10);
		g_player.AwardZomberries(5, "Pickup");
		// Spending 15 matches the 10 bought plus 5 collected, so nothing is reported.
		g_player.SpendZomberries(15, "Refuel");
		DoesNotContain(Host.Log, l => l.Contains("FoulPlay"));
		// Gold added by AdjustZomberries counts as neither bought nor collected, so spending 10
		// more goes past the 15 tracked. That is reported both as an analytics event and as a
		// warning.
		g_player.AdjustZomberries(10);
		g_player.SpendZomberries(10, "Refuel");
		Contains("Analytics event: FoulPlay Action=Spending", Host.Log);
		Contains("Warning: Foul play detected: Spending", Host.Log);
	}
}

using UnityEngine;

/// <summary>
/// The product catalogue. Gold packs buy zomberries (the premium currency), credit packs the
/// in-game money, research packs research points; special items are single equipment pieces.
/// Prices and titles come from the store.
/// </summary>
public class Purchases : MonoBehaviour
{
	public enum eProduct
	{
		GOLD_PACK_1,
		GOLD_PACK_2,
		GOLD_PACK_3,
		GOLD_PACK_4,
		GOLD_PACK_5,
		GOLD_PACK_6,
		CREDIT_PACK_1,
		CREDIT_PACK_2,
		CREDIT_PACK_3,
		CREDIT_PACK_4,
		CREDIT_PACK_5,
		CREDIT_PACK_6,
		RESEARCH_PACK_1,
		RESEARCH_PACK_2,
		RESEARCH_PACK_3,
		RESEARCH_PACK_4,
		SPECIAL_ITEM_1,
		SPECIAL_ITEM_2,
		NUM_PRODUCTS
	}

	public event System.Action m_purchaseCompleteEvent;

	private static Purchases g_instance = null;
	public static Purchases Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public static bool IsGoldPack(eProduct product)
	{
		return product >= eProduct.GOLD_PACK_1 && product <= eProduct.GOLD_PACK_6;
	}

	public static bool IsCreditPack(eProduct product)
	{
		return product >= eProduct.CREDIT_PACK_1 && product <= eProduct.CREDIT_PACK_6;
	}

	public static bool IsResearchPointsPack(eProduct product)
	{
		return product >= eProduct.RESEARCH_PACK_1 && product <= eProduct.RESEARCH_PACK_4;
	}

	public static IAPDialog.ePurchaseType GetPurchaseType(eProduct product)
	{
		if (IsGoldPack(product))
		{
			return IAPDialog.ePurchaseType.GOLD;
		}
		if (IsCreditPack(product))
		{
			return IAPDialog.ePurchaseType.CREDITS;
		}
		if (IsResearchPointsPack(product))
		{
			return IAPDialog.ePurchaseType.RESEARCH_POINTS;
		}
		return IAPDialog.ePurchaseType.SPECIAL_ITEM;
	}

	public string GetCurrencySymbol()
	{
		return PurchaseController.Instance().GetCurrencySymbol();
	}

	public float GetProductPrice(eProduct product)
	{
		return PurchaseController.Instance().GetProductPrice(product);
	}

	public string GetProductTitle(eProduct product)
	{
		return PurchaseController.Instance().GetProductTitle(product);
	}

	/// <summary>
	/// Delivers a bought pack with the special-offer bonus its store widget shows (special items are
	/// delivered by their widget), then tells the listeners.
	/// </summary>
	public void ProcessPurchaseComplete(eProduct product, object receipt)
	{
		InAppPurchaseParams param = InAppPurchaseParams.Instance();
		float extra = param.GetExtraPercentageFree(product);
		if ((int)(extra * 100f) <= 0)
		{
			// The widget shows no bonus under one whole percent, so none is given.
			extra = 0f;
		}
		if (IsGoldPack(product))
		{
			int gold = param.GetGoldInPack(product);
			PlayerData15.Instance().AwardIAPZomberries(gold + (int)(gold * extra), product);
		}
		else if (IsCreditPack(product))
		{
			// Credit packs are entered in thousands, as the store's extra-free sticker counts them.
			int credits = param.GetCreditsInPack(product);
			PlayerData15.Instance().AwardIAPCredits((credits + (int)(credits * extra)) * 1000, product);
		}
		else if (IsResearchPointsPack(product))
		{
			int points = param.GetResearchPointsInPack(product);
			PlayerData15.Instance().AwardIAPResearchPoints(points + (int)(points * extra), product);
		}

		if (m_purchaseCompleteEvent != null)
		{
			m_purchaseCompleteEvent();
		}
	}
}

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
	/// Delivers a bought pack, its extra-free share included (special items are delivered by their
	/// widget), then tells the listeners.
	/// </summary>
	public void ProcessPurchaseComplete(eProduct product, object receipt)
	{
		InAppPurchaseParams param = InAppPurchaseParams.Instance();
		float extra = 1f + param.GetExtraPercentageFree(product);
		if (IsGoldPack(product))
		{
			PlayerData15.Instance().AwardIAPZomberries((int)(param.GetGoldInPack(product) * extra), product);
		}
		else if (IsCreditPack(product))
		{
			PlayerData15.Instance().AwardIAPCredits((int)(param.GetCreditsInPack(product) * extra), product);
		}
		else if (IsResearchPointsPack(product))
		{
			PlayerData15.Instance().AwardIAPResearchPoints((int)(param.GetResearchPointsInPack(product) * extra), product);
		}

		if (m_purchaseCompleteEvent != null)
		{
			m_purchaseCompleteEvent();
		}
	}
}

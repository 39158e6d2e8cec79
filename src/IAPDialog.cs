using UnityEngine;

/// <summary>
/// Only the purchase kinds are used: Purchases.GetPurchaseType sorts its products into them.
/// </summary>
public static class IAPDialog
{
	public enum ePurchaseType
	{
		GOLD,
		CREDITS,
		RESEARCH_POINTS,
		SPECIAL_ITEM
	}
}

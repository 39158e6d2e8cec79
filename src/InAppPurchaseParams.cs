/*
 * Holds one ProductParams per purchasable product, indexed by the product's enum value. Awake
 * registers the shared instance and fills any null slot with an all-zero entry, so every getter
 * reads a real entry.
 */
using System;
using UnityEngine;

/// <summary>
/// Per product inspector values, indexed by Purchases.eProduct.
/// </summary>
public class InAppPurchaseParams : MonoBehaviour
{
	[Serializable]
	public class ProductParams
	{
		public int m_goldInPack;
		public int m_creditsInPack;				// in thousands of credits
		public int m_researchPointsInPack;
		public int m_goldCost;					// 0 = sold for money only
		public int m_sortScore;
		public bool m_mostPopular;
		public float m_extraPercentageFree;		// fraction given on top, 0.25 = 25%
		public float m_expiryInDays;			// special items
	}

	/// <summary>
	/// Sized to NUM_PRODUCTS, so each product value from 0 up to NUM_PRODUCTS - 1 has a slot.
	/// </summary>
	public ProductParams[] m_products = new ProductParams[(int)Purchases.eProduct.NUM_PRODUCTS];

	private static InAppPurchaseParams g_instance = null;
	public static InAppPurchaseParams Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
		for (int i = 0; i < m_products.Length; i++)
		{
			if (m_products[i] == null)
			{
				// A product left unset reads as zero in every field, so its gold cost of 0 marks
				// it as sold for money only.
				m_products[i] = new ProductParams();
			}
		}
	}

	public int GetGoldInPack(Purchases.eProduct product)
	{
		// A product value at or beyond the array's length throws IndexOutOfRangeException; the
		// same holds for every getter below.
		return m_products[(int)product].m_goldInPack;
	}

	public int GetCreditsInPack(Purchases.eProduct product)
	{
		return m_products[(int)product].m_creditsInPack;
	}

	public int GetResearchPointsInPack(Purchases.eProduct product)
	{
		return m_products[(int)product].m_researchPointsInPack;
	}

	public int GetGoldCost(Purchases.eProduct product)
	{
		return m_products[(int)product].m_goldCost;
	}

	public int GetSortScore(Purchases.eProduct product)
	{
		return m_products[(int)product].m_sortScore;
	}

	public bool IsMostPopular(Purchases.eProduct product)
	{
		return m_products[(int)product].m_mostPopular;
	}

	public float GetExtraPercentageFree(Purchases.eProduct product)
	{
		return m_products[(int)product].m_extraPercentageFree;
	}

	public float GetExpiryInDays(Purchases.eProduct product)
	{
		return m_products[(int)product].m_expiryInDays;
	}
}

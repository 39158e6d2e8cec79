using UnityEngine;

/*
Controls a widget that represents some in-App purchase (Gold, Research Points or Items).
The in-scene GameObject must have a child with the sprite to show for background, and a text label with a 'MONEY VALUE' string.
Add a UIImageButton control with MessageTarget as this object, and STARTUPEVENT as 'OnClicked'.
Add a script to this GameObject that has functions called 'OnBuyWithMoneyClicked' and 'OnBuyWithGoldClicked' which will be called when the player choose to purchase.
*/
class IAPPurchaseWidget : MonoBehaviour
{
	/// <summary>
	/// Left at NUM_PRODUCTS until set in the inspector; every lookup below keys on this value.
	/// </summary>
	public Purchases.eProduct m_productID = Purchases.eProduct.NUM_PRODUCTS;

	/// <summary>
	/// Decided by OnInit, so a click before OnInit has run takes the money path.
	/// </summary>
	bool m_isGoldPurchase = false;			// True if the player is using zomberries to purchase
	int m_goldCost = 0;						// The Zomb price

	void OnEnable()
	{
		// Subscribe for purchase callback
		Purchases.Instance().m_purchaseCompleteEvent += OnPurchaseComplete;
	}

	void OnDisable()
	{
		// Unsubscribe for purchase callback
		Purchases.Instance().m_purchaseCompleteEvent -= OnPurchaseComplete;
	}

	void OnPurchaseComplete()
	{
		// Update view incase purchase unlocked something
		if(gameObject != null && gameObject.activeInHierarchy)
		{
			OnInit();
		}
	}

	public IAPDialog.ePurchaseType GetPurchaseType()
	{
		return Purchases.GetPurchaseType(m_productID);
	}

	public int GetSortScore()
	{
		return InAppPurchaseParams.Instance().GetSortScore(m_productID);
	}

	/// <summary>
	/// Rebuilds the whole view from the current params, so it runs again after any purchase to pick
	/// up new prices and stickers.
	/// </summary>
	void OnInit()
	{
		UILabel priceLabel = GameObjectUtils.GetChildComponent<UILabel>(gameObject.transform, "Price");

		// Check if the gamer can purchase this with gold instead of money
		GameObject goldCostGameObject = GameObjectUtils.FindChildGameObject(transform, "GoldCost");
		m_goldCost = InAppPurchaseParams.Instance().GetGoldCost(m_productID);
		// A gold price only applies when the prefab also has a GoldCost child; otherwise the money
		// price is shown even if a gold cost is set.
		m_isGoldPurchase = m_goldCost > 0 && goldCostGameObject != null;
		
		// If there's a gold cost, then enable the appropriate cost widget
		if(m_isGoldPurchase)
		{
			if(priceLabel != null)
				GameObjectUtils.SetActiveRecursively(priceLabel.gameObject, false);
			
			goldCostGameObject.GetComponentInChildren<UILabel>().text = "" + m_goldCost;
		}
		else
		{
			// Remove the gold cost widget if never been purchased with gold
			if(goldCostGameObject != null)
				GameObjectUtils.SetActiveRecursively(goldCostGameObject, false);
			
			// Show the monetary widget
			if(priceLabel != null)
				priceLabel.text = LocalizeProduct(Purchases.Instance().GetCurrencySymbol() + Purchases.Instance().GetProductPrice(m_productID), "price");
		}
		
		UILabel titleLabel = GameObjectUtils.GetChildComponent<UILabel>(gameObject.transform, "Title");
		if(titleLabel != null)
		{
			titleLabel.text = LocalizeProduct(Purchases.Instance().GetProductTitle(m_productID), "title");
		}

		GameObject popularSticker = GameObjectUtils.FindChildGameObject(transform, "Sticker_MostPopular");
		if(popularSticker != null)
			GameObjectUtils.SetActiveRecursively(popularSticker, InAppPurchaseParams.Instance().IsMostPopular(m_productID));
		
		GameObject specialSticker = GameObjectUtils.FindChildGameObject(transform, "Sticker_SpecialOffer");
		if(specialSticker != null)
		{
			// The extra fraction becomes a whole percent, truncated: 0.25 gives 25, and 0.004
			// gives 0, which hides the sticker.
			int amount = (int)(InAppPurchaseParams.Instance().GetExtraPercentageFree(m_productID)*100f);
			
			// If there's no bonus, then remove sticker
			if(amount <= 0)
			{
				GameObjectUtils.SetActiveRecursively(specialSticker, false);
			}
			else
			{
				// Hide the standard sticker
				GameObject widget = GameObjectUtils.FindChildGameObject(transform, "Sticker");
				if(widget != null)
					GameObjectUtils.SetActiveRecursively(widget, false);
				
				// Display the percentage
				UILabel amountLabel = GameObjectUtils.GetChildComponent<UILabel>(specialSticker.transform, "AmountLabel");
				// AmountLabel and SmallAmountLabel are assumed present once the special sticker
				// exists; they are not null-checked.
				amountLabel.text = amount + "%";

				// Display the amount
				UILabel smallAmountLabel = GameObjectUtils.GetChildComponent<UILabel>(specialSticker.transform, "SmallAmountLabel");
				smallAmountLabel.text = GetBonusAmount(m_productID).ToString();
			}
		}
	}
	
	/// <summary>
	/// The money path hands off to the sibling script, so the purchase itself may complete later
	/// through the purchase event.
	/// </summary>
	void OnBuyClicked()
	{
		bool successfulPurchase = false;
		if(m_isGoldPurchase)
		{
			// Ask to spend
			successfulPurchase = GameCurrencyController.Instance().SpendZomberries(m_goldCost, m_productID.ToString());
			if(successfulPurchase)
			{
				// Show success
				GameCurrencyController.Instance().ShowSuccessDialog();
				
				// Ask derived class to execute any functionality
				gameObject.SendMessage("OnBuyWithGoldClicked");
			}
		}
		else
		{
			// Ask derived class to execute any functionality
			gameObject.SendMessage("OnBuyWithMoneyClicked");
		}
		
		// Update view in case purchase unlocked something
		if(gameObject != null && gameObject.activeInHierarchy)
		{
			// Runs even after a failed gold spend, so the view is refreshed either way.
			OnInit();
		}
	}

	// Gets the bonus amount for a product
	int GetBonusAmount(Purchases.eProduct product)
	{
		if(Purchases.IsGoldPack(product))
			return (int)(InAppPurchaseParams.Instance().GetGoldInPack(product) * InAppPurchaseParams.Instance().GetExtraPercentageFree(product));
		else if(Purchases.IsCreditPack(product))
			return (int)(InAppPurchaseParams.Instance().GetCreditsInPack(product) * InAppPurchaseParams.Instance().GetExtraPercentageFree(product));
		else if(Purchases.IsResearchPointsPack(product))
			return (int)(InAppPurchaseParams.Instance().GetResearchPointsInPack(product) * InAppPurchaseParams.Instance().GetExtraPercentageFree(product));

		return 0;
	}
	
	/// <summary>
	/// Shows how many units a pack gives beyond the base pack's unit rate, or hides the sticker
	/// when there are none.
	/// </summary>
	public static void SetExtraFreeSticker(Transform widget, int baseAmount, Purchases.eProduct baseProduct, int packAmount, Purchases.eProduct product)
	{
		GameObject sticker = GameObjectUtils.FindChildGameObject(widget, "Sticker");
		if(sticker != null)
		{
			UILabel amountLabel = GameObjectUtils.GetChildComponent<UILabel>(sticker.transform, "AmountLabel");
			if(amountLabel != null)
			{
				// Work out the extra free cost
				float productPrice;
				float baseProductPrice;
				
				int goldCost = InAppPurchaseParams.Instance().GetGoldCost(product);
				int baseGoldCost = InAppPurchaseParams.Instance().GetGoldCost(baseProduct);
				
				// If this is a special gold, zomb cost perk and is not base, then compare it using gold not money
				// BUT only if zomb price is set more than 0, otherwise use normal price
				if(goldCost > 0)
				{
					productPrice = goldCost;
					baseProductPrice = baseGoldCost;
				}
				else
				{
					// Work out what it'll cost in base product
					productPrice = Purchases.Instance().GetProductPrice(product);
					baseProductPrice = Purchases.Instance().GetProductPrice(baseProduct);
				}

				// get how much 1 unit costs
				float unitPrice = baseAmount / baseProductPrice;

				// Get how much base product amount it'd cost to purchase this product
				float baseIAPPrice = unitPrice * productPrice;

				float overCost = (float)packAmount - baseIAPPrice;
				
				// if over cost is more than 0 then they got freebies
				if(overCost <= 0)
				{
					GameObjectUtils.SetActiveRecursively(sticker, false);
				}
				else
				{
					if(Purchases.IsCreditPack(product))
					{
						// Multiply it by 1k
						overCost *= 1000f;
					
						// Work out if it should be shown as millions or not
						if(overCost > 1000000f)
						{
							float amount = overCost/1000000f;
							amountLabel.text = string.Format("{0:0} mill", amount);
						}
						else
						{
							amountLabel.text = NGUIUtils.GetNiceNumber(Mathf.CeilToInt(overCost));
						}
					}
					else
					{
						amountLabel.text = NGUIUtils.GetNiceNumber(Mathf.CeilToInt(overCost));
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps fixed English prices and titles to fixed replacements. Anything unmatched, including
	/// other currencies, is returned unchanged.
	/// </summary>
	string LocalizeProduct(string item, string itemType)
	{
		/* $0.99 $4.99 $9.99 $19.99 $49.99 $99.99 */
		if("price" == itemType)
		{
			if("$0.99" == item)
			{
				return "3元";
			}
			else if("$4.99" == item)
			{
				return "15元";
			}
			else if("$9.99" == item)
			{
				return "30元";
			}
			else if("$19.99" == item)
			{
				return "60元";
			}
			else if("$49.99" == item)
			{
				return "150元";
			}
			else if("$99.99" == item)
			{
				return "300元";
			}
		}
		else
		{
			if("Starting out" == item)
			{
				return "少量货币";
			}
			else if("Pocket money" == item)
			{
				return "零花钱";
			}
			else if("Allowance" == item)
			{
				return "补给包";
			}
			else if("Nice salary" == item)
			{
				return "富家翁";
			}
			else if("Bags o' cash" == item)
			{
				return "袋装货币";
			}
			else if("Printing money" == item)
			{
				return "喜刷刷礼包";
			}
			else if("A few pieces" == item)
			{
				return "少量";
			}
			else if("Serious impact" == item)
			{
				return "影响者";
			}
			else if("Contender" == item)
			{
				return "竞逐礼包";
			}
			else if("Game changer" == item)
			{
				return "变革礼包";
			}
			else if("Epic bundle" == item)
			{
				return "史诗包";
			}
			else if("Ultimate" == item)
			{
				return "终极礼包";
			}
			else if("Lab Assistant" == item)
			{
				return "助理包";
			}
			else if("Scientist" == item)
			{
				return "科学包";
			}
			else if("Brainiac" == item)
			{
				return "智者包";
			}
			else if("The Einstein" == item)
			{
				return "老爱之光";
			}
		}

		return item;
	}
}

using UnityEngine;

/*
Controls a widget that represents some in item that can be bought in store.
The in-scene GameObject must have a child with a text label with a 'TIME STRING' string.
Add a UIImageButton control with MessageTarget as this object, and STARTUPEVENT as 'OnClicked'.
*/
class IAPSpecialItemWidget : MonoBehaviour
{
	public Purchases.eProduct m_productID = Purchases.eProduct.NUM_PRODUCTS;
	public string m_itemName;

	Equipment m_item;
	float m_expiryInDays;

	void Awake()
	{
		if(m_productID == Purchases.eProduct.NUM_PRODUCTS)
		{
			Debug.LogError("IAPSpecialItemWidget: Product ID is not setup on: " + name);
		}
	}

	void OnEnable()
	{
		// Show the expiry time
		if(Purchases.Instance() && InAppPurchaseParams.Instance())
		{
			m_expiryInDays = InAppPurchaseParams.Instance().GetExpiryInDays(m_productID);
			UILabel label = GameObjectUtils.GetChildComponent<UILabel>(transform, "Button");
			// Days are truncated for display, so 2.9 shows as 2.
			if(BuildSettings.UseLocalisedStrings())
				label.text = string.Format(Localization.instance.Get("TEXT_Duration_Days"), (int)m_expiryInDays);
			else
				label.text = ((int)m_expiryInDays) + " days";
		}

		// We can only buy it once
		if(string.IsNullOrEmpty(m_itemName) || EquipmentDatabase.Instance() == null || EquipmentDatabase.Instance().IsOwned(m_itemName))
		{
			GameObjectUtils.SetActiveRecursively(gameObject,false);
		}
		else
		{
			GameObjectUtils.SetActiveRecursively(gameObject,true);
		}
	}
	
	void OnBuyWithMoneyClicked()
	{
		// Check if it's the same ID and the player does not own the item
		if(!string.IsNullOrEmpty(m_itemName))
		{
			m_item = (Equipment)EquipmentDatabase.Instance().FindEquipment(m_itemName);
			if(m_item)
			{
				// Checked again at click time because ownership can change while the store stays
				// open.
				if(!EquipmentDatabase.Instance().IsOwned(m_itemName))
				{
					PurchaseController.Instance().Purchase(m_productID, PurchaseCallback);
				}
			}
		}
	}
	
	void PurchaseCallback(Purchases.eProduct product, bool success)
	{
		// Only the matching product counts, because several widgets may share the purchase
		// callback.
		if(success && m_productID == product)
		{
			OnSuccessfullPurchase();
		}
	}
	
	void OnSuccessfullPurchase()
	{
		m_item = (Equipment)EquipmentDatabase.Instance().FindEquipment(m_itemName);
		// The expiry is set before MakeOwned and uses the days read in OnEnable.
		m_item.SetExpiration(m_expiryInDays);
		EquipmentDatabase.Instance().MakeOwned(m_item);

		MusicManager.Instance().OnIAP();

		RemoveFromList();
	}
	
	void RemoveFromList()
	{
		GameObjectUtils.SetActiveRecursively(gameObject,false);
		
		// Reposition closes the gap left in the grid by the hidden widget.
		SRUIGrid grid = transform.parent.GetComponent<SRUIGrid>();
		if(grid != null)
			grid.Reposition();
	}
}

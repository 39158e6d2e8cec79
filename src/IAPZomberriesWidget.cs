using UnityEngine;

/*
Controls a widget that represents some number of 'Z' purchase. Player can spend cash to buy Zomberries in store.
The in-scene GameObject must have a child with a text label with a 'NUM ZOMBERRIES' string.
Add a UIImageButton control with MessageTarget as this object, and STARTUPEVENT as 'OnClicked'.
*/
class IAPZomberriesWidget : MonoBehaviour
{
	public Purchases.eProduct m_productID = Purchases.eProduct.NUM_PRODUCTS;

	int m_numZomberries = 0;

	void Awake()
	{
		if(!Purchases.IsGoldPack(m_productID))
		{
			Debug.LogError("IAPZomberriesWidget: Product ID is not a gold pack on: " + name);
		}
	}

	void OnEnable()
	{
		if(Purchases.Instance() && InAppPurchaseParams.Instance())
		{
			m_numZomberries = InAppPurchaseParams.Instance().GetGoldInPack(m_productID);
			UILabel label = GameObjectUtils.GetChildComponent<UILabel>(transform, "Button");
			label.text = NGUIUtils.GetNiceNumber(m_numZomberries);

			if(m_productID != Purchases.eProduct.GOLD_PACK_1)
			{
				int baseAmount = InAppPurchaseParams.Instance().GetGoldInPack(Purchases.eProduct.GOLD_PACK_1);
				IAPPurchaseWidget.SetExtraFreeSticker(transform, baseAmount,Purchases.eProduct.GOLD_PACK_1, m_numZomberries, m_productID);
			}
		}
	}
	
	void OnBuyWithMoneyClicked()
	{
		// Check if purchasing Zomberries
		if(Purchases.IsGoldPack(m_productID))
		{
			PurchaseController.Instance().Purchase(m_productID, PurchaseCallback);
		}
	}
	
	void PurchaseCallback(Purchases.eProduct product, bool success)
	{
		if(success && Purchases.IsGoldPack(product))
		{
			OnSuccessfullPurchase();
		}
	}

	void OnBuyWithGoldClicked()
	{
		// Give zomberries
		Purchases.Instance().ProcessPurchaseComplete(m_productID, null);

		OnSuccessfullPurchase();
	}

	void OnSuccessfullPurchase()
	{
		MusicManager.Instance().OnIAP();

		gameObject.SendMessage("OnInit");
	}
}

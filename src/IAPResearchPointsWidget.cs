using UnityEngine;

/*
Controls a widget that represents some number of 'ResearchPoints' purchase. Player can spend cash to buy Research Points in store.
The in-scene GameObject must have a child with a text label with a 'NUM ZOMBERRIES' string.
Add a UIImageButton control with MessageTarget as this object, and STARTUPEVENT as 'OnClicked'.
*/
class IAPResearchPointsWidget : MonoBehaviour
{
	public Purchases.eProduct m_productID = Purchases.eProduct.NUM_PRODUCTS;

	/// <summary>
	/// Cached at enable time and also passed as the pack amount to the bonus sticker.
	/// </summary>
	int m_numResearchPoints = 0;

	void Awake()
	{
		// Only logs the error; the widget keeps running with the wrong product.
		if(!Purchases.IsResearchPointsPack(m_productID))
		{
			Debug.LogError("IAPResearchPointsWidget: Product ID is not a research points pack on: " + name);
		}
	}

	void OnEnable()
	{
		if(Purchases.Instance() && InAppPurchaseParams.Instance())
		{
			m_numResearchPoints = InAppPurchaseParams.Instance().GetResearchPointsInPack(m_productID);
			UILabel label = GameObjectUtils.GetChildComponent<UILabel>(transform, "Button");
			label.text = NGUIUtils.GetNiceNumber(m_numResearchPoints);

			// update bonus?
			if(m_productID != Purchases.eProduct.RESEARCH_PACK_1)
			{
				int baseAmount = InAppPurchaseParams.Instance().GetResearchPointsInPack(Purchases.eProduct.RESEARCH_PACK_1);
				IAPPurchaseWidget.SetExtraFreeSticker(transform, baseAmount,Purchases.eProduct.RESEARCH_PACK_1, m_numResearchPoints, m_productID);
			}
		}
	}
	
	void OnBuyWithMoneyClicked()
	{
		// Check if purchasing RP
		if(Purchases.IsResearchPointsPack(m_productID))
		{
			PurchaseController.Instance().Purchase(m_productID, PurchaseCallback);
		}
	}
	
	void PurchaseCallback(Purchases.eProduct product, bool success)
	{
		if(success && Purchases.IsResearchPointsPack(product))
		{
			OnSuccessfullPurchase();
		}
	}

	void OnBuyWithGoldClicked()
	{
		// Give research points
		Purchases.Instance().ProcessPurchaseComplete(m_productID, null);
		
		OnSuccessfullPurchase();
	}
	
	void OnSuccessfullPurchase()
	{
		MusicManager.Instance().OnIAP();
		
		// Sends OnInit to this GameObject so IAPPurchaseWidget can redraw prices and stickers.
		gameObject.SendMessage("OnInit");
	}
}

using UnityEngine;

/*
Script that controls an in-game 'out of z' dialog.
This gameobject should be added to a GO that has an UIPanel, with a Hierarchy as follows:

>UIPanel - MessageDialog (this script)
|
|->UIPanel - PurchasePanel
|   >external atlas purchase sprites
|
|->Checkout Dialog
|   >NGUI stuff.
*/
class GameCurrencyController : MonoBehaviour
{
	// Script should be a singleton
	static GameCurrencyController g_instance = null;
	public static GameCurrencyController Instance()
	{
		return g_instance;
	}

	GameObject m_purchasePanel;
	GameObject m_successDialog;

	void Awake()
	{
		// The last instance to wake replaces the earlier one; no check is made for duplicates.
		g_instance = this;

		m_purchasePanel = GameObjectUtils.FindChildGameObject(transform, "PurchasePanel");
		GameObjectUtils.SetActiveRecursively(m_purchasePanel, false);

		m_successDialog = GameObjectUtils.FindChildGameObject(transform, "SuccessDialog");
		GameObjectUtils.SetActiveRecursively(m_successDialog, false);
	}

	// Check if showing
	public bool IsShowing()
	{
		return m_purchasePanel.activeInHierarchy;
	}

	/// <summary>
	/// Spends only with enough balance. Otherwise it pauses the game, opens the purchase panel and
	/// returns false with nothing spent.
	/// </summary>
	public bool SpendZomberries(int zombs, string itemDescription)
	{
		int totalZomberries = PlayerData15.Instance().GetNumZomberries();
		
		if(zombs <= totalZomberries)
		{
			PlayerData15.Instance().SpendZomberries(zombs, itemDescription);
			return true;
		}
		else
		{
			// Keyed by the panel object, so OnCloseClicked must remove the request with that same
			// object.
			TimeScaleController.Instance().AddPauseRequest(m_purchasePanel,0f);
		
			// Show this implementing script
			GameObjectUtils.SetActiveRecursively(m_purchasePanel, true);
			
			// Refresh
			m_purchasePanel.BroadcastMessage("OnInit");
		}

		return false;
	}

	public void OnCloseClicked()
	{
		TimeScaleController.Instance().RemovePauseRequest(m_purchasePanel);

		// Hide everything
		GameObjectUtils.SetActiveRecursively(m_purchasePanel, false);
	}

	/// <summary>
	/// Closes the purchase panel, lifting its pause, and the success dialog; the success dialog's
	/// button sends this.
	/// </summary>
	public void CloseAll()
	{
		OnCloseClicked();
		GameObjectUtils.SetActiveRecursively(m_successDialog, false);
	}

	public void ShowSuccessDialog()
	{
		GameObjectUtils.SetActiveRecursively(m_successDialog, true);
	}
}

/*
 * Offers to refuel the selected helicopter for a zomberry cost taken from ZomberryParams. The
 * stored location is passed back through the callback only when the purchase succeeds.
 */
using UnityEngine;



internal class FillHelicopterFuelDialog : MonoBehaviour
{
	public delegate void HelicopterRefueledCallback(GlobeLocationData locationData);
	private UILabel m_zomberriesLabel;
	private HelicopterRefueledCallback m_callback;
	private GlobeLocationData m_locationData;
	
	void Awake()
	{
		m_zomberriesLabel = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "ZomberriesLabel");
		m_zomberriesLabel.text = "" + ZomberryParams.Instance().m_fillHeloicopterFuelCost;
	}
	
	public void Init(HelicopterRefueledCallback callback, GlobeLocationData locationData)
	{
		m_callback = callback;
		m_locationData = locationData;
		// The label is rewritten on every Init, not only in Awake, so it shows the cost at the
		// time the dialog opens.
		m_zomberriesLabel.text = "" + ZomberryParams.Instance().m_fillHeloicopterFuelCost;
	}	
		
	/// <summary>
	/// Refuelling and the callback happen only when a helicopter is selected and SpendZomberries
	/// succeeds. The dialog hides in every case. The callback is called without a null check, so it
	/// must be set whenever the spend can succeed.
	/// </summary>
	void OnYesClicked()
	{
		HelicopterData helicopter = FrontEndStateController.Instance().GetSelectedHelicopter();
		if (helicopter != null) 
		{
			if (GameCurrencyController.Instance().SpendZomberries(ZomberryParams.Instance().m_fillHeloicopterFuelCost, "Fill Helicopter Fuel"))
			{
				helicopter.FillFuel();
				m_callback(m_locationData);
			}
		}

		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
	
	void OnNoClicked()
	{
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
}

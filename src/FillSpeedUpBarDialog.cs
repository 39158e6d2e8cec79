/*
 * Offers to fill the acceleration bar for a zomberry cost; the price label is written once in
 * Awake, and Init does nothing.
 */
using UnityEngine;



internal class FillSpeedUpBarDialog : MonoBehaviour
{
	private UILabel m_zomberriesLabel;
	
	void Awake()
	{
		m_zomberriesLabel = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "ZomberriesLabel");
		m_zomberriesLabel.text = "" + ZomberryParams.Instance().m_fillAccelerationBarCost;
	}
	
	public void Init()
	{
	}
		
	/// <summary>
	/// The bar fills only if SpendZomberries succeeds; the dialog hides either way.
	/// </summary>
	void OnYesClicked()
	{
		if (GameCurrencyController.Instance().SpendZomberries(ZomberryParams.Instance().m_fillAccelerationBarCost, "Fill Acceleration Bar"))
		{
			TimeData.Instance().FillAccelerationBar();
		}
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
	
	void OnNoClicked()
	{
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
	}
}

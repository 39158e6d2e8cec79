/*
 * Asks the player to confirm a gold spend, activating itself and adding a pause request in Init.
 * Either button hides it, which removes the pause request through OnDisable, and then passes the
 * choice to the callback if one was given.
 */
using UnityEngine;

public class ConfirmSpendGoldDialog : MonoBehaviour {
	public delegate void SpendGoldCallback(bool confirmed);
	SpendGoldCallback m_callback;
		
	public void Init(SpendGoldCallback callback) {
		GameObjectUtils.SetActiveRecursively(this.gameObject,true);
		m_callback = callback;
		TimeScaleController.Instance().AddPauseRequest(gameObject, 0.0f);
	}

	void OnDisable() {
		TimeScaleController.Instance().RemovePauseRequest(gameObject);
	}

	void OnYesClicked() {
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
		if(m_callback != null) {
			m_callback(true);
		}
	}

	void OnNoClicked() {
		GameObjectUtils.SetActiveRecursively(this.gameObject, false);
		if(m_callback != null) {
			m_callback(false);
		}
	}
}

using UnityEngine;
using System.Collections;

public class ConfirmQuitDialog : MonoBehaviour {
	UILabel m_messageLabel;

	void Awake() {
		m_messageLabel = GameObjectUtils.GetChildComponent<UILabel>(this.transform, "MessageLabel");
	}

	public void Init() {
		if (!BuildSettings.UseLocalisedStrings()) {
			m_messageLabel.text = "Are you sure you want to save and quit?";
		} else {
			m_messageLabel.text = Localization.instance.Get("TEXT_Confirm_Quit");
		}
		TimeScaleController.Instance().AddPauseRequest(gameObject, 0.0f);
	}

	void OnDisable() {
		TimeScaleController.Instance().RemovePauseRequest(gameObject);
	}

	void OnYesClicked() {
		UserFeedback.Hide();
#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call("exitGameWithCallback", gameObject.name, "exitConfirmFromAndroid", "ConfirmQuit");  
#else
		StartCoroutine(QuitGame());
#endif
	}

	void OnNoClicked() {
		GameObjectUtils.SetActiveRecursively(gameObject, false);
	}

	IEnumerator QuitGame() {
		// Give 3 frames for the HUD to update
		for(int i=0; i < 3; ++i) {
			yield return null;
		}

		// Give 10 seconds for any slow transactions
		float finishTime = Time.realtimeSinceStartup + 10;

		while (PlayerInventory.Instance().IsTransactionsWaiting() && Time.realtimeSinceStartup < finishTime) {
			yield return null;
		}

		ProfileManager.Instance().Save(false, true);

		while (ProfileManager.Instance().IsSaving()) {
			yield return null;
		}
		
		Application.Quit();
	}

	public void exitConfirmFromAndroid(string result) {
		if("exit" == result) {
			StartCoroutine(QuitGame());
		}
	}

}

using UnityEngine;

/// <summary>
/// The pause button is this object's children, shown only while enabled; pressing it opens the
/// pause dialog.
/// </summary>
public class OverlayPauseButton : MonoBehaviour
{
	private static OverlayPauseButton g_instance = null;
	public static OverlayPauseButton Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void SetButtonEnabled(bool enabled)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(enabled);
		}
	}

	void OnPauseClicked()
	{
		DialogManager.Instance().ShowPause();
	}
}

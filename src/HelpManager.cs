using UnityEngine;

/// <summary>
/// The help panel is this object's children; the object itself stays active so Instance() and
/// its button messages keep working while the panel is closed.
/// </summary>
public class HelpManager : MonoBehaviour
{
	private static HelpManager g_instance = null;
	public static HelpManager Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void Open()
	{
		SetPanelActive(true);
	}

	public void Close()
	{
		SetPanelActive(false);
	}

	public bool IsOpen()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	void OnCloseClicked()
	{
		Close();
	}

	private void SetPanelActive(bool active)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObjectUtils.SetActiveRecursively(transform.GetChild(i).gameObject, active);
		}
	}
}

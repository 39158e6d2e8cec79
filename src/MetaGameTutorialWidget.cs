using UnityEngine;

/// <summary>
/// The tutorial panel is this object's children; the object itself stays active so Instance()
/// keeps working while the panel is hidden.
/// </summary>
public class MetaGameTutorialWidget : MonoBehaviour
{
	private static MetaGameTutorialWidget g_instance = null;
	public static MetaGameTutorialWidget Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public bool IsShowing()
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

	public void ForceClose()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObjectUtils.SetActiveRecursively(transform.GetChild(i).gameObject, false);
		}
	}
}

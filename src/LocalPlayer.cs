using UnityEngine;

/// <summary>
/// Marks the local player's object; sounds fade with the distance to its transform.
/// </summary>
public class LocalPlayer : MonoBehaviour
{
	private static LocalPlayer g_instance = null;
	public static LocalPlayer Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}
}

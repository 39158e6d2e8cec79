using UnityEngine;

/// <summary>
/// Present once the "ExtractionData15" scene is loaded.
/// </summary>
public class ExtractionData : MonoBehaviour
{
	private static ExtractionData g_instance = null;
	public static ExtractionData Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}
}

using UnityEngine;

/// <summary>
/// Present once the "ExtractionData15" scene is loaded. The scene's game data is kept across the
/// single-mode loads that follow, as FlowController loads it only while no instance exists.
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
		DontDestroyOnLoad(gameObject);
	}
}

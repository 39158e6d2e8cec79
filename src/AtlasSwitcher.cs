using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the names of the loaded texture atlases and unloads them by name.
/// </summary>
public class AtlasSwitcher : MonoBehaviour
{
	public List<string> m_loadedAtlases = new List<string>();

	private static AtlasSwitcher g_instance = null;
	public static AtlasSwitcher Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	public void UnloadAtlas(string atlasName)
	{
		if (m_loadedAtlases.Remove(atlasName))
		{
			Debug.Log("Unloaded atlas " + atlasName);
		}
	}
}

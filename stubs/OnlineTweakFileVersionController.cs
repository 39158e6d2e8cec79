// Stand-in for the tweak files' version service: local versions are kept in PlayerPrefs, online
// versions come from the tweak server's version list ("versions.txt", lines "name = version").
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class OnlineTweakFileVersionController : MonoBehaviour
{
	private Dictionary<string, int> m_onlineVersions = new Dictionary<string, int>();
	private bool m_ready = false;

	private static OnlineTweakFileVersionController g_instance = null;
	public static OnlineTweakFileVersionController Instance()
	{
		return g_instance;
	}

	private void Awake()
	{
		g_instance = this;
	}

	private void Start()
	{
		string path = R2TweakFileDownloader.GetServerFilePath("versions.txt");
		if (path != null && File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('=');
				if (parts.Length == 2)
				{
					m_onlineVersions[parts[0].Trim()] = int.Parse(parts[1].Trim());
				}
			}
		}
		else
		{
			Debug.LogWarning("No tweak file version list: " + path);
		}
		m_ready = true;
	}

	public bool IsReady()
	{
		return m_ready;
	}

	// -1 when the version list has no such file.
	public int GetOnlineVersion(string name)
	{
		int version;
		return m_onlineVersions.TryGetValue(name, out version) ? version : -1;
	}

	// 0 for a file never downloaded (the one shipped with the game).
	public int GetVersionNumber(string fileName)
	{
		return PlayerPrefs.GetInt("TweakFileVersion_" + fileName, 0);
	}

	public void SetVersionNumber(string fileName, int version)
	{
		PlayerPrefs.SetInt("TweakFileVersion_" + fileName, version);
	}
}

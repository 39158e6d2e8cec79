// Stand-in for the tweak server's file download: the server's files are read from a folder on
// this machine.
using System.IO;
using UnityEngine;

public class R2TweakFileDownloader : MonoBehaviour
{
	public delegate void FileDownloadedCallback(byte[] bytes, int version);

	// The tweak server's folder: relative to Application.persistentDataPath unless absolute;
	// null = no tweak server.
	public static string g_serverFolder = "TweakServer";

	// The tweak set (segment) suffix of the custom tweak files this player gets.
	public static string g_tweakSet = "";

	public static string GetTweakSet()
	{
		return g_tweakSet;
	}

	// Path of a file on the tweak server; null when there is no tweak server.
	public static string GetServerFilePath(string fileName)
	{
		if (g_serverFolder == null)
		{
			return null;
		}
		return Path.Combine(Application.persistentDataPath, g_serverFolder, fileName);
	}

	// False when there is no tweak server or the file is not on it; else the callback gets the
	// file and its online version.
	public bool DownloadTweakFile(string fileName, int version, FileDownloadedCallback callback)
	{
		string path = GetServerFilePath(fileName);
		if (path == null || !File.Exists(path))
		{
			Debug.LogWarning("Tweak file download failed, not on the server: " + path);
			return false;
		}

		Debug.Log("Requesting tweak file " + fileName + " newer than version " + version);
		int onlineVersion = OnlineTweakFileVersionController.Instance().GetOnlineVersion(fileName.Replace(".bin", string.Empty));
		callback(File.ReadAllBytes(path), onlineVersion);
		return true;
	}
}

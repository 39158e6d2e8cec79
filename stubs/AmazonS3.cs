// Stand-in for the cloud storage (Amazon S3) client: files are read from a folder on this machine.
using System.IO;
using UnityEngine;

public class AmazonS3 : MonoBehaviour
{
	public delegate void GetFileCallback(bool success, byte[] data);

	// The storage's root folder: relative to Application.persistentDataPath unless absolute.
	public string m_rootFolder = "CloudStorage";

	// Calls back with the file's bytes, or with failure when the file is not there.
	public void GetFile(string path, GetFileCallback callback)
	{
		string fullPath = Path.Combine(Application.persistentDataPath, m_rootFolder, path);
		if (File.Exists(fullPath))
		{
			callback(true, File.ReadAllBytes(fullPath));
		}
		else
		{
			Debug.LogWarning("AmazonS3: no file " + fullPath);
			callback(false, null);
		}
	}
}

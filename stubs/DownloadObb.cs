// Stand-in for the Android expansion-file (OBB) service: where the main OBB file is, if any.
using System.IO;

public class DownloadObb
{
	// Path of the main OBB file on this machine; null = none.
	public static string g_mainObbPath = null;

	private static DownloadObb g_instance = null;
	public static DownloadObb Instance()
	{
		if (g_instance == null)
		{
			g_instance = new DownloadObb();
		}
		return g_instance;
	}

	// Null when there is no OBB file.
	public string GetMainObbPath()
	{
		return (g_mainObbPath != null && File.Exists(g_mainObbPath)) ? g_mainObbPath : null;
	}
}

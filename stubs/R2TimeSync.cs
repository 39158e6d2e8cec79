// Stand-in for the time server: there is none on this machine, so the game keeps the local clock.
using UnityEngine;

public class R2TimeSync
{
	private static R2TimeSync g_instance = null;
	public static R2TimeSync Instance()
	{
		if (g_instance == null)
		{
			g_instance = new R2TimeSync();
		}
		return g_instance;
	}

	public void SyncTimeWithServer()
	{
		Debug.Log("R2TimeSync: no time server configured, using the local clock");
	}
}

// Stand-in for the update server's ping: there is no update server on this machine.
using UnityEngine;

public class GetServerUpdates
{
	private static GetServerUpdates g_instance = null;
	public static GetServerUpdates Instance()
	{
		if (g_instance == null)
		{
			g_instance = new GetServerUpdates();
		}
		return g_instance;
	}

	public void PingServer()
	{
		Debug.Log("GetServerUpdates: no update server configured, ping not sent");
	}
}

// Stand-in for the update server's ping: there is no update server on this machine.
using UnityEngine;

public class GetServerUpdates
{
	public int m_numPings = 0;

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
		m_numPings++;
		Debug.Log("GetServerUpdates: no update server configured, ping not sent");
	}
}

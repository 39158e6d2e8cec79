// Stand-in for the analytics service: events go to the log instead of a server.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsTracker
{
	private static AnalyticsTracker g_instance = null;
	public static AnalyticsTracker Instance()
	{
		if (g_instance == null)
		{
			g_instance = new AnalyticsTracker();
		}
		return g_instance;
	}

	public Dictionary<string, string> GetParamsDictionary()
	{
		return new Dictionary<string, string>();
	}

	public void LogEvent(string name, Dictionary<string, string> parameters)
	{
		string line = "Analytics event: " + name;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
			{
				line += " " + pair.Key + "=" + pair.Value;
			}
		}
		Debug.Log(line);
	}
}

// Stand-in for the UI library's (NGUI) UI root: Broadcast sends a message down every root object
// of the loaded scenes.
using UnityEngine;

public static class UIRoot
{
	public static void Broadcast(string funcName, object param)
	{
		foreach (Object obj in Object.FindObjectsOfType(typeof(Transform)))
		{
			Transform t = (Transform)obj;
			if (t.parent == null)
			{
				t.gameObject.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Include this script if you want to be able to log messages on the screen as well as in the console.
/// Useful for mobile devices where you can't see the console.
/// </summary>

[AddComponentMenu("NGUI/Internal/Debug")]
public class NGUIDebug : MonoBehaviour
{
	static List<string> mLines = new List<string>();
	static NGUIDebug mInstance = null;

	/// <summary>
	/// Logs a message to the screen.
	/// </summary>

	static public void Log (string text)
	{
		if (Application.isPlaying)
		{
			// The check runs before the add, so the list holds at most 21 lines: at 21 one is
			// dropped and then one is appended.
			if (mLines.Count > 20) mLines.RemoveAt(0);
			mLines.Add(text);

			// The display object is made on first use and kept across scene loads.
			if (mInstance == null)
			{
				GameObject go = new GameObject("_NGUI Debug");
				mInstance = go.AddComponent<NGUIDebug>();
				DontDestroyOnLoad(go);
			}
		}
		else Debug.Log(text);
	}

	/// <summary>
	/// Draw the outline of the specified bounds for debugging purposes.
	/// </summary>

	static public void DrawBounds (Bounds b)
	{
		// Only the centre's z is used, so a flat rectangle is drawn in the XY plane and depth is
		// ignored.
		Vector3 center = b.center;
		Vector3 bottomLeft = b.center - b.extents;

		Vector3 max = b.center + b.extents;
		Debug.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y, center.z), new Vector3(max.x, bottomLeft.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y, center.z), new Vector3(bottomLeft.x, max.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(max.x, bottomLeft.y, center.z), new Vector3(max.x, max.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(bottomLeft.x, max.y, center.z), new Vector3(max.x, max.y, center.z), Color.red);
	}

	void OnGUI ()
	{
		// The lines are static, so every instance draws the same shared list.
		for (int i = 0, imax = mLines.Count; i < imax; ++i)
			GUILayout.Label(mLines[i]);
	}
}

/*
 * Logs an error when the component awakes and does nothing else.
 */
using UnityEngine;

public class FrontEndInit : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

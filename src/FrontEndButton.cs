/*
 * Logs an error when the component awakes; it has no other behaviour.
 */
using UnityEngine;

public class FrontEndButton : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

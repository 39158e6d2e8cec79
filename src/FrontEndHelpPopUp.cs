/*
 * Logs an error when the component awakes and does nothing more.
 */
using UnityEngine;

internal class FrontEndHelpPopUp : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

/*
 * Logs an error when the component awakes and does nothing else.
 */
using UnityEngine;

internal class FrontEndPurchasePopUp : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

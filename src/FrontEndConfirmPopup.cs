/*
 * Its only behaviour is logging an error when the component awakes.
 */
using UnityEngine;

public class FrontEndConfirmPopup : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

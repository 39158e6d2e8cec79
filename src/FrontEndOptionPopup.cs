/*
 * Logs an error when the component awakes and has no other effect.
 */
using UnityEngine;

public class FrontEndOptionPopup : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

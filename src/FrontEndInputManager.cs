/*
 * Only logs an error when the component awakes.
 */
using UnityEngine;

public class FrontEndInputManager : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

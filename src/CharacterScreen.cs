/*
 * Logs an error when the component awakes and has no other behaviour.
 */
using UnityEngine;

public class CharacterScreen : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated");
	}
}

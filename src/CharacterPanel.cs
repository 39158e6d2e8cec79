/*
 * Logs an error on Awake, passing its game object as context, and does nothing else.
 */
using UnityEngine;

public class CharacterPanel : MonoBehaviour
{
	void Awake()
	{
		Debug.LogError("RORY: deprecated", gameObject);
	}
}

using System;
using UnityEngine;

public static class GameObjectUtils
{
	/// <summary>
	/// Sets every object below root and then root itself active or inactive, so the whole hierarchy
	/// has its state before root's scripts get OnEnable (and what they hide there stays hidden).
	/// </summary>
	public static void SetActiveRecursively(GameObject root, bool active)
	{
		for (int i = 0; i < root.transform.childCount; i++)
		{
			SetActiveRecursively(root.transform.GetChild(i).gameObject, active);
		}
		root.SetActive(active);
	}

	/// <summary>
	/// The component T on the first object named childName below root (inactive ones included), or null.
	/// </summary>
	public static T GetChildComponent<T>(Transform root, string childName) where T : Component
	{
		Transform child = FindChildTransform(root, childName);
		return child != null ? child.GetComponent<T>() : null;
	}

	public static GameObject FindChildGameObject(Transform root, string childName)
	{
		Transform child = FindChildTransform(root, childName);
		return child != null ? child.gameObject : null;
	}

	/// <summary>
	/// Depth-first search of the whole subtree below root (inactive objects included); null when absent.
	/// </summary>
	public static Transform FindChildTransform(Transform root, string childName)
	{
		for (int i = 0; i < root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			if (child.name == childName)
			{
				return child;
			}
			Transform found = FindChildTransform(child, childName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows or hides root's subtree by enabling or disabling its renderers; its scripts keep running.
	/// </summary>
	public static void EnableRecursive(Transform root, bool enable)
	{
		foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>(true))
		{
			renderer.enabled = enable;
		}
	}

	/// <summary>
	/// The first component of the given type on transform or its ancestors, or null.
	/// </summary>
	public static Component FindComponentInParents(Transform transform, Type type)
	{
		for (Transform current = transform; current != null; current = current.parent)
		{
			Component component = current.gameObject.GetComponent(type);
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// Sends the message to every object below root, and to root itself when includeSelf; no receiver is required.
	/// </summary>
	public static void SendMessageToChildren(Transform root, string message, object value, bool includeSelf)
	{
		if (includeSelf)
		{
			root.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
		for (int i = 0; i < root.childCount; i++)
		{
			SendMessageToChildren(root.GetChild(i), message, value, true);
		}
	}
}

using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Named signals: a slot is an owner's method (public or private, one argument) registered under its
/// own name; SendSignal calls every slot registered under the signal's name.
/// </summary>
public static class SigslotController
{
	private static Dictionary<string, List<MonoBehaviour>> g_slots = new Dictionary<string, List<MonoBehaviour>>();

	public static void RegisterSlot(MonoBehaviour owner, string method)
	{
		List<MonoBehaviour> owners;
		if (!g_slots.TryGetValue(method, out owners))
		{
			owners = new List<MonoBehaviour>();
			g_slots[method] = owners;
		}
		owners.Add(owner);
	}

	public static void UnRegisterSlot(MonoBehaviour owner, string method)
	{
		List<MonoBehaviour> owners;
		if (g_slots.TryGetValue(method, out owners))
		{
			owners.Remove(owner);
		}
	}

	public static void SendSignal(string name, object[] args)
	{
		List<MonoBehaviour> owners;
		if (!g_slots.TryGetValue(name, out owners))
		{
			return;
		}
		// A copy, so a slot may register or unregister while the signal is delivered. A destroyed
		// owner gets no signal.
		foreach (MonoBehaviour owner in owners.ToArray())
		{
			if (owner == null)
			{
				continue;
			}
			MethodInfo slot = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			slot.Invoke(owner, args);
		}
	}
}

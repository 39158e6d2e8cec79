/*
 * Copies a stored prefab chosen by name. The first prefab with that exact name is instantiated,
 * renamed back from its clone name, parented, and given the local position, rotation and scale. If
 * nothing matches, it logs an error and returns null.
 */
using UnityEngine;

/// <summary>
/// Holds the prefabs a scene instantiates by name.
/// </summary>
public class ScenePrefabContainer : MonoBehaviour
{
	public GameObject[] m_prefabs;

	public GameObject Instantiate(string name, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		foreach (GameObject prefab in m_prefabs)
		{
			if (prefab.name == name)
			{
				GameObject go = (GameObject)Object.Instantiate(prefab);
				go.name = prefab.name;
				go.transform.parent = parent;
				go.transform.localPosition = position;
				go.transform.localRotation = rotation;
				go.transform.localScale = scale;
				return go;
			}
		}
		Debug.LogError("ScenePrefabContainer has no prefab named " + name, this);
		return null;
	}
}

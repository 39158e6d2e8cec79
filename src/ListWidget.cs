using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stacks elements downwards under this object, each spacing below the previous one.
/// </summary>
public class ListWidget : MonoBehaviour
{
	private List<Transform> m_elements = new List<Transform>();
	private float m_nextY = 0.0f;

	public void AddElement(Transform element, float spacing)
	{
		element.parent = transform;
		element.localPosition = new Vector3(0.0f, m_nextY, 0.0f);
		m_nextY -= spacing;
		m_elements.Add(element);
	}

	public void Clear()
	{
		foreach (Transform element in m_elements)
		{
			Destroy(element.gameObject);
		}
		m_elements.Clear();
		m_nextY = 0.0f;
	}
}

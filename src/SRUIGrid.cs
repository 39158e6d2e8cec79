using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays its active children out in a column, one cell apart, ordered by the sort
/// function when sorted is set. Setting repositionNow lays them out in the next Update.
/// </summary>
public class SRUIGrid : MonoBehaviour
{
	public float m_cellHeight = 200.0f;

	public bool sorted = false;
	public bool repositionNow = false;

	private List<Transform> m_items = new List<Transform>();
	private System.Comparison<Transform> m_sortFunction;

	public void SetSortFunction(System.Comparison<Transform> sortFunction)
	{
		m_sortFunction = sortFunction;
	}

	public void AddItem(Transform item)
	{
		item.parent = transform;
		m_items.Add(item);
	}

	/// <summary>
	/// Items are unparented at once, since Destroy only happens at the end of the frame and a
	/// reposition before then must not count them. Items already destroyed (a retired soldier's
	/// row) are skipped.
	/// </summary>
	public void DestroyItems()
	{
		foreach (Transform item in m_items)
		{
			if (item == null)
			{
				continue;
			}
			item.parent = null;
			Destroy(item.gameObject);
		}
		m_items.Clear();
	}

	public void Reposition()
	{
		repositionNow = false;

		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		if (sorted)
		{
			children.Sort(m_sortFunction);
		}

		for (int i = 0; i < children.Count; i++)
		{
			children[i].localPosition = new Vector3(0.0f, -i * m_cellHeight, 0.0f);
		}
	}

	void Update()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}
}

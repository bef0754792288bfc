// Stand-in for EZ GUI's UIScrollList: items added are parented under the list's object. Nothing is laid
// out, so no part of the content lies outside the view (UnviewableArea is 0).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	private List<GameObject> m_Items = new List<GameObject>();

	public float UnviewableArea { get { return 0f; } }

	public void AddItem(GameObject itemGO)
	{
		if (itemGO == null)
		{
			return;
		}
		itemGO.transform.parent = transform;
		m_Items.Add(itemGO);
	}

	public void ClearList(bool destroy)
	{
		foreach (GameObject item in m_Items)
		{
			if (item == null)
			{
				continue;
			}
			if (destroy)
			{
				Destroy(item);
			}
			else
			{
				item.transform.parent = null;
			}
		}
		m_Items.Clear();
	}
}

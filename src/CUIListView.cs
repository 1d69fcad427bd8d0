using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List whose items are asked for by callback: OnGetItemCount gives how many there are and
/// OnUpdateItem fills the item object of an index. The item objects (copies of m_itemPrefab) are
/// kept under the table or grid of the scroll view m_scItemList and reused on each Refresh.
/// </summary>
public class CUIListView : MonoBehaviour
{
	public GameObject m_scItemList;
	public GameObject m_itemPrefab;

	public Core.Func<int> OnGetItemCount;
	public Core.Action<int, GameObject> OnUpdateItem;

	List<GameObject> items = new List<GameObject>();

	public void Init()
	{
		Refresh();
	}

	/// <summary>
	/// Fills the items again for the current count, hiding the ones past it, and lays them out.
	/// </summary>
	public void Refresh()
	{
		int count = OnGetItemCount != null ? OnGetItemCount() : 0;
		UITable table = m_scItemList.GetComponentInChildren<UITable>();
		UIGrid grid = m_scItemList.GetComponentInChildren<UIGrid>();
		GameObject parent = table != null ? table.gameObject : (grid != null ? grid.gameObject : m_scItemList);

		while (items.Count < count && m_itemPrefab != null)
			items.Add(NGUITools.AddChild(parent, m_itemPrefab));

		for (int i = 0; i < items.Count; ++i)
		{
			items[i].SetActive(i < count);
			if (i < count && OnUpdateItem != null)
				OnUpdateItem(i, items[i]);
		}

		if (table != null)
			table.Reposition();
		else if (grid != null)
			grid.Reposition();
		UIScrollView scrollView = m_scItemList.GetComponent<UIScrollView>();
		if (scrollView != null)
			scrollView.InvalidateBounds();
	}

	/// <summary>
	/// Refreshes and scrolls back to the first item.
	/// </summary>
	public void Reset()
	{
		Refresh();
		UIScrollView scrollView = m_scItemList.GetComponent<UIScrollView>();
		if (scrollView != null)
			scrollView.ResetPosition();
	}
}

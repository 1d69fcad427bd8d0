using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid of a long list that makes only the cells that fit in its scroll view. Items holds the data
/// of every entry; as the view scrolls, the cells are moved to the entries now in view and given
/// their data (UIReuseScrollViewCell.UpdateData). Entries go in lines of maxPerLine cells, lines
/// running down (Vertical) or to the right (Horizontal) from the grid's origin.
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Vertical;
	public int maxPerLine = 1;
	public int m_cellWidth = 100;
	public int m_cellHeight = 100;
	/// <summary>
	/// Template of a cell; without one, the grid's first child cell is the template.
	/// </summary>
	public GameObject m_cellPrefab;
	public UIReuseScrollView m_ReuseScrollView;

	List<IReuseCellData> items = new List<IReuseCellData>();
	List<UIReuseScrollViewCell> cells = new List<UIReuseScrollViewCell>();
	int viewLine = -1;

	public List<IReuseCellData> Items { get { return items; } }

	/// <summary>
	/// The cells now showing an entry.
	/// </summary>
	public IEnumerable<UIReuseScrollViewCell> ViewCells
	{
		get
		{
			foreach (UIReuseScrollViewCell cell in cells)
				if (cell.CellDataIndex >= 0)
					yield return cell;
		}
	}

	void Awake()
	{
		if (m_ReuseScrollView == null)
			m_ReuseScrollView = GetComponentInParent<UIReuseScrollView>();
		if (m_cellPrefab == null)
		{
			UIReuseScrollViewCell template = GetComponentInChildren<UIReuseScrollViewCell>(true);
			if (template != null)
			{
				m_cellPrefab = template.gameObject;
				m_cellPrefab.SetActive(false);
			}
		}
	}

	void LateUpdate()
	{
		// Scrolling moves the view; the cells follow when the first line in view changes.
		if (items.Count > 0 && GetFirstVisibleLine() != viewLine)
			UpdateAll();
	}

	public void AddItem(IReuseCellData data, bool update = true)
	{
		items.Add(data);
		if (update)
			UpdateAll();
	}

	public IReuseCellData GetItem(int index)
	{
		return index >= 0 && index < items.Count ? items[index] : null;
	}

	public void ClearItem(bool update = true)
	{
		items.Clear();
		if (update)
			UpdateAll();
	}

	public void ForEachItem<T>(Action<T> action) where T : class, IReuseCellData
	{
		foreach (IReuseCellData item in items)
		{
			T data = item as T;
			if (data != null)
				action(data);
		}
		UpdateAll();
	}

	/// <summary>
	/// Makes the cells that fit in the view (a line more than it shows, for the part-shown line) and
	/// gives them the entries from the first line in view on.
	/// </summary>
	public void UpdateAll()
	{
		if (m_ReuseScrollView != null)
			m_ReuseScrollView.InvalidateBounds();

		int perLine = Mathf.Max(1, maxPerLine);
		int lineCount = (items.Count + perLine - 1) / perLine;
		int shownLines = Mathf.Min(lineCount, GetVisibleLineCount());
		while (cells.Count < shownLines * perLine && m_cellPrefab != null)
		{
			GameObject go = NGUITools.AddChild(gameObject, m_cellPrefab);
			go.name = m_cellPrefab.name + " " + cells.Count;
			cells.Add(go.GetComponent<UIReuseScrollViewCell>());
		}

		viewLine = GetFirstVisibleLine();
		int firstLine = Mathf.Clamp(viewLine, 0, Mathf.Max(0, lineCount - shownLines));
		for (int i = 0; i < cells.Count; ++i)
		{
			int index = firstLine * perLine + i;
			if (index < items.Count && i < shownLines * perLine)
				ShowCell(cells[i], index);
			else
			{
				cells[i].ClearCellData();
				cells[i].gameObject.SetActive(false);
			}
		}
	}

	public void UpdateItem(int index)
	{
		foreach (UIReuseScrollViewCell cell in cells)
			if (cell.CellDataIndex == index && index < items.Count)
				ShowCell(cell, index);
	}

	/// <summary>
	/// Scrolls back to the first entry.
	/// </summary>
	public void ResetPosition()
	{
		if (m_ReuseScrollView != null)
			m_ReuseScrollView.ResetPosition();
		viewLine = -1;
		if (items.Count > 0)
			UpdateAll();
	}

	/// <summary>
	/// Scrolls so that the line of the entry at index is the first in view.
	/// </summary>
	public void SetPosition(int index)
	{
		if (m_ReuseScrollView == null)
			return;
		int line = Mathf.Max(0, index) / Mathf.Max(1, maxPerLine);
		float target = line * (arrangement == Arrangement.Vertical ? m_cellHeight : m_cellWidth);
		float scrolled = GetScrolled();
		if (arrangement == Arrangement.Vertical)
			m_ReuseScrollView.MoveRelative(new Vector3(0f, target - scrolled, 0f));
		else
			m_ReuseScrollView.MoveRelative(new Vector3(scrolled - target, 0f, 0f));
		UpdateAll();
	}

	public void MoveToPosition(int index)
	{
		SetPosition(index);
	}

	public Vector3 GetLocalSlotPosition(int index)
	{
		int perLine = Mathf.Max(1, maxPerLine);
		int line = index / perLine, column = index % perLine;
		if (arrangement == Arrangement.Vertical)
			return new Vector3(column * m_cellWidth, -line * m_cellHeight, 0f);
		return new Vector3(line * m_cellWidth, -column * m_cellHeight, 0f);
	}

	/// <summary>
	/// World position of the slot of the entry at index.
	/// </summary>
	public Vector3 GetSlotPosition(int index)
	{
		return transform.TransformPoint(GetLocalSlotPosition(index));
	}

	void ShowCell(UIReuseScrollViewCell cell, int index)
	{
		Vector3 pos = GetLocalSlotPosition(index);
		pos.z = cell.transform.localPosition.z;
		cell.transform.localPosition = pos;
		cell.gameObject.SetActive(true);
		cell.SetCellData(index, items[index]);
	}

	/// <summary>
	/// How far the view has scrolled from the start, along the lines.
	/// </summary>
	float GetScrolled()
	{
		if (m_ReuseScrollView == null || m_ReuseScrollView.panel == null)
			return 0f;
		Vector2 clip = m_ReuseScrollView.panel.clipOffset;
		return arrangement == Arrangement.Vertical ? -clip.y : clip.x;
	}

	int GetFirstVisibleLine()
	{
		float size = arrangement == Arrangement.Vertical ? m_cellHeight : m_cellWidth;
		return size <= 0f ? 0 : Mathf.Max(0, Mathf.FloorToInt(GetScrolled() / size));
	}

	int GetVisibleLineCount()
	{
		float size = arrangement == Arrangement.Vertical ? m_cellHeight : m_cellWidth;
		if (m_ReuseScrollView == null || m_ReuseScrollView.panel == null || size <= 0f)
			return int.MaxValue;
		Vector2 view = m_ReuseScrollView.panel.GetViewSize();
		return Mathf.CeilToInt((arrangement == Arrangement.Vertical ? view.y : view.x) / size) + 1;
	}
}

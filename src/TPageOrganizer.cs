using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the papers (TPageView children of pageRoot, in order) of a book: the papers before the open
/// one are turned over, and the panels are stacked so the open page lies on top of both piles.
/// </summary>
public class TPageOrganizer : MonoBehaviour
{
	public Transform pageRoot;
	public int baseDepth = 10;
	/// <summary>
	/// The papers, in order, as last read from pageRoot.
	/// </summary>
	public List<TPageView> pages = new List<TPageView>();

	int openIndex = 0;

	List<TPageView> GetPages()
	{
		pages.Clear();
		Transform root = pageRoot != null ? pageRoot : transform;
		for (int i = 0; i < root.childCount; ++i)
		{
			TPageView page = root.GetChild(i).GetComponent<TPageView>();
			if (page != null)
				pages.Add(page);
		}
		return pages;
	}

	/// <summary>
	/// Shows the book open at the paper at index: every paper before it turned over, at once.
	/// </summary>
	public void OpenPage(int index)
	{
		List<TPageView> pages = GetPages();
		openIndex = Mathf.Clamp(index, 0, Mathf.Max(0, pages.Count - 1));
		for (int i = 0; i < pages.Count; ++i)
		{
			pages[i].gameObject.SetActive(true);
			pages[i].Turn(i < openIndex, true);
		}
		ResetPageDepth();
	}

	/// <summary>
	/// Turns the top paper of the unturned pile, when it can be turned.
	/// </summary>
	public void TurnNextPage()
	{
		List<TPageView> pages = GetPages();
		if (openIndex >= pages.Count || !pages[openIndex].CanTurn)
			return;
		pages[openIndex].Turn(true, false);
		++openIndex;
		ResetPageDepth();
	}

	public void TurnPrevPage()
	{
		List<TPageView> pages = GetPages();
		if (openIndex <= 0 || openIndex > pages.Count || !pages[openIndex - 1].CanTurn)
			return;
		--openIndex;
		pages[openIndex].Turn(false, false);
		ResetPageDepth();
	}

	public int GetTopFrontPageIndex()
	{
		return openIndex;
	}

	/// <summary>
	/// Stacks the panels: on the unturned pile the first paper is on top, on the turned pile the
	/// last one.
	/// </summary>
	public void ResetPageDepth()
	{
		List<TPageView> pages = GetPages();
		for (int i = 0; i < pages.Count; ++i)
		{
			UIPanel panel = pages[i].GetComponent<UIPanel>();
			if (panel != null)
				panel.depth = baseDepth + (i < openIndex ? i : pages.Count * 2 - i);
		}
	}

	public void Clear()
	{
		openIndex = 0;
	}
}

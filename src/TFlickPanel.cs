using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Horizontal panel of pages, one page (an active child of its grid) in view at a time: a flick
/// moves to the next or previous page, and the view springs to the page.
/// </summary>
public class TFlickPanel : MonoBehaviour
{
	public UIGrid grid;
	public float springStrength = 8f;

	int page = 0;
	int pageCount = 0;

	public int CurrentPage { get { return page; } }

	/// <summary>
	/// Lays the pages out again after the set of active pages changed, and keeps the page in view.
	/// </summary>
	public void SetUpdate()
	{
		if (grid == null)
			grid = GetComponentInChildren<UIGrid>();
		if (grid == null)
			return;
		grid.Reposition();
		List<Transform> pages = grid.GetChildList();
		pageCount = pages.Count;
		MoveToPage(Mathf.Clamp(page, 0, Mathf.Max(0, pageCount - 1)));
	}

	public void MoveToPage(int index)
	{
		if (grid == null || pageCount == 0)
			return;
		page = (index % pageCount + pageCount) % pageCount;
		SpringPanel.Begin(gameObject, new Vector3(-page * grid.cellWidth, transform.localPosition.y, transform.localPosition.z), springStrength);
	}

	public void NextPage()
	{
		MoveToPage(page + 1);
	}

	public void PrevPage()
	{
		MoveToPage(page - 1);
	}

	/// <summary>
	/// A drag of more than a fifth of a page flicks to the next page in its direction.
	/// </summary>
	void OnDragFinished()
	{
		if (grid == null)
			return;
		float moved = -transform.localPosition.x - page * grid.cellWidth;
		if (moved > grid.cellWidth * 0.2f && page < pageCount - 1)
			NextPage();
		else if (moved < -grid.cellWidth * 0.2f && page > 0)
			PrevPage();
		else
			MoveToPage(page);
	}

	void Start()
	{
		UIScrollView scrollView = GetComponent<UIScrollView>();
		if (scrollView != null)
			scrollView.onDragFinished += OnDragFinished;
		SetUpdate();
	}
}

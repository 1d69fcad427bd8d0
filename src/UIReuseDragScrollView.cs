using UnityEngine;

/// <summary>
/// Drag handler of a reused cell: drags on the cell move the reuse scroll view above it.
/// </summary>
public class UIReuseDragScrollView : UIDragScrollView
{
	protected override void Start()
	{
		if (scrollView == null)
			scrollView = NGUITools.FindInParents<UIReuseScrollView>(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// Scroll view over UIReuseGrids. Its bounds cover every item of the grids, not only the few
/// cells that exist, so dragging and springing reach the end of the list.
/// </summary>
public class UIReuseScrollView : UIScrollView
{
	public override Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
				foreach (UIReuseGrid grid in GetComponentsInChildren<UIReuseGrid>())
				{
					if (grid.Items.Count == 0)
						continue;
					Vector3 origin = grid.transform.localPosition;
					mBounds.Encapsulate(origin + grid.GetLocalSlotPosition(0));
					mBounds.Encapsulate(origin + grid.GetLocalSlotPosition(grid.Items.Count - 1) + new Vector3(grid.m_cellWidth, -grid.m_cellHeight, 0f));
				}
			}
			return mBounds;
		}
	}
}

using UnityEngine;

/// <summary>
/// One cell of a UIReuseGrid. The grid keeps only as many cells as fit in the view and hands each
/// the data of the item it shows now; a subclass draws that data in UpdateData.
/// </summary>
public class UIReuseScrollViewCell : MonoBehaviour
{
	/// <summary>
	/// Index in the grid's Items of the data this cell shows, -1 while it shows none.
	/// </summary>
	public int CellDataIndex { get; private set; } = -1;

	public virtual void UpdateData(IReuseCellData cellData)
	{
	}

	public void SetCellData(int index, IReuseCellData cellData)
	{
		CellDataIndex = index;
		UpdateData(cellData);
	}

	public void ClearCellData()
	{
		CellDataIndex = -1;
	}
}

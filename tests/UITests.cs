using System.Linq;
using UnityEngine;
using Xunit;

public class UITests
{
	// A cell that shows the ref ID of its DragonBoatCellData in its label.
	class RefCell : UIReuseScrollViewCell
	{
		public override void UpdateData(IReuseCellData cellData)
		{
			GetComponent<UILabel>().text = ((DragonBoatCellData)cellData).RefID.ToString();
		}
	}

	// A layer that closes on the back key.
	class Layer : MonoBehaviour
	{
		public int backs;
		void OnNavigateBack() { backs++; gameObject.SetActive(false); }
	}

	[Fact]
	public void ReuseGridShowsItsCellDataInFewCells()
	{
		// A scroll view clipped to 120 units, over a grid of 50-unit lines made from a template cell.
		GameObject view = new GameObject("Scroll");
		UIPanel panel = view.AddComponent<UIPanel>();
		panel.clipping = UIPanel.Clipping.SoftClip;
		panel.SetRect(0f, 0f, 300f, 120f);
		view.AddComponent<UIReuseScrollView>();
		GameObject gridObj = new GameObject("Grid");
		gridObj.transform.SetParent(view.transform, false);
		GameObject template = new GameObject("Cell", typeof(UILabel), typeof(RefCell));
		template.transform.SetParent(gridObj.transform, false);
		UIReuseGrid grid = gridObj.AddComponent<UIReuseGrid>();
		grid.m_cellWidth = 300;
		grid.m_cellHeight = 50;

		for (int i = 0; i < 12; ++i)
			grid.AddItem(new DragonBoatCellData(i, 500 + i), false);
		grid.UpdateAll();

		// 120 units show parts of at most four lines: four cells, for the first four items.
		var cells = grid.ViewCells.OrderBy(c => c.CellDataIndex).ToList();
		Assert.Equal(new[] { 0, 1, 2, 3 }, cells.Select(c => c.CellDataIndex));
		Assert.Equal("502", cells[2].GetComponent<UILabel>().text);
		Assert.Equal(-100f, cells[2].transform.localPosition.y);

		// Scrolling to item 6 moves the same four cells onto items 6 to 9; the end stops at the last line.
		grid.SetPosition(6);
		cells = grid.ViewCells.OrderBy(c => c.CellDataIndex).ToList();
		Assert.Equal(new[] { 6, 7, 8, 9 }, cells.Select(c => c.CellDataIndex));
		Assert.Equal("507", cells[1].GetComponent<UILabel>().text);
		Assert.Equal(-350f, cells[1].transform.localPosition.y);
		Assert.Equal(5, gridObj.GetComponentsInChildren<RefCell>(true).Length);
		grid.SetPosition(11);
		Assert.Equal(new[] { 8, 9, 10, 11 }, grid.ViewCells.Select(c => c.CellDataIndex).OrderBy(i => i));

		grid.ClearItem();
		Assert.Empty(grid.ViewCells);
	}

	[Fact]
	public void BackKeyClosesTheTopLayerFirst()
	{
		Layer main = new GameObject("Main", typeof(TBackNavigation)).AddComponent<Layer>();
		Layer popup = new GameObject("Popup", typeof(TBackNavigation)).AddComponent<Layer>();

		TBackNavigation.OnPressBackKey();
		Assert.Equal((1, 0), (popup.backs, main.backs));
		Assert.False(popup.gameObject.activeSelf);

		// With the popup closed, the next press reaches the layer below.
		TBackNavigation.OnPressBackKey();
		Assert.Equal((1, 1), (popup.backs, main.backs));
	}
}

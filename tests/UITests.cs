using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UITests : IClassFixture<LoginServer>
{
	readonly GameServer server;

	public UITests(LoginServer fixture) { server = fixture.Server; }

	// A copy of the FAQ tab cell that the FAQ Widget's prefab ships (On/Label and Off/Label).
	static GameObject NewTabCell()
	{
		var faq = Resources.Load<GameObject>("Prefabs/Widgets/FAQ Widget");
		return Object.Instantiate(faq.transform.Find("DRT/Tabs/Grid/Slot").gameObject);
	}

	static string Shown(UIReuseScrollViewCell cell) => cell.transform.Find("On/Label").GetComponent<UILabel>().text;

	[Fact]
	public void ReuseGridShowsItsCellDataInFewCells()
	{
		// A scroll view clipped to 120 units, over a grid of 50-unit lines made from the tab cell.
		GameObject view = new GameObject("Tabs");
		UIPanel panel = view.AddComponent<UIPanel>();
		panel.clipping = UIPanel.Clipping.SoftClip;
		panel.SetRect(0f, 0f, 300f, 120f);
		view.AddComponent<UIReuseScrollView>();
		GameObject gridObj = new GameObject("Grid");
		gridObj.transform.SetParent(view.transform, false);
		NewTabCell().transform.SetParent(gridObj.transform, false);
		UIReuseGrid grid = gridObj.AddComponent<UIReuseGrid>();
		grid.m_cellWidth = 300;
		grid.m_cellHeight = 50;

		for (int i = 0; i < 12; ++i)
			grid.AddItem(new FAQTabCellData { Index = i, ID = 100 + i, Name = "Tab " + i, Activated = i == 1 }, false);
		grid.UpdateAll();

		// 120 units show parts of at most four lines: four cells, for the first four items.
		var cells = grid.ViewCells.OrderBy(c => c.CellDataIndex).ToList();
		Assert.Equal(new[] { 0, 1, 2, 3 }, cells.Select(c => c.CellDataIndex));
		Assert.Equal("Tab 1", Shown(cells[1]));
		Assert.True(cells[1].transform.Find("On").gameObject.activeSelf);
		Assert.False(cells[0].transform.Find("On").gameObject.activeSelf);
		Assert.Equal(-100f, cells[2].transform.localPosition.y);
		Assert.Equal(106, ((FAQTabCellData)grid.GetItem(6)).ID);

		// Scrolling to item 6 moves the same four cells onto items 6 to 9; the end stops at the last line.
		grid.SetPosition(6);
		cells = grid.ViewCells.OrderBy(c => c.CellDataIndex).ToList();
		Assert.Equal(new[] { 6, 7, 8, 9 }, cells.Select(c => c.CellDataIndex));
		Assert.Equal("Tab 7", Shown(cells[1]));
		Assert.Equal(-350f, cells[1].transform.localPosition.y);
		Assert.Equal(5, gridObj.GetComponentsInChildren<FAQTabSlot>(true).Length);
		grid.SetPosition(11);
		Assert.Equal(new[] { 8, 9, 10, 11 }, grid.ViewCells.Select(c => c.CellDataIndex).OrderBy(i => i));

		grid.ClearItem();
		Assert.Empty(grid.ViewCells);
		Object.DestroyImmediate(view);
	}

	[Fact]
	public void BackKeyAtTheTitleOpensTheQuitPromptAndThenClosesIt()
	{
		// The title: its main object (at the bottom of the back key's layers) and the widgets ready.
		server.AddPlayer(7300, "Backy");
		CylarixHubPlugin.SetShardId("7300");
		Town.ToTitle();
		Assert.True(Town.RunFrames(() => SceneManager.GetActiveScene().name == "FrontendMenu" && Object.FindObjectOfType<GameMain>() != null && WidgetManager.Instance.IsReady()));

		// Nothing is open at the title, so the back key (as the main object takes it) asks whether to quit.
		TBackNavigation.OnPressBackKey();
		QuestionWidget question = WidgetManager.Instance.GetWidget<QuestionWidget>("Question Widget");
		Assert.True(question.applicationQuit);

		// The prompt is now the top layer: back answers it No, and the application keeps running.
		TBackNavigation.OnPressBackKey();
		Assert.Equal(QuestionResult.No, question.result);
		Assert.False(PlayerLoop.QuitRequested);
	}
}

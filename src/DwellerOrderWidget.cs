/*
 * Fills a reusable grid with dweller rows, first one per dweller in the town data and then one per
 * blueprint group ID not yet shown. Each view update rebuilds the grid from scratch. Shrinking the
 * popup asks the quest widget to refresh its dweller icon. Closing returns the UI to its basic
 * state, and back navigation goes through the same close path.
 */
using UnityEngine;
using System.Collections.Generic;

public class DwellerOrderWidget : PopupBaseType1
{

	public UIReuseGrid dwellerGrid;

	public GameObject orderPrefab;
    
    public bool isRequestLock = false;

	protected override void Start()
	{
        base.Start();
		SetupViewTransform(this.transform.Find("Child"));
	}

    protected override void OnUpdateView()
    {
        ResetDwellerOrderView();
    }

    protected override void OnBeginShrink()
    {
        QuestWidget questWidget = ManagerBase<WidgetManager>.Instance.GetWidget<QuestWidget>("Quest Widget");
        if (questWidget != null)
            questWidget.RefreshDwellerIcon();
    }

    public void ResetDwellerOrderView()
	{
		isRequestLock = false;
		dwellerGrid.ResetPosition();
		// The grid is emptied before the rows are added, so repeated refreshes never stack
		// duplicate rows.
		dwellerGrid.ClearItem(false);
		
		int index = 0;
		TownData townData = ManagerBase<DataManager>.Instance.GetTown();

        // Group IDs of town dwellers, so the blueprint pass can skip groups that already have a
        // row.
        List<int> existGroupIDs = new List<int>();
        List<int> addedGroupIDs = new List<int>();
        if (townData.Dwellers != null && townData.Dwellers.Count > 0)
        {
            for (index = 0; index < townData.Dwellers.Count; index++)
            {
                if (index < townData.Dwellers.Count)
                {
                    dwellerGrid.AddItem(new DwellerCellData(index, townData.Dwellers[index].DwellerRef, townData.Dwellers[index]), false);
                    existGroupIDs.Add(townData.Dwellers[index].DwellerRef.GroupID);
                }
            }
        }

        // Only the first blueprint record seen for each remaining group gets a row, because later
        // records of that group are caught by addedGroupIDs.
        foreach (var iter in BlueprintStorage.Instance.Tables.Dweller.Records)
        {
            if (existGroupIDs.Contains(iter.Value.GroupID))
                continue;

            if (addedGroupIDs.Contains(iter.Value.GroupID))
                continue;

            // index continues from the town loop's end value. With 3 town dwellers the blueprint
            // rows get 3, 4, and so on. With a null or empty town list they start at 0.
            dwellerGrid.AddItem(new DwellerCellData(index, iter.Value, null), false);
            index++;
            addedGroupIDs.Add(iter.Value.GroupID);
        }

        dwellerGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        dwellerGrid.UpdateAll();
	}
	
	public void OnClickReward()
	{
		// A second click while the reward widget is already showing does nothing.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Order Reward Widget"))
		{
			return;
		}
		
		ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Order Reward Widget");
	}
	
	public void OnClickClose()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		OnClickClose();
	}
}

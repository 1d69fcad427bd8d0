/*
 * Lists every furniture collection record in a reusable grid and marks a record as rewarded when
 * the avatar's collection record contains its ID. OnUpdateView rebuilds the list, and closing
 * returns the UI to its basic state.
 */
using UnityEngine;

public class FurnitureCategoryWidget : PopupBaseType1 
{
	protected override void Start()
	{
		base.Start ();
		SetupViewTransform (transform.Find("DRT"));
	}

	protected override void OnUpdateView()
	{
		var grid = viewTransform.Find("Slots/Grid").GetComponent<UIReuseGrid>();
		grid.ResetPosition();
		grid.ClearItem();
		int slotIndex = 0;
		int movePos = -1;
		foreach (var pair in BlueprintStorage.Instance.Tables.FurnitureCollection.Records)
		{
			bool isRewarded = false;
			// With no collection record on the avatar, every row is built as not rewarded.
			if (ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureCollection != null)
				isRewarded = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureCollection.RewardedList.Contains(pair.Value.ID);
			grid.AddItem(new FurnitureCategoryCellData(slotIndex++, pair.Value, isRewarded));
		}
		grid.UpdateAll();
		if (movePos >= 0)
			grid.MoveToPosition(movePos);
	}

	protected override void OnEndShrink()
	{
		MainHUDWidget.SetDirtyNewIcon();
	}

    public void OnClickClose()
    {
        // Clicks are ignored while the popup is not expanded.
        if (IsExpanded() == false)
            return;
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

}

/*
 * Shows one furniture collection as a row: a title, a grid of its member pieces with ownership,
 * and a reward button in one of three states. UpdateData rebuilds the grid. AddItemSlot clears the
 * isCompleted flag when it adds a piece the avatar lacks, so UpdateRewardBtn must run after the
 * grid is filled. OnClickReward sends the reward request and marks the row rewarded only in the
 * reply callback.
 */
using UnityEngine;

public class FurnitureCategoryCellData : IReuseCellData
{
	public int Index { get; set; }
	public QuavaRix.Blueprint.FurnitureCollection Data { get; set; }
	public bool IsRewarded { get; set; }
	
	public FurnitureCategoryCellData(int index, QuavaRix.Blueprint.FurnitureCollection data, bool isRewarded)
	{
		Index = index;
		Data = data;
		IsRewarded = isRewarded;
	}
}

public class FurnitureCategorySlot : UIReuseScrollViewCell 
{
	public FurnitureCategoryCellData data;
	/// <summary>
	/// True only when every piece added by the last UpdateData is owned; each rebuild resets it to
	/// true first.
	/// </summary>
	bool isCompleted = false;

	public override void UpdateData(IReuseCellData cellData)
	{
		data = cellData as FurnitureCategoryCellData;
		
		transform.Find("Title/Label").GetComponent<UILabel>().text = data.Data.L10N().ExtName;
		
		UIReuseGrid grid = transform.Find("Panel/Grid").GetComponent<UIReuseGrid>();

		grid.ResetPosition();
		grid.ClearItem();

		// slotIndex rises only for nonzero item IDs, so the indexes stay contiguous: with Item1 =
		// 5, Item2 = 0 and Item3 = 9, the cells get indexes 0 and 1. A collection with no nonzero
		// items leaves isCompleted true.
		int slotIndex = 0;
		isCompleted = true;
		if (data.Data.Item1 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item1);
		if (data.Data.Item2 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item2);
		if (data.Data.Item3 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item3);
		if (data.Data.Item4 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item4);
		if (data.Data.Item5 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item5);
		if (data.Data.Item6 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item6);
		if (data.Data.Item7 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item7);
		if (data.Data.Item8 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item8);
		if (data.Data.Item9 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item9);
		if (data.Data.Item10 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item10);
		if (data.Data.Item11 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item11);
		if (data.Data.Item12 != 0)
			AddItemSlot(grid, slotIndex++, data.Data.Item12);
		
		grid.UpdateAll();

		UpdateRewardBtn();
	}

	void UpdateRewardBtn()
	{
		// A rewarded row shows only Complete. Otherwise the row shows On with the crystal amount
		// when all pieces are owned, and Off with the same amount when they are not.
		if (data.IsRewarded == true)
		{
			transform.Find("Reward/Complete").gameObject.SetActive(true);
			transform.Find("Reward/Off").gameObject.SetActive(false);
			transform.Find("Reward/On").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("Reward/Complete").gameObject.SetActive(false);
			if (isCompleted == true)
			{
				transform.Find("Reward/Off").gameObject.SetActive(false);
				transform.Find("Reward/On").gameObject.SetActive(true);
				transform.Find("Reward/On/Label").GetComponent<UILabel>().text = data.Data.RewardCrystal.ToNumberString(); 
			}
			else
			{
				transform.Find("Reward/Off").gameObject.SetActive(true);
				transform.Find("Reward/On").gameObject.SetActive(false);
				transform.Find("Reward/Off/Label").GetComponent<UILabel>().text = data.Data.RewardCrystal.ToNumberString(); 
			}
		}
	}

	void AddItemSlot(UIReuseGrid grid, int index, int equipmentGroupID)
	{
		var furnitureRef = BlueprintStorage.Instance.Tables.Furniture[equipmentGroupID];
		
		bool has = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureRecord.FurnitureList.Contains(furnitureRef.ID);
		if (has == false)
			isCompleted = false;

		var cellData = new FurnitureCategoryItemCellData(index++, furnitureRef, has);
		grid.AddItem(cellData);
	}

	public void OnClickReward()
	{
		NetworkHelper.SendFurnitureCollectionReward(
			data.Data.ID, GOAction.New(base.gameObject).OnLive(
			() =>
		    {
				// data is the same object that was handed to UpdateData, so the flag is also set
				// on that cell data.
				data.IsRewarded = true;
				UpdateRewardBtn();
			}));
    }

    public void ShowBoostTooltip(GameObject slot)
    {
    }

    public void HideBoostTooltip()
    {
    }
}

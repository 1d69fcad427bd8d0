/*
 * Fills one reusable scroll-list cell with a dweller-order reward and opens the matching tooltip
 * when the cell is pressed. UpdateData receives a DwellerOrderRewardData from the reuse grid,
 * keeps it and redraws. Both the redraw and the press handler look the reward record up again by
 * RewarRefId in the DwellerOrderReward table. The reward's type decides which table supplies the
 * icon, and which tooltip widget, with which storage or identifier type, is shown.
 * DwellerOrderRewardData carries only the list index and the reward record ID.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;


public class DwellerOrderRewardSlot : UIReuseScrollViewCell
{
    public UITexture iconTexture;
    private DwellerOrderRewardData itemData;
    private int haveCount = 0;

    public override void UpdateData (IReuseCellData cellData)
    {
        // The grid must pass DwellerOrderRewardData here. Any other cell data type casts to null,
        // and the redraw that follows reads RewarRefId from it.
        itemData = cellData as DwellerOrderRewardData;
        UpdateRewardView();
    }

    private void UpdateRewardView()
    {
        DwellerOrderReward refInfo = BlueprintStorage.Instance.Tables.DwellerOrderReward[itemData.RewarRefId];
        transform.Find("Child/Storage").GetComponent<UILabel>().text = refInfo.Qty.ToString();
        // The grade badge is hidden first because cells are reused and only the Equipment branch
        // below hands this sprite to GUIUtil.SetEquipmentGrade. Without this, a cell reused for a
        // non-equipment reward could keep an earlier grade.
        transform.Find("Child/Grade").gameObject.SetActive(false);

        // Each reward type gets its icon from a different source: tickets by ID, stuff by its
        // Stuff name, and artifacts, equipment and furniture by bundle number plus exterior or
        // name. A type outside these five leaves the previously assigned icon in place.
        if (refInfo.RewardItemType == DwellerOrderRewardType.Ticket)
            iconTexture.GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(refInfo.RewardItemId);
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Stuff)
        {
            Stuff stuffInfo = BlueprintStorage.Instance.Tables.Stuff[refInfo.RewardItemId];
            iconTexture.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(stuffInfo.Name);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Artifact)
        {
            var artInfo = BlueprintStorage.Instance.Tables.Artifact[refInfo.RewardItemId];
            iconTexture.GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artInfo.BundleNumber, artInfo.Exterior);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Equipment)
        {
            Equipment info = BlueprintStorage.Instance.Tables.Equipment[refInfo.RewardItemId];
            iconTexture.GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureByName(info.BundleNumber, info.Name);
            GUIUtil.SetEquipmentGrade(transform.Find("Child/Grade").GetComponent<UISprite>(), info.Grade);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Furniture)
        {
            Furniture info = BlueprintStorage.Instance.Tables.Furniture[refInfo.RewardItemId];
            iconTexture.GetComponent<UITexture>().mainTexture = ResourceHelper.GetFurnitureIconTextureByName(info.BundleNumber, info.Name);
        }
    }

    public void OnPressSlot()
    {
        // All three tooltip kinds are hidden before one is shown, so a press never leaves a
        // tooltip of another kind open.
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");

        DwellerOrderReward refInfo = BlueprintStorage.Instance.Tables.DwellerOrderReward[itemData.RewarRefId];
        // Artifacts use the prop-action tooltip with the FieldDeco identifier type. Furniture,
        // stuff and tickets share the storage-item tooltip with their own StorageType. Equipment
        // uses the equipment tooltip with no action mode.
        if (refInfo.RewardItemType == DwellerOrderRewardType.Artifact)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction)
                    .UpdateView(refInfo.RewardItemId, transform, IdentifierType.FieldDeco, true, 0f);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Furniture)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem)
                    .UpdateView(refInfo.RewardItemId, transform, StorageType.Furniture, true);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Stuff)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem)
                    .UpdateView(refInfo.RewardItemId, transform, StorageType.Stuff, false);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Ticket)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem)
                    .UpdateView(refInfo.RewardItemId, transform, StorageType.Ticket, true);
        }
        else if (refInfo.RewardItemType == DwellerOrderRewardType.Equipment)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Equipment") as TooltipEquipment)
                .UpdateView(refInfo.RewardItemId, transform, TooltipEquipment.ActionMode.None, false);
        }
    }
    public void OnReleaseSlot()
    {
    }
}

/// <summary>
/// Cell payload for the reward grid. Index is the position within its reward group's grid, and
/// RewarRefId is the key into the DwellerOrderReward table.
/// </summary>
public class DwellerOrderRewardData : IReuseCellData
{
    public DwellerOrderRewardData (int index, Stuff itemRef, int rewarRef)
	{
		Index = index;
        RewarRefId = rewarRef;
	}

	public int Index { get; set; }
    public int RewarRefId { get; set; }
}

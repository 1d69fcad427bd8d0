/*
 * Draws one cell of a reusable scroll list of collection items and shows that item's name in a
 * tooltip. UpdateData takes the cell's AllCategoryItemCellData, and UpdateView picks an on or off
 * material from IsRecorded and an icon texture by category. ShowTooltip looks the item up in the
 * blueprint table for its category and passes the localized name and the recorded flag to the
 * shared Tooltip Collection widget, which HideTooltip hides.
 */
using UnityEngine;
using QuavaRix.Blueprint;


public class AllCategoryItemSlot : UIReuseScrollViewCell
{
    const string normalBG = "StitchBoxBrown";
    const string usedBG = "StitchBoxGreen";
    const string lockBG = "StitchBoxGray";

    public UITexture iconTexture;

    public AllCategoryItemCellData data;

    bool isEnableTouch = false;

    public override void UpdateData(IReuseCellData cellData)
    {   
        // The cast gives null for any other cell data type, and UpdateView then has no data to
        // read.
        data = cellData as AllCategoryItemCellData;
        UpdateView();
    }
    
    void UpdateView()
    {
        if (data.IsRecorded)
        {            
            iconTexture.material = Resources.Load<Material>("Materials/EquipmentOn");
        }
        else
        {
            iconTexture.material = Resources.Load<Material>("Materials/EquipmentOff");
        }

        switch(data.CategoryType)
        {
            case UIAllCategoryTab.Cloth:
                // Cloth sub-index 3 (hair) and 4 (face) load their texture from BundleNumber and
                // TextureName, so those cells need the seven-argument constructor; other cloth
                // uses the equipment icon for RefID.
                if (data.SubIndex == 3)
                    iconTexture.mainTexture = ResourceHelper.GetHairTexture(data.BundleNumber, data.TextureName);
                else if(data.SubIndex == 4)
                    iconTexture.mainTexture = ResourceHelper.GetFaceTexture(data.BundleNumber, data.TextureName);
                else
                    iconTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureById(data.RefID);
                break;
            case UIAllCategoryTab.Furniture:
                iconTexture.mainTexture = ResourceHelper.GetFurnitureIconTextureById(data.RefID);
                break;
            case UIAllCategoryTab.Field:
                iconTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureById(data.RefID);
                break;
            // Other tabs leave the reused cell's previous texture in place.
            default:
                break;
        }
    }

    public void ShowTooltip(GameObject slot)
    {


        switch (data.CategoryType)
        {
            case UIAllCategoryTab.Cloth:
                Equipment euqipment = BlueprintStorage.Instance.Tables.Equipment[data.RefID];
                (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Collection") as TooltipCollection).UpdateView(slot.transform, euqipment.L10N().ExtName, this.data.IsRecorded);
                break;
            case UIAllCategoryTab.Furniture:
                Furniture furniture = BlueprintStorage.Instance.Tables.Furniture[data.RefID];
                (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Collection") as TooltipCollection).UpdateView(slot.transform, furniture.L10N().ExtName, this.data.IsRecorded);
                break;
            // Field items are looked up in the Artifact table, while their icon comes from the
            // field decoration icons.
            case UIAllCategoryTab.Field:
                Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[data.RefID];
                (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Collection") as TooltipCollection).UpdateView(slot.transform, artifact.L10N().ExtName, this.data.IsRecorded);
                break;
            default:
                break;
        }
    }

    public void HideTooltip()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Collection");
    }

    public void OnPressItemSlot()
    {
    }

    public void OnReleaseItemSlot()
    {
    }

    public void OnDragOutItemSlot()
    {
    }

	public void OnClickItemSlot()
    {
    }
}

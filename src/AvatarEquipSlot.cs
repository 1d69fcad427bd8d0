/*
 * Draws one cell of the avatar equip list, either a clothing item or a take-off entry, and routes
 * its clicks to the avatar equip widget. UpdateData picks the take-off view when any take-off flag
 * is set; otherwise UpdateView shows the item, its equip marker and a new badge. UpdateNewIcon
 * caches the list of new item IDs for the item's socket in newList, and OnClick relies on that
 * cached list to clear the badge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class AvatarEquipSlot : UIReuseScrollViewCell
{
    public UITexture iconTexture;
    public UILabel itemCount;
    
    private EquipCellData equipCellData;
    
    public int itemRefId;
    public int index;

    /// <summary>
    /// Set by UpdateNewIcon, so it is null until an item view has been drawn.
    /// </summary>
    private List<int> newList;

    public EquipCellData GetData()
    {
        return equipCellData;
    }

    public override void UpdateData(IReuseCellData cellData)
    {
        this.equipCellData = cellData as EquipCellData;
        index = equipCellData.Index;

        // Any take-off flag wins over the item data, which may then be null.
        if(equipCellData.TakeOffBodyAcc || equipCellData.TakeOffHeadAcc || equipCellData.TakeOffBody)
        {
            UpdateTakeOffView();
        }
        else
        {
            UpdateView(this.equipCellData.Data);
        }
    }

    void UpdateView(QuavaRix.ClothBagItem data)
    {
        transform.FindChild("Child").gameObject.SetActive(true);
        transform.FindChild("TakeOff").gameObject.SetActive(false);

        var child = transform.Find("Child");
			
		itemRefId = data.EquipmentRef;
		iconTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureById(itemRefId);

		if (data.ItemCount > 1)
		{
			itemCount.text = data.ItemCount.ToString();
		}
		else
		{
			itemCount.text = string.Empty;
		}

        // Markers are exclusive with priority IsEquipped, then AvatarEquipped, then
        // MannequinEquipped; a cell with none set shows none.
        if(equipCellData.IsEquipped)
        {
            child.Find("Check").gameObject.SetActive(true);
            child.Find("AvatarEquipped").gameObject.SetActive(false);
            child.Find("MannequinEquipped").gameObject.SetActive(false);
        }
        else if(equipCellData.AvatarEquipped)
        {
            child.Find("Check").gameObject.SetActive(false);
            child.Find("AvatarEquipped").gameObject.SetActive(true);
            child.Find("MannequinEquipped").gameObject.SetActive(false);
        }
        else if(equipCellData.MannequinEquipped)
        {
            child.Find("Check").gameObject.SetActive(false);
            child.Find("AvatarEquipped").gameObject.SetActive(false);
            child.Find("MannequinEquipped").gameObject.SetActive(true);
        }
        else
        {
            child.Find("Check").gameObject.SetActive(false);
            child.Find("AvatarEquipped").gameObject.SetActive(false);
            child.Find("MannequinEquipped").gameObject.SetActive(false);
        }        

        UpdateNewIcon();

        // The grade marker is hidden for every item.
        child.Find("Grade").gameObject.SetActive(false);
    }

    void UpdateNewIcon()
    {
        // Body selects the body cloth list, HeadAcc the head accessory list, and every other
        // socket the body accessory list.
        Equipment equipRef = BlueprintStorage.Instance.Tables.Equipment[itemRefId];

        if(equipRef.Socket == Socket.Body)
        {
            newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>
                (PlayerLocalData.Key.List_NewBodyCloth);
        }
        else if(equipRef.Socket == Socket.HeadAcc)
        {
            newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>
                (PlayerLocalData.Key.List_NewHeadAcc);
        }
        else
        {
            newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>
                (PlayerLocalData.Key.List_NewBodyAcc);
        }

        // The badge shows only when the stored list exists and holds this item.
        transform.Find("Child/New").gameObject.SetActive(newList != null && newList.Contains(itemRefId));
    }

    public void UpdateTakeOffView()
    {
        transform.FindChild("TakeOff").gameObject.SetActive(true);
        transform.FindChild("Child").gameObject.SetActive(false);
    }

    public void OnClick()
    {
        // Take-off flags are checked head accessory first, then body accessory, then body; those
        // clicks reach the widget found among this cell's parents.
        if(equipCellData.TakeOffHeadAcc)
        {
            GetComponentInParent<AvatarEquipWidget>().OnTakeOffHeadAcc(this.gameObject);
        }
        else if(equipCellData.TakeOffBodyAcc)
        {
            GetComponentInParent<AvatarEquipWidget>().OnTakeOffBodyAcc(this.gameObject);
        }
        else if(equipCellData.TakeOffBody)
        {
            GetComponentInParent<AvatarEquipWidget>().OnTakeOffBody(this.gameObject);
        }
        else
        {
            // The first click on a new item removes it from the list and writes the list back
            // under the same socket key, so the badge does not return.
            if(newList != null && newList.Contains(itemRefId))
            {
                newList.Remove(itemRefId);
                
                Equipment equipRef = BlueprintStorage.Instance.Tables.Equipment[itemRefId];
                if(equipRef.Socket == Socket.Body)
                {
                    ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>
                        (PlayerLocalData.Key.List_NewBodyCloth, newList);
                }
                else if(equipRef.Socket == Socket.HeadAcc)
                {
                    ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>
                        (PlayerLocalData.Key.List_NewHeadAcc, newList);
                }
                else
                {
                    ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>
                        (PlayerLocalData.Key.List_NewBodyAcc, newList);
                }
            }

            UpdateNewIcon();

            // Item clicks go through the widget manager instead of the parent lookup used for
            // take-off entries.
            var widget = ManagerBase<WidgetManager>.Instance.GetWidget<AvatarEquipWidget>("Avatar Equip Widget");
    
            if(widget != null)
            {
                widget.OnClickItemSlot(gameObject);
            }
        }
    }
}

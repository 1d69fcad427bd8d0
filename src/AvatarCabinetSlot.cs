/*
 * A reusable scroll-view cell that shows one closet cabinet item: its icon, its count, and a "New"
 * badge. The scroll view passes cell data to UpdateData, and UpdateView then picks the empty or
 * the filled look. UpdateNewIcon loads the "new items" id list from local player data, using a key
 * chosen by the equipment socket, and keeps it in newList. MoveBag removes the item from that
 * cached list, saves it back under the same key, hides the badge, and passes itemRefId to the
 * Closet Cabinet Widget. Dropping the cell on a cloth slot or on BagFrame calls MoveBag.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class AvatarCabinetSlot : UIReuseScrollViewCell
{

	public UITexture iconTexture;
	public UILabel itemCount;
	#region Data
	private ClosetCabinetItemData equipCellData;
	public int itemRefId;

	public int index;

	public bool waitForTooltip = false;
	#endregion

	List<int> newList;
	Transform viewT;

	public ClosetCabinetItemData GetData()
	{
		return equipCellData;
	}

	public override void UpdateData(IReuseCellData cellData)
	{
		// Expects a ClosetCabinetItemData, because its Index is read right away.
		equipCellData = cellData as ClosetCabinetItemData;
		index = equipCellData.Index;
		UpdateView();
	}

	private void UpdateView()
	{
		viewT = transform.Find("Frame/Deco");

        // An empty cell hides the decoration and the icon and makes the frame fully transparent.
        if (equipCellData.Data == null)
        {
            viewT.gameObject.SetActive(false);
            iconTexture.gameObject.SetActive(false);
            transform.FindChild("Frame").GetComponent<UISprite>().alpha = 0;
            transform.FindChild("Frame").GetComponent<UISprite>().spriteName = "StitchBoxBrown";
        }
        else
        {
            viewT.gameObject.SetActive(true);
            iconTexture.gameObject.SetActive(true);
            itemRefId = equipCellData.Data.EquipmentRef;
            iconTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureById(itemRefId);
            // A count appears only above 1: a count of 3 shows "3", and a count of 1 shows
            // nothing.
            if (equipCellData.Data.ItemCount > 1)
            {
                itemCount.text = equipCellData.Data.ItemCount.ToString();
            }
            else
            {
                itemCount.text = string.Empty;
            }
            transform.FindChild("Frame").GetComponent<UISprite>().alpha = 1;
            // Must run after itemRefId and viewT are set above, because UpdateNewIcon reads both.
            UpdateNewIcon();
        }
    }
	public void DragEnd(GameObject obj)
	{
		if (null == obj)
		{
			return;
		}

		AvatarClothSlot slot = obj.GetComponent<AvatarClothSlot>();
		// Dropping the cell on a cloth slot or on the object named BagFrame counts as moving it to
		// the bag.
		if (null != slot || obj.name.Equals("BagFrame"))
		{
			MoveBag();
		}
	}
	void UpdateNewIcon()
	{
		Equipment equip = BlueprintStorage.Instance.Tables.Equipment[itemRefId];
		// Body uses List_NewBodyCloth, HeadAcc uses List_NewHeadAcc, and any other socket uses
		// List_NewBodyAcc. MoveBag must keep the same mapping when it saves.
		if (equip.Socket == Socket.Body)
		{
			newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth);
		}
		else if (equip.Socket == Socket.HeadAcc)
		{
			newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc);
		}
		else
		{
			newList = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc);
		}
		// The badge shows only when the list loaded and contains this item.
		viewT.Find("New").gameObject.SetActive(null != newList && newList.Contains(itemRefId));
	}
	/// <summary>
	/// Press shows the shared equipment tooltip for this item, and release hides it by the same
	/// widget name.
	/// </summary>
	public void OnPressItemSlot()
	{
		TooltipEquipment aTooltip = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Equipment") as TooltipEquipment;
		aTooltip.UpdateView(itemRefId, transform);
	}
	public void OnReleaseItemSlot()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");
	}

    public void MoveBag()
    {
		// Empty cells do nothing.
		if (equipCellData.Data == null) { return; }
		// Uses the list cached by the last UpdateNewIcon call, so the saved list reflects that
		// load with this id removed.
		if (null != newList && newList.Contains(itemRefId))
		{
			newList.Remove(itemRefId);
			Equipment equip = BlueprintStorage.Instance.Tables.Equipment[itemRefId];
			if (equip.Socket == Socket.Body)
			{
				ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyCloth, newList);
			}
			else if (equip.Socket == Socket.HeadAcc)
			{
				ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewHeadAcc, newList);
			}
			else
			{
				ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyAcc, newList);
			}
		}
		viewT.Find("New").gameObject.SetActive(false);

        ClosetCabinetWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<ClosetCabinetWidget>("Closet Cabinet Widget");
        // The cabinet widget may not be present, and then only the badge state changes.
        if (null != widget)
        {
            widget.OnClickCabinetItem(itemRefId);
        }
    }
}

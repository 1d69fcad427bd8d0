/*
 * One reward icon slot in a level up list. SetSlotItem shows the slot, chooses an icon loader by
 * the reward's open type and shows a count. The press handlers open a tooltip for that reward
 * while it is held, and UpdateView links the slot's drag area to the list's scroll view so
 * dragging a slot scrolls the list. OnPressSlot reads the RewardOpenSlot saved by SetSlotItem, so
 * SetSlotItem must run before the slot is pressed.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using UnityEngine;

public class LevelUpSlot : MonoBehaviour 
{
    public UITexture itemTexture;
    public UILabel count;
    public UISprite grade;

    /// <summary>
    /// Reward data kept from SetSlotItem for the press handler.
    /// </summary>
    private RewardOpenSlot slotInfo;

	public void UpdateView(UIScrollView scrollView)
	{
		transform.FindChild("Child").GetComponent<UIDragScrollView>().scrollView = scrollView;
	}

	public void SetSlotItem(int level,RewardOpenSlot slotInfo)
	{
		gameObject.SetActive(true);
		grade.gameObject.SetActive(false);

		this.slotInfo = slotInfo;

		// At level 6 the bundle number is set to -1 before any icon lookup below uses it.
		if (level == 6)
		{
			slotInfo.bundleNumber = -1;
		}

		// Only equipment sets the grade sprite hidden above, from the grade in its Equipment table
		// row. Ranch and farm share the prop icon, and any other unlisted type uses the item icon
		// by name.
		switch (slotInfo.slotType)
		{
		case LevelUpWidget.REWARD_OPEN_TYPE.EQUIPMENT:
			var equipTable = BlueprintStorage.Instance.Tables.Equipment;
			Equipment equipData =  equipTable[slotInfo.refId];
			GUIUtil.SetEquipmentGrade(grade,equipData.Grade);
			itemTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureByName(slotInfo.bundleNumber,slotInfo.resourceName);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FURNITURE:
			itemTexture.mainTexture = ResourceHelper.GetFurnitureIconTextureByName(slotInfo.bundleNumber,slotInfo.resourceName);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.RANCH:
       		case LevelUpWidget.REWARD_OPEN_TYPE.FARM:
			itemTexture.mainTexture = ResourceHelper.GetPropIconTextureByName(slotInfo.bundleNumber,slotInfo.resourceName);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FIELDPROP:
			itemTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(slotInfo.bundleNumber,slotInfo.resourceName);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FACTORY:
			itemTexture.mainTexture = ResourceHelper.GetFactoryIconTextureByName(slotInfo.bundleNumber,slotInfo.resourceName);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.DWELLERTICKET:
			itemTexture.mainTexture = ResourceHelper.GetNpcIconTexture(slotInfo.resourceName);
			break;
		default:
			itemTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(slotInfo.resourceName);
			break;
		}

		// A count of 0 leaves the label empty; a count of 3 shows "+ 3".
		if (slotInfo.count == 0)
		{
			count.text = string.Empty;
		}
		else
		{ 
			count.text = "+ " + slotInfo.count.ToString();
		}
	}

	public void OnPressSlot()
	{
		// 있으면 숨기고
		if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
		{
			ManagerBase<WidgetManager>.Instance.HideWidget ("Tooltip Storage Item");
		}

		// Each listed type opens its own tooltip widget for the reward's refId, anchored to this
		// slot; the default case shows nothing.
		switch (slotInfo.slotType)
		{
		case LevelUpWidget.REWARD_OPEN_TYPE.STUFF:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(slotInfo.refId, transform, StorageType.Stuff,false);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FURNITURE:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(slotInfo.refId, transform, StorageType.Furniture,false);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.EQUIPMENT:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Equipment") as TooltipEquipment).UpdateView(slotInfo.refId, transform, TooltipEquipment.ActionMode.None, false);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FACTORY:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(slotInfo.refId, transform, IdentifierType.Factory, true);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.RANCH:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(slotInfo.refId, transform, IdentifierType.Ranch, true);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FARM:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(slotInfo.refId, transform, IdentifierType.Farm, true);
			break;
		case LevelUpWidget.REWARD_OPEN_TYPE.FIELDPROP:
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(slotInfo.refId, transform, IdentifierType.FieldDeco, true);
			break;
                    case LevelUpWidget.REWARD_OPEN_TYPE.DWELLERTICKET:
                    case LevelUpWidget.REWARD_OPEN_TYPE.NORMALTICKET:
                        (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(slotInfo.refId, transform, StorageType.Ticket, false);
                        break;

                    default:
			break;
		}
	}

	/// <summary>
	/// Hides the prop action and equipment tooltips on release; a storage item tooltip stays open
	/// until the next press hides it.
	/// </summary>
	public void OnReleaseSlot()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");
	}
}

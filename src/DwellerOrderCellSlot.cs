/*
 * Draws one cell of a dweller's order row as locked, empty or holding an item, and handles presses
 * on it. SetCellSlot picks the state from the cell index against the dweller's order slot count
 * and from orderdRefId. In reward mode orderdRefId is a reward table ID; otherwise it is a stuff
 * ID. A press shows the lock tooltip at once, or after a half-second hold a tooltip that matches
 * the item type; release cancels the wait and hides tooltips. A click on a filled, unlocked cell
 * asks an open supply widget to remove that order.
 */
using UnityEngine;
using System.Collections;

public class DwellerOrderCellSlot : MonoBehaviour
{
	bool isLock;
	/// <summary>
	/// 0 means the cell is empty.
	/// </summary>
	int orderdRefId;

	bool waitForTooltip = false;
	bool isRewardMode;

	public void SetCellSlot(int index, int orderdRefId, QuavaRix.Blueprint.Dweller dwellerRef, bool isRewardMode)
	{
		this.orderdRefId = orderdRefId;
		// Index is zero-based. With DwellerOrderSlotCount 3, cells 0 to 2 are open and cells 3 and
		// up are locked.
		this.isLock = dwellerRef.DwellerOrderSlotCount <= index;
		this.isRewardMode = isRewardMode;

		// Locked cells 0 to 2 show the Dweller_OrderLockA text, and locked cells 3 and 4 show the
		// Dweller_OrderLockS text. A locked cell at index 5 or more falls to the else branch and
		// is drawn like an open one, while isLock still governs presses and clicks.
		if (isLock && index < 3)
		{
			transform.Find("On").gameObject.SetActive(false);
			transform.Find("Off").gameObject.SetActive(true);

			transform.Find("Off/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_OrderLockA");
		}
		else if (isLock && index < 5)
		{
			transform.Find("On").gameObject.SetActive(false);
			transform.Find("Off").gameObject.SetActive(true);

			transform.Find("Off/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_OrderLockS");
		}
		else
		{
			// An open cell with no order shows the Supply placeholder instead of an item.
			if (orderdRefId == 0)
			{
				transform.Find("On").gameObject.SetActive(true);
				transform.Find("Off").gameObject.SetActive(false);

				transform.Find("On/Item").gameObject.SetActive(false);
				transform.Find("On/Supply").gameObject.SetActive(true);
			}
			else
			{
				transform.Find("On").gameObject.SetActive(true);
				transform.Find("Off").gameObject.SetActive(false);

				transform.Find("On/Supply").gameObject.SetActive(false);
				transform.Find("On/Item").gameObject.SetActive(true);

				UITexture icon = transform.Find("On/Item/Icon").GetComponent<UITexture>();
				if (isRewardMode)
				{
					// Reward mode shows the reward quantity and picks the icon source by reward
					// type. An unlisted type leaves the icon texture as it was.
					QuavaRix.Blueprint.DwellerOrderReward reward = BlueprintStorage.Instance.Tables.DwellerOrderReward[orderdRefId];
					transform.Find("On/Item/Count").GetComponent<UILabel>().text = reward.Qty.ToString();

					if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Ticket)
					{
						icon.mainTexture = ResourceHelper.GetTicketIconTextureById(reward.RewardItemId);
					}
					else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Stuff)
					{
						QuavaRix.Blueprint.Stuff targetStuff = BlueprintStorage.Instance.Tables.Stuff[reward.RewardItemId];
						icon.mainTexture = ResourceHelper.GetItemIconTextureByName(targetStuff.Name);
					}							
					else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Artifact)
					{
						QuavaRix.Blueprint.Artifact targetArtifact = BlueprintStorage.Instance.Tables.Artifact[reward.RewardItemId];
						icon.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(targetArtifact.BundleNumber, targetArtifact.Exterior);
					}
					else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Equipment)
					{
						QuavaRix.Blueprint.Equipment targetEquipment = BlueprintStorage.Instance.Tables.Equipment[reward.RewardItemId];
						icon.mainTexture = ResourceHelper.GetEquipmentIconTextureByName(targetEquipment.BundleNumber, targetEquipment.Name);
						GUIUtil.SetEquipmentGrade(transform.Find("Child/Grade").GetComponent<UISprite>(), targetEquipment.Grade);
					}
					else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Furniture)
					{
						QuavaRix.Blueprint.Furniture targetFurniture = BlueprintStorage.Instance.Tables.Furniture[reward.RewardItemId];
						icon.mainTexture = ResourceHelper.GetFurnitureIconTextureByName(targetFurniture.BundleNumber, targetFurniture.Name);
					}
				}
				else
				{
					// Outside reward mode the ID is a stuff item and the count is fixed at 1.
					icon.mainTexture = ResourceHelper.GetStuffIconTextureById(orderdRefId);
					transform.Find("On/Item/Count").GetComponent<UILabel>().text = "1";
				}
			}
		}
	}

	public void OnPressSlot()
	{
		// Locked cells show the grade tooltip at once, empty open cells show nothing, and filled
		// cells wait for a hold.
		if (isLock)
		{
			Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message");
			TooltipMessage tooltipMessage = widget as TooltipMessage;
			tooltipMessage.UpdateView("Dweller_Order_Tooltip_Grade", transform, 0f);
		}
		else
		{
			if (orderdRefId == 0)
			{
				return;
			}

			StartCoroutine(WaitForTooltipOpen());
		}
	}

	private IEnumerator WaitForTooltipOpen()
	{
		waitForTooltip = true;
		float current = Time.realtimeSinceStartup;

		// Real time keeps the 0.5 s hold independent of Time.timeScale. OnReleaseSlot clears
		// waitForTooltip to end the wait early.
		while ((current + 0.5f) > Time.realtimeSinceStartup)
		{
			if (!waitForTooltip)
			{
				yield break;
			}

			yield return null;
		}
			
		// Artifacts use the prop action tooltip with the FieldDeco identifier type, and equipment
		// uses the equipment tooltip. Furniture, stuff and tickets use the storage item tooltip
		// with the matching StorageType.
		if (orderdRefId != 0)
		{
			if (isRewardMode)
			{
				QuavaRix.Blueprint.DwellerOrderReward reward = BlueprintStorage.Instance.Tables.DwellerOrderReward[orderdRefId];
				if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Artifact)
				{
					Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action");

					TooltipPropAction tooltipPropAction = widget as TooltipPropAction;
					tooltipPropAction.UpdateView(reward.RewardItemId, transform, IdentifierType.FieldDeco, true, 0f);
				} else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Furniture)
				{
					Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
					
					TooltipStorageItem tooltipStorageItem = widget as TooltipStorageItem;
					tooltipStorageItem.UpdateView(reward.RewardItemId, transform, StorageType.Furniture, false);
				}
				else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Stuff)
				{
					Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
					
					TooltipStorageItem tooltipStorageItem = widget as TooltipStorageItem;
					tooltipStorageItem.UpdateView(reward.RewardItemId, transform, StorageType.Stuff, false);
				}
				else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Ticket)
				{
					Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
					
					TooltipStorageItem tooltipStorageItem = widget as TooltipStorageItem;
					tooltipStorageItem.UpdateView(reward.RewardItemId, transform, StorageType.Ticket, false);
				}
				else if (reward.RewardItemType == QuavaRix.Blueprint.DwellerOrderRewardType.Equipment)
				{
					Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Equipment");
					
					TooltipEquipment tooltipEquipment = widget as TooltipEquipment;
					tooltipEquipment.UpdateView(reward.RewardItemId, transform, TooltipEquipment.ActionMode.None, false);
				}
			}
			else
			{
				// Outside reward mode the ID is always shown as stuff.
				Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
				
				TooltipStorageItem tooltipStorageItem = widget as TooltipStorageItem;
				tooltipStorageItem.UpdateView(orderdRefId, transform, StorageType.Stuff, false);
			}
		}

		waitForTooltip = false;
	}

	public void OnReleaseSlot()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");

		waitForTooltip = false;
	}

	public void OnClickSlot()
	{
		if (isLock)
		{
			return;
		}

		if (orderdRefId == 0)
		{
			return;
		}

		// Nothing happens if the supply widget is not found.
		DwellerOrderSupplyWidget supplyWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
		if (supplyWidget != null)
		{
			supplyWidget.RemoveDwellerOrder(orderdRefId);
		}
	}
}

/*
 * Shows one supply box of a dweller mission as a slot that is either closed or open with a
 * delivered/required count. SetItemSlot must be called first: it stores the box, its number and
 * the mission context that onClickItem hands to the supply widget. Holding the slot for half a
 * second shows an item tooltip, and release or drag-out cancels the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DwellerMissionItemSlot : MonoBehaviour {
	QuavaRix.MaterialItem box;
	short remainedCount;
	int boxNo;
	int dwellerGroupId;
	int missionNo;

	Texture texture;

	bool isClosed;

	bool waitForTooltip = false;

	/// <summary>
	/// set item on slot
	/// </summary>
	public void SetItemSlot(UIScrollView scrollView, QuavaRix.MaterialItem box, QuavaRix.DwellerMissionBox myBox, int boxNo, int dwellerGroupId, int missionNo) {
		this.box = box;
		// With no player box record nothing has been delivered yet, so the remaining count equals
		// the full required count.
		this.remainedCount = myBox != null ? myBox.RemainCount : box.Count;
		this.boxNo = boxNo;
		this.missionNo = missionNo;
		this.dwellerGroupId = dwellerGroupId;

		Transform frame = transform.FindChild("Frame");
		frame.GetComponent<UIDragScrollView>().scrollView = scrollView;

		isClosed = myBox != null && myBox.BoxState == QuavaRix.MissionBoxState.Closed;

		if(isClosed) {
			transform.FindChild("Open").gameObject.SetActive(false);

			Transform close = transform.FindChild("Close");
			close.gameObject.SetActive(true);
		} else {
			transform.FindChild("Close").gameObject.SetActive(false);

			Transform open = transform.FindChild("Open");
			open.gameObject.SetActive(true);

			texture = ResourceHelper.GetStuffIconTextureById(box.ItemRef);

			bool isCompleted = remainedCount == 0;

			open.FindChild("Icon").GetComponent<UITexture>().mainTexture = texture;
			UILabel countLabel = open.FindChild("Count").GetComponent<UILabel>();
			// Shows delivered over required. For example, Count 5 with 2 remaining reads 3/5 in
			// red, and 0 remaining reads 5/5 in white.
			countLabel.text = (box.Count - remainedCount).ToString() + "/" + box.Count;
			countLabel.color = isCompleted ? Color.white : Color.red;
		}
	}


	/// <summary>
	/// Raises the click item event.
	/// </summary>
	public void onClickItem() {
		// Taps are ignored on closed boxes and on slots set up with no dweller group or no player
		// mission (missionNo 0).
		if(isClosed || dwellerGroupId == 0 || missionNo == 0) {
			return;
		}

		Widget slotWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Supply Widget");
		DwellerSupplyWidget widget = slotWidget.GetComponent<DwellerSupplyWidget>();
		widget.box = box;
		widget.boxNo = boxNo;
		widget.itemTexture = texture;
		widget.missionNo = missionNo;
	}

	#region method | showing tooltip
	public void OnPressSlot(GameObject slot) {
		StartCoroutine(WaitForTooltipOpen(slot.transform));
	}

	private IEnumerator WaitForTooltipOpen(Transform target) {
		waitForTooltip = true;
		float current = Time.realtimeSinceStartup;
		
		// Real time keeps the 0.5 s hold independent of Time.timeScale. Release or drag-out clears
		// waitForTooltip, which ends the wait without showing anything.
		while((current + 0.5f) > Time.realtimeSinceStartup) {
			if(!waitForTooltip) {
				yield break;
			}

			yield return null;
		}

		if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item")) {
			ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
		}
		Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
		TooltipStorageItem tooltip = widget as TooltipStorageItem;
		tooltip.UpdateView(box.ItemRef, transform, StorageType.Stuff, true);

		waitForTooltip = false;
	}
	
	public void OnReleaseSlot(GameObject slot) {
		waitForTooltip = false;
	}
	
	public void OnDragOutSlot(GameObject slot) {
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
		waitForTooltip = false;
	}	
	#endregion
}

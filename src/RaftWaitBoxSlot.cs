/*
 * Holds a raft column and, on click, shows the shared storage tooltip for that column's item as a
 * Stuff entry. HideToolTip closes that tooltip.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;

public class RaftWaitBoxSlot : MonoBehaviour {
	public RaftColumn column;
	
	public void UpdateSlot(RaftColumn column) {
		this.column = column;
	}
	
	
	public void OnClickSlot(GameObject slot) {
		
		// Slots with no column yet ignore clicks.
		if(column == null)
		{
			return;
		}
		// An already open tooltip is hidden first, so it is shown again anchored to this slot.
		if(ManagerBase<WidgetManager>.Instance.IsWidgetActive ("Tooltip Storage Item"))
		{
			ManagerBase<WidgetManager>.Instance.HideWidget ("Tooltip Storage Item");
		}
		TooltipStorageItem widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem;
		widget.UpdateView(column.ItemRef, transform, StorageType.Stuff, true);
		
	}
	
	
	
	IEnumerator SetHideTimer() {
		yield return new WaitForSeconds(1.0f);
		HideToolTip();
	}
	public void HideToolTip() {
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
	}
}

/*
 * Shows one reward entry in the reusable scroll grid. The grid hands the slot a
 * DragonBoatCellData, and its item reference picks the icon texture. Press, release and drag-out
 * events show or hide the shared storage-item tooltip, which is anchored to this slot.
 */
using System.Collections;
using UnityEngine;

public class DragonBoatRewardSlot : UIReuseScrollViewCell
{
	public DragonBoatCellData data;

	bool waitForTooltip;

	bool isEnableTouch;

	public override void UpdateData ( IReuseCellData cellData )
	{
		// Expects a DragonBoatCellData, because UpdateView reads RefID from the result right away.
		data = cellData as DragonBoatCellData;

		UpdateView ();
	}

	void UpdateView ()
	{
		transform.Find ( "Child/Icon" ).GetComponent< UITexture > ().mainTexture = ResourceHelper.GetStuffIconTextureById ( data.RefID );
	}

	public void OnPressItemSlot ()
	{
		// The tooltip opens at once on press, placed against this slot's transform. Release and
		// drag-out both hide it by the same widget name.
		var widget = ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip Storage Item" ) as TooltipStorageItem;

		widget.UpdateView ( data.RefID, this.transform, StorageType.Stuff );
	}

	public void OnReleaseItemSlot ()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget ( "Tooltip Storage Item" );
	}

	public void OnDragOutItemSlot ()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget ( "Tooltip Storage Item" );
	}

	IEnumerator WaitForTooltipOpen ()
	{
		waitForTooltip = true;

		var currTime = Time.realtimeSinceStartup;

		while ( ( currTime + 0.5f ) > Time.realtimeSinceStartup )
		{
			if ( !waitForTooltip )
				yield break;

			yield return null;
		}

		var widget = ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip Storage Item" ) as TooltipStorageItem;

		widget.UpdateView ( data.RefID, this.transform, StorageType.Stuff );

		waitForTooltip = false;
	}
}

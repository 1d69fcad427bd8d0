/*
 * Drives the package tooltip. While the player is outside their own town, a coroutine enables the
 * write button once per real-time second. OnClickWrite closes the tooltip and picks an alert, the
 * package writer or the guide widget. The backscreen shown on expand is removed on shrink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HudtipPackage : PopupBaseTooltip
{
	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}
	
	protected override void OnBeginExpand()
	{
		var panel = NGUITools.FindInParents<UIPanel>(gameObject);
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(panel, GOAction.New(this.gameObject).OnLive(() => { Hide(); }), false, true);
	}

	protected override void OnBeginShrink()
	{
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnUpdateView()
	{
		StartCoroutine(this.UpdatePackage());
	}

	IEnumerator UpdatePackage()
	{
		// The loop ends once the player is in their own town, and the button keeps the state it
		// was last given.
		while (!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			if (!ManagerBase<DataManager>.Instance.IsInMyTown())
			{
				var writeButton = viewTransform.Find("Frame/WriteButton");
				writeButton.GetComponent<TButtonEnabler>().enableButton = true;
			}
			yield return new WaitForSecondsRealtime(1f);
		}
	}

	public void OnClickWrite()
	{
		// Hidden first, so every branch below leaves the tooltip closed.
		Hide();

		// 실외가 아님
		if (!ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_CannotDropPackageInBuilding");
			return;
		}

		// 선물 놓을 수 있는지 알아본다.
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Grid playerGrid = player.currentGrid;
		// A usable cell must exist, have the Droppable attribute and have no occupant.
		if (playerGrid != null && playerGrid.TestGridAttribute(GridAttributes.Droppable) && !playerGrid.HasOccupant())
		{
			// 놓을 수 있다.
			// 택배를 너무 많이 가지고있다.
			if (ManagerBase<DataManager>.Instance.GetPackageCount() >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PackageCountMax))
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "HudParcel_Warning_Full");
			else
				ManagerBase<UIManager>.Instance.ChangeToGUIView<PackageWidget>("Package Widget", GUIViewOption.Default,
					(PackageWidget widget) =>
					{
						widget.SetWriteMode();
					}
				);
		}
		else
		{
			// The package limit is also checked when the cell is unusable, so a player who is full
			// gets the alert rather than the guide.
			if (ManagerBase<DataManager>.Instance.GetPackageCount() >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PackageCountMax))
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "HudParcel_Warning_Full");
			else
			{
				// 놓을 수 없다.
				ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget", GUIViewOption.Default,
					(LetterGuideWidget widget) =>
					{
						widget.SetMode(UILetterType.Package);
					}
				);
			}
		}
	}
}

/*
 * Drives the rose (posy) gift tooltip. While the player is outside their own town, a coroutine
 * enables the gift button once per real-time second. OnClickGift closes the tooltip, stops indoors
 * with an alert, then checks the player's cell and the posy limit. Depending on the result it
 * opens the Rose Gift widget, a full alert or the guide widget in Posy mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HudtipRose : PopupBaseTooltip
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
		StartCoroutine(this.UpdateRose());
	}

	IEnumerator UpdateRose()
	{
		// Stops as soon as the player is in their own town; the button keeps its last state.
		while (!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			// 우리집이 아닌 경우는 항상 활성화
			if (!ManagerBase<DataManager>.Instance.IsInMyTown())
			{
				Transform writeButton = viewTransform.Find("Frame/Button");
				writeButton.GetComponent<TButtonEnabler>().enableButton = true;
			}
			yield return new WaitForSecondsRealtime(1f);
		}
	}

	public void OnClickGift()
	{
		// Every path through this method leaves the tooltip hidden.
		Hide();

		if (!ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "RoseGift_Warning_2");
			return;
		}

		// 선물 놓을 수 있는지 알아본다.
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Grid playerGrid = player.currentGrid;
		// Placing needs an existing, Droppable, unoccupied cell under the player.
		if (playerGrid != null && playerGrid.TestGridAttribute(GridAttributes.Droppable) && !playerGrid.HasOccupant())
		{
			// 놓을 수 있다.
			// 포시를 너무 많이 가지고있다.
			if (ManagerBase<DataManager>.Instance.GetPosiesCount() >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PosyCountMax))
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "RoseGift_Warning_Full");
			else
				ManagerBase<UIManager>.Instance.ChangeToGUIView<RoseGiftWidget>("Rose Gift Widget", GUIViewOption.Default,
					(RoseGiftWidget widget) =>
					{
						widget.SetWriteMode();
					}
				);
		}
		else
		{
			// The posy limit is checked on both branches, so a full player sees the alert whether
			// or not the cell is usable.
			if (ManagerBase<DataManager>.Instance.GetPosiesCount() >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PosyCountMax))
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "RoseGift_Warning_Full");
			else
			{
				// 놓을 수 없다.
				ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget", GUIViewOption.Default,
					(LetterGuideWidget widget) =>
					{
						// Posy mode makes the guide's walk-to-cell action open the Rose Gift
						// widget.
						widget.SetMode(UILetterType.Posy);
					}
				);
			}
		}
	}
}

/*
 * Shows the current time order: up to four supply boxes with owned and required counts, the
 * equipment and furniture reward, fame, an expiry timer and the requesting NPC. Clicking a box
 * opens a tooltip whose buttons lead to supplying, a crystal payment or a shortcut, depending on
 * whether the avatar holds enough of the item. isRequestLock is set when a supply starts and
 * cleared only by the next UpdateView. While it is set, it blocks closing, box clicks, supplying
 * and payments. Box handlers receive the box's grid GameObject, whose name "1" to "4" is parsed
 * back into a box number.
 */
using System;
using Core;

using UnityEngine;

public class TimeOrderSupplyWidget : PopupBaseType1
{
	public Transform actions;
	public Transform reward;
	public Transform tooltip;
	public TTimer timer;
	public UILabel title;
	public UITexture npcView;

	private bool isRequestLock;

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		UpdateView();
	}

	private void UpdateView()
	{
		isRequestLock = false;
		tooltip.gameObject.SetActive(false);

		var timeOrder = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		var timeOrderRef = BlueprintStorage.Instance.Tables.TimeOrder[timeOrder.TimeOrderRef];

		// The grid always has four slots, and slots beyond BoxList.Count are hidden. With two
		// boxes, only "1" and "2" show.
		for (int i = 0; i < 4; i++)
		{
			var t = actions.Find("Grid/" + (i + 1));
			t.gameObject.SetActive(i < timeOrder.BoxList.Count);
			
			var icon = t.Find("Icon");

			if (t.gameObject.activeSelf)
			{
				var box = timeOrder.BoxList[i];
				var itemRef = BlueprintStorage.Instance.Tables.Stuff[box.ItemRef];

				// Closed boxes show only the check mark, and their icon gets no click handler.
				icon.gameObject.SetActive(box.BoxState != QuavaRix.TimeOrderBoxState.Closed);
				t.Find("Check").gameObject.SetActive(box.BoxState == QuavaRix.TimeOrderBoxState.Closed);

				if (icon.gameObject.activeSelf)
				{
					icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(box.ItemRef);

					// Barn-type items are counted in the stuff storage and anything else in the
					// seed storage. OnClickBox repeats the same rule.
					var count = itemRef.Type == QuavaRix.Blueprint.StuffType.Barn ? ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(box.ItemRef) : ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(box.ItemRef);
					icon.Find("Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", count, box.ItemCount);
					// The count turns red when the avatar is short: 3 owned of 5 needed shows
					// "3/5" in red.
					icon.Find("Count").GetComponent<UILabel>().color = count < box.ItemCount ? Color.red : Color.white;

					var clickEvent = icon.Find("Box").GetComponent<UIEventTrigger>();
					var clickEventDel = new EventDelegate(this, "OnClickBox");
					clickEventDel.parameters[0] = new EventDelegate.Parameter() { obj = t, field = "gameObject" };
					// EventDelegate.Set replaces existing handlers, so repeated refreshes do not
					// stack calls. The parameter passes the slot's gameObject to OnClickBox.
					EventDelegate.Set(clickEvent.onClick, clickEventDel);
				}
			}
		}

		reward.Find("Item").GetComponent<TItemView>().SetItem(0, 0, 0, null, timeOrderRef.EquipmentReward, timeOrderRef.FurnitureReward, null, null, null);
		reward.Find("Fame/Value").GetComponent<UILabel>().text = timeOrderRef.Fame.ToNumberString();

		// The countdown runs to the order's ExpireAt.
		timer.StartTimer(timeOrder.ExpireAt);

		var npc = BlueprintStorage.Instance.Tables.Npc[timeOrderRef.NpcID];
		npcView.mainTexture = ResourceHelper.GetNpcIconTexture(npc.Name);
		title.text = timeOrderRef.L10N().Title;
	}

	public void OnClickClose()
	{
		if (isRequestLock)
			return;

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void OnClickBox(GameObject button)
	{
		if (isRequestLock)
			return;

		// The tooltip is placed 100 units to the left of the clicked box.
		tooltip.localPosition = button.transform.localPosition + new Vector3(-100, 0, 0);
		tooltip.gameObject.SetActive(true);

		short boxNo = short.Parse(button.name);
		var order = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		var timeOrderRef = BlueprintStorage.Instance.Tables.TimeOrder[order.TimeOrderRef];
		// The box name is a 1-based position, so "2" reads BoxList[1].
		var box = order.BoxList[boxNo - 1];
		var itemRef = BlueprintStorage.Instance.Tables.Stuff[box.ItemRef];
		var count = itemRef.Type == QuavaRix.Blueprint.StuffType.Barn ? ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(box.ItemRef) : ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(box.ItemRef);

		// With enough items, both tooltip buttons supply. When the avatar is short, Supply opens a
		// crystal payment and ShortCut runs a navigation shortcut.
		var funcName = count >= box.ItemCount ? "OnClickSupply" : "OnClickNotEnough";
		var clickEvent = tooltip.Find("Supply").GetComponent<UIEventTrigger>();
		var clickEventDel = new EventDelegate(this, funcName);
		clickEventDel.parameters[0] = new EventDelegate.Parameter() { obj = button, field = "gameObject" };
		EventDelegate.Set(clickEvent.onClick, clickEventDel);

		funcName = count >= box.ItemCount ? "OnClickSupply" : "OnClickShortCut";
		clickEvent = tooltip.Find("ShortCut").GetComponent<UIEventTrigger>();
		clickEventDel = new EventDelegate(this, funcName);
		clickEventDel.parameters[0] = new EventDelegate.Parameter() { obj = button, field = "gameObject" };
		EventDelegate.Set(clickEvent.onClick, clickEventDel);

		var label = tooltip.Find("Item/Count").GetComponent<UILabel>();
		label.color = count >= box.ItemCount ? Color.white : Color.red;
		label.text = string.Format("{0}/{1}", count, box.ItemCount);
		// Rewards scale with the box size: TimeOrderExp 3 and ItemCount 10 show 30.
		tooltip.Find("Reward/Exp/Text").GetComponent<UILabel>().text = (itemRef.TimeOrderExp * box.ItemCount).ToNumberString();
		tooltip.Find("Reward/Coin/Text").GetComponent<UILabel>().text = (itemRef.TimeOrderCoin * box.ItemCount).ToNumberString();
		tooltip.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_BoxLabel", itemRef.L10N().ExtName, box.ItemCount.ToString());
		tooltip.Find("Item/Label").GetComponent<UILabel>().text = itemRef.L10N().ExtName;
	}

	public void OnClickTooltip()
	{
		tooltip.gameObject.SetActive(false);
	}

	public void OnClickShortCut(GameObject button)
	{
		// The widget is closed first so the shortcut acts from the basic UI state.
		OnClickClose();

		int boxNo = int.Parse(button.name);
		var order = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		var box = order.BoxList[boxNo - 1];
		var shortcut = BlueprintStorage.Instance.Tables.QuestShortCutEventOrder[box.ItemRef];

		// Shortcuts are tried in order, and the && stops at the first one that returns true. A
		// later shortcut runs only when every earlier one fails.
		if (!ShortCutHelper.DoShortCut(shortcut.ShortCut1, shortcut.ShortCutParam1, false) &&
		    !ShortCutHelper.DoShortCut(shortcut.ShortCut2, shortcut.ShortCutParam2, false) &&
		    !ShortCutHelper.DoShortCut(shortcut.ShortCut3, shortcut.ShortCutParam3, false))
		{
			// When no shortcut applies and the player is not outdoors, an arrow points at the warp
			// instead.
			if(!ManagerBase<DataManager>.Instance.IsOutdoor())
				ShortCutHelper.ShowArrowAtWarp();
		}
	}

	public void OnClickSupply(GameObject button)
	{
		if (isRequestLock)
			return;
		short boxNo = short.Parse(button.name);

		// The lock is set before any state change, so repeated taps are ignored until the next
		// UpdateView.
		isRequestLock = true;
		var order = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		var timeOrderRef = BlueprintStorage.Instance.Tables.TimeOrder[order.TimeOrderRef];
		var npc = ManagerBase<NPCManager>.Instance.GetNPC(timeOrderRef.NpcID);

		if (npc != null && npc.gameObject.activeSelf)
		{
			// When the NPC exists and is active, the camera focuses on it and moves toward it. A
			// non-null transform in the callback opens a dialog prepared for this order and box. A
			// null transform falls back to the same NPC shortcut used when the NPC is absent.
			ManagerBase<UIManager>.Instance.ChangeState(new UIStateFocusTargetAndMoveTo(npc.transform, 1.5f, delegate(Transform obj) {
				if (obj != null)
				{
					ManagerBase<UIManager>.Instance.ChangeState(new UIStateDialog(null, npc.identity));
					var widget = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
					widget.SetEmptyView();
					widget.SetTimeOrder(ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder, boxNo);
				}
				else
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					ShortCutHelper.Npc(timeOrderRef.NpcID);
				}
			}, UIStateFocusTargetAndMoveTo.State.WaitForFocus));
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			ShortCutHelper.Npc(timeOrderRef.NpcID);
		}
	}

	public void OnClickNotEnough(GameObject button)
	{
		if (isRequestLock)
			return;
		
		short boxNo = short.Parse(button.name);

		var order = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		if (order == null)
			return;
		// Unlike the other handlers, this one matches on the BoxNo field rather than the list
		// position. It returns quietly when the order or the box is missing.
		var box = order.BoxList.Find(a => a.BoxNo == boxNo);
		if (box == null)
			return;

		// The payment popup gets this widget's panel depth, or 0 when there is no UIPanel.
		int depth = 0;
		var panel = GetComponent<UIPanel>();
		if (panel != null)
			depth = panel.depth;

		// Asks for a crystal payment covering the box's full required amount. On success, the
		// callback retries OnClickSupply with the same button.
		ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", new QuavaRix.MaterialItem() { ItemRef = box.ItemRef, Count = box.ItemCount }, 0, 0, GOAction.New(this.gameObject).OnLive(delegate
		{
			this.OnClickSupply(button);
		}), null, depth);
	}
}

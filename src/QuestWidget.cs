/*
 * Keeps a slide-out grid of quest slots in step with the QuestManager's quest, time-order and
 * event data. ResetLayout rebuilds the grid only when the manager's isUpdated flag is set, and it
 * clears that flag as it runs. During a rebuild, slot children are found by name and reused,
 * missing ones are created from the prefab, and leftovers are destroyed before the grid is
 * repositioned. RefreshDwellerIcon and RefreshTimeOrderIcon update a single slot in place. When a
 * slot's presence no longer matches the data, RefreshTimeOrderIcon sets isUpdated instead, so the
 * next RefreshView or OnEndExpand rebuilds the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Quest widget.
/// </summary>
public class QuestWidget : PopupBaseSlideH {
	public GameObject questSlotPrefab;
	/// <summary>
	/// Slot child names serve as lookup keys in ResetLayout. Event quest slots are named by their
	/// refId instead.
	/// </summary>
	public const string MainQuestSlot = "1Main";
	public const string SideQuestSlot = "2Side";
	public const string TimeOrderSlot = "3Time";
	[HideInInspector]
	public bool tutorialLock = false;
	#region WIDGET_EVENT
	protected override void Start() {
		base.Start();
		SetupViewTransform(transform.Find("Child"));
	}
	/// <summary>
	/// Repositions the grid before the slide-in, using whatever children exist at that moment.
	/// </summary>
	protected override void OnBeginExpand() {
		Transform slots = GOHelper.FindChild(view, "Slots").transform;
		slots.GetComponent<UIGrid>().Reposition();
	}
	protected override void OnUpdateView() {
		
	}
	/// <summary>
	/// A rebuild happens only if data changed while the widget was collapsed, because ResetLayout
	/// checks isUpdated.
	/// </summary>
	protected override void OnEndExpand() {
		ResetLayout();
	}
	#endregion
	public GameObject view;
	/// <summary>
	/// Rebuilds only while expanded and visible. Otherwise isUpdated stays set, and OnEndExpand
	/// applies the change later.
	/// </summary>
	public void RefreshView() {
		if (IsExpanded()) {
			if (viewTransform != null && viewTransform.gameObject.activeSelf) {
				ResetLayout();
			}
		}
	}
	/// <summary>
	/// Updates slot "0" in place. If that slot was never created, this does nothing.
	/// </summary>
	public void RefreshDwellerIcon() {
		Transform slots = GOHelper.FindChild(view, "Slots").transform;
		Transform slot = slots.FindChild("0");
		if(slot == null)
		{
			return;
		}
		UIScrollView scroll = slots.parent.GetComponent<UIScrollView>();
		slot.GetComponent<QuestSlot>().UpdateSpecialtyView(
			scroll, 
			new EventDelegate(this, "OnClickSpecialtySlot")
			);
	}
	public void RefreshTimeOrderIcon() {
		// Three cases. If the slot is missing but the order is open, or the slot exists but the
		// order is gone or closed, isUpdated is set so the next ResetLayout adds or removes the
		// slot. Otherwise the existing slot is updated in place.
		if (ManagerBase<QuestManager>.Instance.TimeOrderData == null) {
			return;
		}
		
		QuavaRix.TimeOrder timeOrder = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		
		Transform slots = GOHelper.FindChild(view, "Slots").transform;
		Transform slot = slots.FindChild(TimeOrderSlot);
		
		
		if (slot == null) {
			if (timeOrder != null && timeOrder.TimeOrderState != TimeOrderState.Closed) {
				ManagerBase<QuestManager>.Instance.isUpdated = true;
			}
			return;
		}
		
		if (timeOrder == null || timeOrder.TimeOrderState == TimeOrderState.Closed) {
			ManagerBase<QuestManager>.Instance.isUpdated = true;
			return;
		}

		UIScrollView scroll = slots.parent.GetComponent<UIScrollView>();
		slot.GetComponent<QuestSlot>().UpdateTimeOrderView(scroll, new EventDelegate(this, "OnClickTimeOrder"));
	}
	private void ResetLayout() {
		// Consumes the flag, so two calls in a row rebuild only once.
		if (ManagerBase<QuestManager>.Instance.isUpdated) {
			ManagerBase<QuestManager>.Instance.isUpdated = false;
		} else {
			return;
		}
		Transform slots = GOHelper.FindChild(view, "Slots").transform;
		UIScrollView scroll = slots.parent.GetComponent<UIScrollView>();
		// Panel restriction is off while the fixed slots are added and turned back on before the
		// event slots.
		scroll.restrictWithinPanel = false;
		
		// Starts with every current child. Each slot that is reused is removed from this list, so
		// whatever remains afterwards is stale.
		List<Transform> oldList = new List<Transform>();
		foreach (Transform t in slots) {
			oldList.Add(t);
		}
		
		// The specialty slot "0" exists only once the avatar's level reaches the LuckyShop permit
		// level.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(Blueprint.PermitActionType.LuckyShop)) {
			Transform slot = slots.FindChild("0");
			if (slot == null) {
				slot = GameObject.Instantiate(questSlotPrefab).transform;
				slot.parent = slots;
				slot.localScale = Vector3.one;
				slot.localPosition = Vector3.zero;
				slot.gameObject.name = "0";
			}
			else {
				oldList.Remove(slot);
			}
			slot.GetComponent<QuestSlot>().UpdateSpecialtyView(
				scroll, 
				new EventDelegate(this, "OnClickSpecialtySlot")
				);
		}

		if(ManagerBase<QuestManager>.Instance.MainQuestData != null)
		{
			if (ManagerBase<QuestManager>.Instance.MainQuestData.state != MainQuestState.Closed) {
				Transform mainQuestSlot = slots.FindChild(MainQuestSlot);
				if (mainQuestSlot == null) {
					mainQuestSlot = GameObject.Instantiate(questSlotPrefab).transform;
					mainQuestSlot.parent = slots;
					mainQuestSlot.localScale = Vector3.one;
					mainQuestSlot.localPosition = Vector3.zero;
					mainQuestSlot.gameObject.name = MainQuestSlot;
				}
				else {
					oldList.Remove(mainQuestSlot);
				}
				mainQuestSlot.GetComponent<QuestSlot>().UpdateView(scroll,
					ManagerBase<QuestManager>.Instance.MainQuestData, 
					new EventDelegate(this, "OnClickSlot")
					);
			}
		}

		if(ManagerBase<QuestManager>.Instance.SideQuestData != null)
		{
			if (ManagerBase<QuestManager>.Instance.SideQuestData.state != SideQuestState.Closed) {
				Transform sideQuestSlot = slots.FindChild(SideQuestSlot);
				if (sideQuestSlot == null) {
					sideQuestSlot = GameObject.Instantiate(questSlotPrefab).transform;
					sideQuestSlot.parent = slots;
					sideQuestSlot.localScale = Vector3.one;
					sideQuestSlot.localPosition = Vector3.zero;
					sideQuestSlot.gameObject.name = SideQuestSlot;
				}
				else {
					oldList.Remove(sideQuestSlot);
				}
				sideQuestSlot.GetComponent<QuestSlot>().UpdateView(scroll, 
					ManagerBase<QuestManager>.Instance.SideQuestData, 
					new EventDelegate(this, "OnClickSlot")
					);
			}
		}

		// Both TimeOrderData and its TimeOrder must be non-null, and the order must not be Closed.
		if (ManagerBase<QuestManager>.Instance.TimeOrderData != null && ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder != null) {
			if (ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder.TimeOrderState != TimeOrderState.Closed) {
				Transform timeOrderSlot = slots.FindChild(TimeOrderSlot);
				if (timeOrderSlot == null) {
					timeOrderSlot = GameObject.Instantiate(questSlotPrefab).transform;
					timeOrderSlot.parent = slots;
					timeOrderSlot.localScale = Vector3.one;
					timeOrderSlot.localPosition = Vector3.zero;
					timeOrderSlot.gameObject.name = TimeOrderSlot;
				}
				else {
					oldList.Remove(timeOrderSlot);
				}
				timeOrderSlot.GetComponent<QuestSlot>().UpdateTimeOrderView(
					scroll,
					new EventDelegate(this, "OnClickTimeOrder")
					);
			}
		}

		scroll.restrictWithinPanel = true;
		int evt_count = 0;
		// Each event quest gets a slot named by its refId. Two entries with the same refId would
		// share one slot.
		foreach (EventQuestData eventData in ManagerBase<QuestManager>.Instance.EventQuestDataList) {
			Transform evtQuestSlot = slots.FindChild(eventData.refId.ToString());
			if (evtQuestSlot == null) {
				evtQuestSlot = GameObject.Instantiate(questSlotPrefab).transform;
				evtQuestSlot.parent = slots;
				evtQuestSlot.localScale = Vector3.one;
				evtQuestSlot.localPosition = Vector3.zero;
				evtQuestSlot.gameObject.name = eventData.refId.ToString();
			}
			else {
				oldList.Remove(evtQuestSlot);
			}
			QuestSlot qout = evtQuestSlot.GetComponent<QuestSlot>();
			qout.UpdateView(scroll, 
				eventData, 
				new EventDelegate(this, "OnClickSlot")
				);
			evt_count++;
		}
		// DestroyImmediate removes the stale children before Reposition on the next line lays out
		// the grid; a deferred Destroy would leave them counted.
		for (int i = 0; i < oldList.Count; i++) {
			oldList[i].parent = null;
			DestroyImmediate(oldList[i].gameObject);
			oldList[i] = null;
		}
		slots.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Slot callbacks are bound by method name through EventDelegate, so renaming these three
	/// handlers breaks the binding silently.
	/// </summary>
	void OnClickSlot(GameObject slot) {
		slot.GetComponent<QuestSlot>().OnClickSlot();
	}
	void OnClickSpecialtySlot(GameObject slot) {
		slot.GetComponent<QuestSlot>().OnClickSpecialtySlot();
	}
	void OnClickTimeOrder(GameObject slot) {
		slot.GetComponent<QuestSlot>().OnClickTimeOrder();
	}
	public void OnClickCloseButton() {
		// If the quest info widget is open, the UI returns to its basic state before this widget
		// shrinks.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Quest Info Widget")) {
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		
		Shrink();
	}
	public override void Hide() {
		// Hiding is refused while tutorialLock is set during tutorial mode.
		if (tutorialLock && ManagerBase<UIManager>.Instance.IsTutorialMode()) {
			return;
		}
		base.Hide();
	}
}

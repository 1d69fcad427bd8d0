/*
 * Builds and runs the order-board popup. Each layout pass rebuilds the order slots from the
 * avatar's order list, adds an advert slot after slot 2 when an ad is ready, turns on the delivery
 * gauge, and lists running dwellers in an NPC tooltip whose background is sized to their count.
 * The trash, deliver, supply and skip-wait handlers share two flags: isRequestLock and each
 * order's Locked flag. Both are set before a network request and cleared in its callbacks, so taps
 * are ignored while a request is pending. On the first layout a coroutine waits for the popup to
 * expand and then scrolls to the first deliverable slot; shrinking the popup cancels those tweens.
 */
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public partial class BoardOrderWidget : PopupBaseType1
{
    // Components
	public GameObject orderSlotPrefab;
	public UIGrid slotGrid;
	/// <summary>
	/// Only switched on while the avatar has a delivering order; its value is seeded from the
	/// ground order board's animation progress.
	/// </summary>
	public UISlider deleverGage;

	public GameObject buffNpcSlot;
	public UIGrid npcGrid;

	// fields
	private int tweenPosID = 0;
	private int tweenClipID = 0;
	/// <summary>
	/// Advert slot made by the last layout, or null when no ad was ready; DisableAdvertSlot hides
	/// it.
	/// </summary>
	private GameObject adSlot = null;

	/// <summary>
	/// Tooltip background heights by running-dweller count: 1–3 use the first, 4–6 the second, 7 or
	/// more the third.
	/// </summary>
	private const int tooltipBGHeight1 = 225;
	private const int tooltipBGHeight2 = 365;
	private const int tooltipBGHeight3 = 505;

	/// <summary>
	/// Set by LockOrder and cleared by UnlockOrder or by any relayout; while it is true, the trash,
	/// deliver, supply and skip-wait handlers return early.
	/// </summary>
	private bool isRequestLock = false;
}

public partial class BoardOrderWidget : PopupBaseType1
{
	protected override void Start()
	{
		base.Start ();

		SetupViewTransform(this.transform.Find("Child"));
	}
}

public partial class BoardOrderWidget
{
	/// <summary>
	/// Marks both the order and the whole widget as busy; UnlockOrder undoes both.
	/// </summary>
	private void LockOrder(BoardOrderItemData order) 
	{
		order.Locked = true;
		this.isRequestLock = true;
	}

	private void UnlockOrder(BoardOrderItemData order) 
	{
		order.Locked = false;
		this.isRequestLock = false;
	}

	protected override void OnUpdateView()
	{
		// An empty order list sends an open request, but the layout below is still built from the
		// current, possibly empty, list.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Orders.Count == 0)
		{
			NetworkHelper.SendBoardOrderOpen();
		}

		ResetLayout(true);
	}

	protected override void OnEndShrink()
	{
		// Tween IDs stay 0 until SetPositionDeliverable starts the scroll, so only tweens that
		// were started get cancelled.
		if (this.tweenPosID != 0)
			LeanTween.cancel(this.tweenPosID);
		if (this.tweenClipID != 0)
			LeanTween.cancel(this.tweenClipID);
	}

	/// <summary>
	/// Rebuilds the slots, gauge and NPC list from current data. isFirst is true only from
	/// OnUpdateView, which is the only caller that starts the auto-scroll; UpdateView passes false.
	/// Any pending request lock is dropped here.
	/// </summary>
	private void ResetLayout(bool isFirst)
	{
		this.isRequestLock = false;

		// clear
		var childTransList = new System.Collections.Generic.List<Transform>();
		// Children are copied out first, so detaching them doesn't change the collection being
		// walked.
		foreach(var childTrans in this.slotGrid.transform)
		{
			childTransList.Add(childTrans as Transform);
		}

		var childCount = childTransList.Count;
		for(var childIndex = 0; childIndex < childCount; childIndex++)
		{
			// Detaching before Destroy takes the old slots out of the grid at once, because
			// Destroy only takes effect at the end of the frame; Reposition then sees only the new
			// slots.
			childTransList[childIndex].parent = null;
			GameObject.Destroy(childTransList[childIndex].gameObject);
			childTransList[childIndex] = null;
		}

		// add slot
		var orderList = ManagerBase<DataManager>.Instance.GetMyAvatar().Orders;
		bool isReadyAd = GameManager.Tools.ads.IsReadyBoardOrderAd();
		this.adSlot = null;
		for(var orderIndex = 0; orderIndex < orderList.Count; orderIndex++)
		{
			// Orders with SlotNo 99 get no slot.
			if (orderList[orderIndex].SlotNo == 99)
				continue;

			var slotObject = NGUITools.AddChild(this.slotGrid.gameObject, this.orderSlotPrefab);
			var slotNo = orderList[orderIndex].SlotNo;
			// The object name is the slot number; UpdateSlot and OnClickSkipWait find a slot or
			// its order again from this name.
			slotObject.name = slotNo.ToString();
			slotObject.GetComponent<BoardOrderSlot>().UpdateSlot(orderList[orderIndex]);

			// The advert slot goes right after slot 2, so no ad slot appears if no order has
			// SlotNo 2; its name "2-AD" is not numeric.
			if (slotNo == 2 && isReadyAd)
			{
				var adSlotObject = NGUITools.AddChild(this.slotGrid.gameObject, this.orderSlotPrefab);
				adSlotObject.name = "2-AD";
				adSlotObject.GetComponent<BoardOrderSlot>().UpdateAdSlot();

				this.adSlot = adSlotObject;
			}
		}

		this.slotGrid.Reposition();
		
		// The gauge is only ever turned on here; it starts from the board animation's current
		// progress, so it picks up the delivery where it is.
		if (!this.deleverGage.isActiveAndEnabled && ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder != null)
		{
			this.deleverGage.value = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.GetAnimProgressValue();
			this.deleverGage.gameObject.SetActive(true);
		}

		if (isFirst) {
			StartCoroutine(SetPositionDeliverable());
		}

		// NPC
		var npcChildTransList = new System.Collections.Generic.List<Transform>();
		foreach(var childTrans in this.npcGrid.transform)
		{
			npcChildTransList.Add(childTrans as Transform);
		}

		var npcChildCount = npcChildTransList.Count;
		for(var childIndex = 0; childIndex < npcChildCount; childIndex++)
		{
			npcChildTransList[childIndex].parent = null;
			GameObject.Destroy(npcChildTransList[childIndex].gameObject);
			npcChildTransList[childIndex] = null;
		}

		var dwellerList = ManagerBase<DataManager>.Instance.GetTown().Dwellers;
		if(dwellerList != null && dwellerList.Count != 0)
		{
			int count = 0;
			for(int i = 0; i < dwellerList.Count; i++)
			{
				// Only dwellers in the Running state are listed; each slot is named by the
				// dweller's index padded to two digits, e.g. index 3 becomes "03".
				if(dwellerList[i].ActionState != DwellerActionState.Running)
					continue;
				++count;
				var slotObj = NGUITools.AddChild(this.npcGrid.gameObject, this.buffNpcSlot);
				slotObj.name = i.ToString("D2");
				slotObj.GetComponent<BuffNpcSlot>().UpdateView(dwellerList[i].DwellerRef);
			}
			this.transform.Find("Child/NPC").gameObject.SetActive(count > 0);
			if(count > 0) {
				this.npcGrid.Reposition();
				var bg = this.transform.Find("Child/NPC/Tooltip/BG").GetComponent<UISprite>();
				// E.g. 5 running dwellers: not under 4, but under 7, so the height is 365.
				if(count < 4) {
					bg.height = tooltipBGHeight1;
				} else if(count < 7) {
					bg.height = tooltipBGHeight2;
				} else {
					bg.height = tooltipBGHeight3;
				}
			}
			// The tooltip starts hidden after every relayout; OnShowBuffNpc opens it.
			this.transform.Find("Child/NPC/Tooltip").gameObject.SetActive(false);
		} else {
			this.transform.Find("Child/NPC").gameObject.SetActive(false);
		}
	}

	private IEnumerator SetPositionDeliverable() {
		// Waits for full expansion and then one more end of frame, so the grid's Reposition has
		// placed the slots before their positions are read.
		while (this.currentState != WidgetState.Expanded) {
			yield return null;
		}
		yield return new WaitForEndOfFrame();

		Transform deliverableSlot = null;
		for (int i = 0; i < this.slotGrid.transform.childCount; i++) {
			var orderSlot = this.slotGrid.transform.GetChild(i).GetComponent<BoardOrderSlot>();
			if (orderSlot.deliverable) {
				deliverableSlot = orderSlot.transform;
				break;
			}
		}

		var panel = this.slotGrid.transform.parent.GetComponent<UIPanel>();
		if (deliverableSlot == null) {
			yield break;
		}

		// No scroll if the slot's right edge fits in the panel: with cellWidth 200 in a 900-wide
		// panel, a slot at x 600 stays put, while one at x 800 scrolls.
		if (deliverableSlot.localPosition.x + this.slotGrid.cellWidth < panel.width) {
			yield break;
		}

		// The panel moves left by autoScrollX while its clipOffset rises by the same amount, with
		// the same 0.4 s ease, so the clip window follows the shifted content.
		var autoScrollX = deliverableSlot.localPosition.x + this.slotGrid.transform.localPosition.x;
		this.tweenPosID = LeanTween.moveLocalX(this.slotGrid.transform.parent.gameObject, -autoScrollX, 0.4f).
			setEase(LeanTweenType.easeInCubic).id;
		this.tweenClipID = LeanTween.value(panel.gameObject, (v) => {
			panel.clipOffset = new Vector2(v, 0);
		}, 0, autoScrollX, 0.4f).
			setEase(LeanTweenType.easeInCubic).id;
	}

	/// <summary>
	/// Returns the first order whose SlotNo matches, or null if none does.
	/// </summary>
	private BoardOrderItemData GetOrder(int slotIndex)
	{
		return ManagerBase<DataManager>.Instance.GetMyAvatar().Orders.Find((obj) => {
			return (slotIndex == obj.SlotNo);
		});
	}

	private void UpdateSlot(BoardOrderItemData order)
	{
		var slotIndex = order.SlotNo;
		// The slot is found by the name ResetLayout gave it; if there is no such slot, nothing
		// happens.
		var slotTransform = this.slotGrid.transform.FindChild(slotIndex.ToString());
		if (slotTransform != null) {
			slotTransform.GetComponent<BoardOrderSlot>().UpdateSlot(order);
		}
	}

	public void DisableAdvertSlot()
	{
		// Hides the advert slot instead of destroying it and lays out the grid again.
		if (this.adSlot != null) {
			this.adSlot.gameObject.SetActive(false);
			this.slotGrid.Reposition();
		}
	}

}

public partial class BoardOrderWidget
{
	public void OnClickClose()
	{
		if (!IsExpanded())
			return;

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// A back press first closes an open NPC tooltip and stops there; only the next back press
	/// closes the popup.
	/// </summary>
	private void OnNavigateBack()
	{
		// NPC tooltip
		{
			var tooltipTransform = this.transform.Find("Child/NPC/Tooltip");
			if(tooltipTransform.gameObject.activeSelf) {
				tooltipTransform.gameObject.SetActive(false);
				return;
			}
		}
		OnClickClose();
	}

	/// <summary>
	/// Refuses an order. Special orders first ask for confirmation, and any answer other than Yes
	/// unlocks the order. In each callback pair, OnLive calls UnlockOrder, while OnDead resets only
	/// the order's Locked flag.
	/// </summary>
	public void OnClickTrash(GameObject slot)
	{
		if (this.isRequestLock == true)
			return;

		if (!IsExpanded())
			return;

		var order = slot.GetComponent<BoardOrderSlot>().order;
		if (order.Locked == true)
			return;

		LockOrder(order);

		var actionHost = this.gameObject;
		if (order.SpecialOrder == true) {
			var confirmWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
			confirmWidget.questionText = StringUtil.GetUIString("OrderBoard_SpecialOrderTrash_Desc");
			confirmWidget.resultCallback = GOAction<QuestionResult>.New(this.gameObject).OnLive((result) => {
				if (result == QuestionResult.Yes) {
					NetworkHelper.SendBoardOrderRefuse(order, GOAction.New(actionHost).OnLive(() => {
						UnlockOrder(order);
					}).OnDead(() => {
						order.Locked = false;
					}));
				} else {
					UnlockOrder(order);
				}
			}).OnDead((r) => {
				order.Locked = false;
			});
		} else {
			NetworkHelper.SendBoardOrderRefuse(order, GOAction.New(actionHost).OnLive(() => {
				UnlockOrder(order);
			}).OnDead(() => {
				order.Locked = false;
			}));
		}
	}
    public void OnClickPlayAd(GameObject slot)
    {
		// The advert slot is hidden on both paths; if no ad is ready, an alert is shown and the
		// fail reward is requested by the advert's ID.
		DisableAdvertSlot();
		if (GameManager.Tools.ads.IsReadyBoardOrderAd())
			GameManager.Tools.ads.PlayBoardOrderAd();
		else {
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_OutOfAdvert");
			NetworkHelper.SendAvdvertFailRewardCollect(GameManager.Tools.ads.boardOrderAdvertRef.ID);
		}
    }
    public void OnClickGiveUpAd(GameObject slot)
    {
		DisableAdvertSlot();
		NetworkHelper.SendAdvertAbandon(GameManager.Tools.ads.boardOrderAdvertRef.ID);
    }

	/// <summary>
	/// If a delivered order is waiting and unlocked and nothing is delivering, the tap collects its
	/// reward, with coins starting at the board balloon, and locks only that order. Otherwise it
	/// supplies this slot's order, asking for seed confirmation first when the slot has last seeds.
	/// </summary>
	public void OnClickDeliver(GameObject slot)
	{
		if (!IsExpanded())
			return;

		if (this.isRequestLock == true)
			return;

		var orderSlot = slot.GetComponent<BoardOrderSlot>();

		var myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		var deliveredOrder = myAvatarData.GetDeliveredOrder();
		var orderBoard = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard;
		if (deliveredOrder != null && deliveredOrder.Locked == false && myAvatarData.DeliveringOrder == null)
		{
			var coinStartPoint = orderBoard.balloonCoin.transform.position;
			deliveredOrder.Locked = true;
			NetworkHelper.SendBoardOrderRewardCollect(deliveredOrder, coinStartPoint);		}
		else
		{
			if (orderSlot.lastSeeds.Count > 0)
			{
				ManagerBase<WidgetManager>.Instance.CropSeedConfirm(null, orderSlot.lastSeeds,
				                                                    GOAction.New(this.gameObject).OnLive(() => SendSupply(orderSlot)),
																	null);
			}
			else
			{
				SendSupply(orderSlot);
			}
		}
	}
	/// <summary>
	/// The checks are repeated because this also runs later, from the seed-confirm callback. A
	/// deliverable order is locked and sent. Otherwise a crystal payment for the missing materials
	/// is offered; on success the slot is marked deliverable and SendSupply runs again, this time
	/// taking the deliverable branch.
	/// </summary>
	private void SendSupply(BoardOrderSlot orderSlot)
	{
		if (this.isRequestLock == true)
			return;

		var myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		if (myAvatarData.DeliveringOrder != null || myAvatarData.GetDeliveredOrder() != null)
			return;		var order = orderSlot.order;
		if (order.Locked == true)
			return;
				
		if (orderSlot.deliverable)
		{
			LockOrder(order);
			NetworkHelper.SendBoardOrderSupply(orderSlot.order, GOAction.New(this.gameObject).OnLive(() => {
				UnlockOrder(order);
			}).OnDead (() => {
				order.Locked = false;
			}));
		}
		else
		{
			ManagerBase<WidgetManager>.Instance.CrystalPayment(
				 "CrystalPayment_LackGoods", // alertKey 
                 orderSlot.order.MaterialList, 
                 0, 
                 0,
			    GOAction.New(this.gameObject).OnLive(() => {
					UnlockOrder(order);
					orderSlot.deliverable = true;
					this.SendSupply(orderSlot);
				}).OnDead (() => {
					order.Locked = false;
				}),
			    GOAction.New(this.gameObject).OnLive (() => {
					UnlockOrder(order);
				}).OnDead (() => {
					order.Locked = false;
				}));
		}
	}
	
	public void OnClickSkipWait(GameObject slot)
	{
		if (!IsExpanded())
			return;

		if (this.isRequestLock == true)
			return;

		// The slot's name is its SlotNo, set in ResetLayout.
		var orderIndex = int.Parse(slot.name);
		var order = GetOrder(orderIndex);

		if (order.Locked == true)
			return;

		LockOrder(order);
		NetworkHelper.SendBoardOrderSkipCoolTime(order, GOAction.New(this.gameObject).OnLive(() => {
				UnlockOrder(order);
			}).OnDead (() => {
				order.Locked = false;
			}), () => {
					ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
			});
	}
	public void OnShowBuffNpc()
	{
		this.transform.Find("Child/NPC/Tooltip").gameObject.SetActive(true);
		// The grid is repositioned once the tooltip is active, since each layout leaves it
		// inactive.
		this.npcGrid.Reposition();
	}
	public void OnHideBuffNpc()
	{
		this.transform.Find("Child/NPC/Tooltip").gameObject.SetActive(false);
	}
}

public partial class BoardOrderWidget
{
	/// <summary>
	/// Outside refresh: rebuilds the slots and NPC list without starting the auto-scroll.
	/// </summary>
	public void UpdateView()
	{
		ResetLayout(false);
	}
	/// <summary>
	/// Refreshes one slot in place by its SlotNo name, without a full relayout.
	/// </summary>
	public void OnWaitEnd(BoardOrderItemData order)
	{
		UpdateSlot(order);
	}

}

/*
 * Shows the player's events as tabs grouped under up to four category buttons, and rebuilds the
 * panel for whichever event is selected. ResetEventTabs turns the avatar's event list into the
 * sorted payEvents list and one tab object per entry. SetCategoryActive and SetTabActive then
 * decide which tabs are visible and selected, and ResetTabView loads the event image, stops
 * running countdowns and calls the layout method for that event type. Layout methods destroy and
 * recreate reward slots and clear isRequestLock, which the click handlers set when they send a
 * claim, so clicks stay blocked until the next rebuild. currentTab is both an index into payEvents
 * and the numeric name of a tab child, so the list and the tab children must keep the same order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class LoginEventWidget : PopupBaseType1
{
	/// <summary>
	/// The numeric values 1–4 are matched against PayEvent.eventCategory and against the category
	/// child objects, whose names are these numbers as text (found with j.ToString() and parsed
	/// back in OnClickCategory).
	/// </summary>
	public enum PayEventCategory
	{
		Event = 1,
		Package = 2,
		Period = 3,
		Payment = 4
	}
	/// <summary>
	/// Instantiated once per event under tabs in ResetEventTabs; its "On"/"Off" children carry the
	/// label and the click trigger.
	/// </summary>
	public GameObject tabPrefab;
	/// <summary>
	/// Used for attendance day slots and for the completion reward slot; each instance must carry a
	/// LoginEventSlot.
	/// </summary>
	public GameObject slotPrefab;
	/// <summary>
	/// Shared by money accumulation, goal item and goal achieve layouts; each instance must carry a
	/// MoneyAccumulationSlot.
	/// </summary>
	public GameObject moneyAccumulationSlotPrefab;
	/// <summary>
	/// One instance per slot of a SpecialItemEvent; each must carry a LimitedItemSlot.
	/// </summary>
	public GameObject specialItemSlotPrefab;
	/// <summary>
	/// Children must be ordered as categories 1 to 4, because SetCategoryActive matches them by
	/// position while ResetEventTabs finds them by name.
	/// </summary>
	public UIGrid categories;
	/// <summary>
	/// Child order matches payEvents order; SetTabActive and SetCategoryActive read payEvents by
	/// the child's position.
	/// </summary>
	public UIGrid tabs;
	/// <summary>
	/// Only its "Count" label is used, showing attended days over the month's total days.
	/// </summary>
	public Transform descView;
	/// <summary>
	/// Panel for paid back-fill attendance; it is hidden unless the conditions in
	/// ResetAttendanceLayOut hold.
	/// </summary>
	public Transform fillAttendView;
	/// <summary>
	/// Parent of the per-type views; ResetTabView activates only the current event's view. Money
	/// accumulation, goal item and goal achieve events share one child, as do the two attendance
	/// event kinds.
	/// </summary>
	public Transform eventView;
	public UILabel labelAttendMonthRemain;

	
	/// <summary>
	/// Stop flag for the countdown coroutines, read after each one-second wait. Each countdown
	/// resets it to false when it starts, so setting it to true ends any running countdown at its
	/// next tick.
	/// </summary>
	private bool isResetExpiredTime = false;
	/// <summary>
	/// Server time captured at the start of each countdown tick; CheckExpireMonth compares its
	/// month with the time after the wait.
	/// </summary>
	private System.DateTime cachedTime;
	public bool isFirstTry = false;

	/// <summary>
	/// Starts on the Event category; if that category has no events, ResetEventTabs moves it
	/// forward.
	/// </summary>
	int currentCategory = (int)PayEventCategory.Event;
	/// <summary>
	/// True only while SetForceActivateTab runs.
	/// </summary>
	bool isForce = false;
	/// <summary>
	/// -1 means nothing is chosen yet; ResetEventTabs assigns the first tab only while this is
	/// negative.
	/// </summary>
	int currentTab = -1;

	List<PayEvent> payEvents = new List<PayEvent>();

	/// <summary>
	/// Set by every claim handler before sending, and cleared only by the layout rebuild methods,
	/// so repeated clicks are ignored until the view is rebuilt.
	/// </summary>
	bool isRequestLock = false;

    /// <summary>
    /// Played when a paid purchase starts; OnUpdateState stops it once no in-app purchase is in
    /// progress, and OnNavigateBack refuses to close while it plays.
    /// </summary>
    public TWaitPanel iapWaitPanel;

	/// <summary>
	/// Base setup runs first; the "Child" subtree passed here is also where the wait panel and tab
	/// lookups are found.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		SetupViewTransform(transform.Find("Child"));
	}

	/// <summary>
	/// Order matters: ResetTabView indexes payEvents, which ResetEventTabs has just rebuilt.
	/// </summary>
	public void ChangeState()
	{
		ResetEventTabs();
		ResetTabView();
	}

    /// <summary>
    /// One entry per displayable event. texture caches the downloaded banner so returning to a tab
    /// does not download it again; view can be shared by several entries of related types.
    /// </summary>
    private class PayEvent
    {
        public int eventID;
		public Texture2D texture;
        public string imageUrl;
        public short eventCategory;
        public Transform view;
        public string title;
        public string linkUrl;
		public short sort;

		public EventData eventData;
    }

	/// <summary>
	/// Refreshes the month-remaining label every second and hides the popup when the server month
	/// changes between ticks. For example, a tick captured at 23:59:59 on the last day, followed by
	/// a Now in the next month after the wait, triggers Hide.
	/// </summary>
	IEnumerator CheckExpireMonth()
	{
		isResetExpiredTime = false;
		
		while (true)
		{
			cachedTime = ManagerBase<NetworkManager>.Instance.Now;
			labelAttendMonthRemain.text = StringUtil.GetDaysInMonth();
			yield return new WaitForSeconds(1);
			if (isResetExpiredTime)
			{
				yield break;
			}
			if (cachedTime.Month != ManagerBase<NetworkManager>.Instance.Now.Month)
			{				
				Hide();	
				yield break;
			}
		}
	}

	/// <summary>
	/// Builds the monthly attendance board: progress count, the back-fill panel, one slot per day,
	/// and a scroll position that keeps the claimable day visible. A null view means the caller
	/// wants the view found by event type.
	/// </summary>
	void ResetAttendanceLayOut(Transform view)
	{
        QuavaRix.AttendanceBasic info = ManagerBase<DataManager>.Instance.GetMyAvatar().Attendance;
		QuavaRix.AvatarAttendanceBasic data = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendance;

		if (info == null)
			return;
		
		if(view == null)
			view = payEvents.Find(obj => obj.eventData.EventType == PayEventType.Attendance).view;

		// Clearing the lock here is what re-enables slot and supply clicks after a request, since
		// the click handlers only ever set it.
		isRequestLock = false;
		StartCoroutine(CheckExpireMonth());
		descView.FindChild("Count").GetComponent<UILabel>().text = data.LastAttendDayNo.ToString() + "/" + info.DayList.Count.ToString();

		// Days that could be back-filled are capped at today's date. For example,
		// CanExtraAttendDayNo 20, day 15 and LastAttendDayNo 10 give min(20,15)-10 = 5; zero or
		// less hides the badge.
		int canExtra = Mathf.Min(data.CanExtraAttendDayNo, ManagerBase<NetworkManager>.Instance.Now.Day) - data.LastAttendDayNo;
		if(canExtra > 0)
		{
			fillAttendView.Find("UnCheckDay").gameObject.SetActive(true);
			fillAttendView.Find("UnCheckDay/Count").GetComponent<UILabel>().text = canExtra.ToString();
		}
		else
		{
			fillAttendView.Find("UnCheckDay").gameObject.SetActive(false);
		}

		// The back-fill panel shows only when back-filling is allowed, the last attended day is
		// before today's date, every currently claimable day is already claimed, and the month's
		// board is not complete.
		if( data.CanExtraAttendDayNo > 0 && 
			data.LastAttendDayNo < ManagerBase<NetworkManager>.Instance.Now.Day &&
			data.LastAttendDayNo >= data.CanAttendDayNo &&
			data.LastAttendDayNo < info.DayList.Count)
		{
			fillAttendView.gameObject.SetActive(true);
			fillAttendView.Find("Count").GetComponent<UILabel>().text = data.RemainExtraCount > 0 ? data.RemainExtraCount.ToString() : "0";
            int cost = 0;
            // The cost depends on the remaining back-fill uses: 3 left uses Cost1, 2 uses Cost2, 1
            // uses Cost3. Any other count leaves the cost at 0.
            switch(data.RemainExtraCount)
            {
                case 3:
                    cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost1);
                    break;
                case 2:
                    cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost2);
                    break;
                case 1:
                    cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost3);
                    break;
            }
            fillAttendView.Find("Button/Count").GetComponent<UILabel>().text = cost.ToString();
			// The button is enabled only when uses remain and crystals cover the cost; the cost
			// label turns red when crystals are short.
			fillAttendView.Find("Button").GetComponent<TButtonEnabler>().enableButton = (data.RemainExtraCount > 0 && ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal >= cost);
            fillAttendView.Find("Button/Count").GetComponent<UILabel>().color = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < cost ? Color.red : Color.white;
		}
		else
		{
			fillAttendView.gameObject.SetActive(false);
		}
	
		var grid = view.Find("Panel/Slots").GetComponent<UIGrid>();

		// Children are copied to a list first, because unparenting while enumerating
		// grid.transform would change the enumeration. Detaching them immediately keeps Reposition
		// from counting them, since Destroy only takes effect at the end of the frame.
		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}

		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}

		var scrollview = view.Find("Panel").GetComponent<UIScrollView>();
		view.Find("BG").GetComponent<UIDragScrollView>().scrollView = scrollview;

        if (data != null && info != null)
		{
            for (short i = 0; i < info.DayList.Count; i++)
			{
				GameObject slot = NGUITools.AddChild(grid.gameObject, slotPrefab);
                // Slot names are the zero-padded index, so index 5 becomes "05".
                slot.name = i.ToString("D2");

                var day = info.DayList[i];
				// The final argument is true while CanAttendDayNo differs from LastAttendDayNo,
				// meaning a day is still waiting to be claimed.
				slot.GetComponent<LoginEventSlot>().UpdateSlot(day.DayNo, day.Coin, day.Crystal, day.Heart, day.Equipment, day.Stuff, day.Furniture, day.Artifact,day.Ticket, scrollview, 
                    new EventDelegate(this, "OnClickRewardSlot"), data.LastAttendDayNo,
					data.CanAttendDayNo != data.LastAttendDayNo
				);
			}
		}
		grid.Reposition();

		// Scrolls down when the claimable day is beyond the first two rows. With maxPerLine 7 and
		// CanAttendDayNo 20, rest is 6 and ceil(6/7) is 1 row, so the clip offset moves by one
		// cellHeight; with day 23, rest is 9, which gives 2 rows.
		if (data.CanAttendDayNo > grid.maxPerLine * 2)
		{
			scrollview.ResetPosition();
			int rest = (data.CanAttendDayNo - grid.maxPerLine * 2);
			float height = Mathf.Ceil((float)rest / (float)grid.maxPerLine) * grid.cellHeight;
			scrollview.panel.clipOffset = new Vector2(0, -height);
			scrollview.transform.localPosition = new Vector2(0, height);
		}
	}

	/// <summary>
	/// Shows the time left until time on the label under obj, refreshing every second and hiding
	/// the label when the remaining-time string is empty. The popup is hidden once server time
	/// passes time. The first update happens before the first wait, so the label is filled
	/// immediately.
	/// </summary>
	IEnumerator CheckExpireTime(Transform obj, System.DateTime time)
	{
		isResetExpiredTime = false;
		var labelTime = obj.Find("Label").GetComponent<UILabel>();
		while (true)
		{
			cachedTime = ManagerBase<NetworkManager>.Instance.Now;
			string strTime = StringUtil.GetStringRemainTime(time, true);
			
			if (string.IsNullOrEmpty(strTime)) {
				obj.gameObject.SetActive(false);
			}else{
				obj.gameObject.SetActive(true);
				labelTime.text = strTime;
			}

			yield return new WaitForSeconds(1);
			if (isResetExpiredTime)
			{
				yield break;
			}
			if (ManagerBase<NetworkManager>.Instance.Now > time)
			{				
				Hide();				
				yield break;
			}
		}
	}

	/// <summary>
	/// Builds the limited-period attendance view: a countdown to EndAt, day slots split over two
	/// grids, and a completion reward slot.
	/// </summary>
	void ResetAttendanceEventLayOut(Transform view)
	{
		QuavaRix.AttendanceEvent info = ManagerBase<DataManager>.Instance.GetMyAvatar().AttendanceEvent;
		QuavaRix.AvatarAttendanceEvent data = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendanceEvent;

		if (info == null)
			return;
		
		if(view == null)
			view = payEvents.Find(obj => obj.eventData.EventType == PayEventType.AttendanceEvent).view;
		
		isRequestLock = false;
		var labelRemainTime = view.Find("Desc/RemainTime");
		StartCoroutine(CheckExpireTime(labelRemainTime, info.EndAt));

		var grid = view.Find("Slots").GetComponent<UIGrid>();
		var grid2 = view.Find("Slots2").GetComponent<UIGrid>();

		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		foreach(Transform child in grid2.transform)
		{
			transList.Add(child);
		}

		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}

		if (info != null)
		{
			// Integer division runs before CeilToInt. For 7 days, 7/2 is 3, so indices 0–3 (four
			// slots) go to Slots and 4–6 (three slots) go to Slots2.
			int maxSlot = Mathf.CeilToInt(info.DayList.Count / 2);
			for (short i = 0; i < info.DayList.Count; i++)
			{
				UIGrid usedGrid = i <= maxSlot ? grid : grid2;
				GameObject slot = NGUITools.AddChild(usedGrid.gameObject, slotPrefab);
				slot.transform.localScale = new Vector3(0.85f,0.85f, 0);
                slot.name = i.ToString("D2");

                var day = info.DayList[i];
				// Only the slot whose DayNo equals CanAttendDayNo is marked claimable. Clicks go
				// to OnClickLoginEventRewardSlot, which uses the current tab's type to choose the
				// request.
				slot.GetComponent<LoginEventSlot>().UpdateSlot(day.DayNo, day.Coin, day.Crystal, day.Heart, day.Equipment, day.Stuff, day.Furniture, day.Artifact, day.Ticket, null, 
					new EventDelegate(this, "OnClickLoginEventRewardSlot"), data.LastAttendDayNo,
					data.CanAttendDayNo == info.DayList[i].DayNo, 0, true
				);
			}

			// The completion slot sits outside both grids, so the clearing above does not touch
			// it. It is created once and named "SpecialItem" so later rebuilds find and reuse it.
			var specialSlot = view.Find("SpecialItem/SpecialItem");
			GameObject specialSlotObj = specialSlot == null ? NGUITools.AddChild(view.Find("SpecialItem").gameObject, slotPrefab) : specialSlot.gameObject;
			specialSlotObj.name = "SpecialItem";

			var specialItem = info;

			// The completion reward is claimable when every day is attended and it has not been
			// claimed. The state passed in is 0 once claimed, -2 when all days are attended but
			// unclaimed, and -3 otherwise; day number -1 marks this slot.
			bool canSpecial = (info.DayList.Count == data.LastAttendDayNo && !data.CompleteRewarded);
            specialSlotObj.GetComponent<LoginEventSlot>().UpdateSlot(-1, specialItem.Coin, specialItem.Crystal, specialItem.Heart, specialItem.Equipment, specialItem.Stuff, specialItem.Furniture, specialItem.Artifact, specialItem.Ticket, null,
				new EventDelegate(this, "OnClickLoginEventFinishRewardSlot"), data.CompleteRewarded ? 0 : (info.DayList.Count == data.LastAttendDayNo) ? -2 : -3,
				canSpecial, info.DayList.Count, true
			);
		}

		grid.Reposition();
		grid2.Reposition();
	}

	/// <summary>
	/// Same layout as ResetAttendanceEventLayOut, fed from the comeback event data and drawn into
	/// the same "AttendanceEvent" view. It starts no countdown of its own.
	/// </summary>
	void ResetAttendanceComebackEventLayOut(Transform view)
	{
		QuavaRix.AttendanceComebackEvent info = ManagerBase<DataManager>.Instance.GetMyAvatar().AttendanceComebackEvent;
		QuavaRix.AvatarAttendanceComebackEvent data = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendanceComebackEvent;

		if (info == null)
			return;

		if(view == null)
			view = payEvents.Find(obj => obj.eventData.EventType == PayEventType.AttendanceComebackEvent).view;

		isRequestLock = false;
		
		var grid = view.Find("Slots").GetComponent<UIGrid>();
		var grid2 = view.Find("Slots2").GetComponent<UIGrid>();
		
		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		foreach(Transform child in grid2.transform)
		{
			transList.Add(child);
		}
		
		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}
		
		if (info != null)
		{
            int maxSlot = Mathf.CeilToInt(info.DayList.Count / 2);
            for (short i = 0; i < info.DayList.Count; i++)
			{
				UIGrid usedGrid = i <= maxSlot ? grid : grid2;
                GameObject slot = NGUITools.AddChild(usedGrid.gameObject, slotPrefab);
				slot.transform.localScale = new Vector3(0.85f,0.85f, 0);
                slot.name = i.ToString("D2");

                var day = info.DayList[i];
				slot.GetComponent<LoginEventSlot>().UpdateSlot(day.DayNo, day.Coin, day.Crystal, day.Heart, day.Equipment, day.Stuff, day.Furniture, day.Artifact, day.Ticket, null, 
					new EventDelegate(this, "OnClickLoginEventRewardSlot"), data.LastAttendDayNo,
					data.CanAttendDayNo == day.DayNo, 0, true
				);
			}

			var specialSlot = view.Find("SpecialItem/SpecialItem");
			GameObject specialSlotObj = specialSlot == null ? NGUITools.AddChild(view.Find("SpecialItem").gameObject, slotPrefab) : specialSlot.gameObject;
			specialSlotObj.name = "SpecialItem";
			
			var specialItem = info;
			
			bool canSpecial = (info.DayList.Count == data.LastAttendDayNo && !data.CompleteRewarded);
			specialSlotObj.GetComponent<LoginEventSlot>().UpdateSlot(-1, specialItem.Coin, specialItem.Crystal, specialItem.Heart, specialItem.Equipment, specialItem.Stuff, specialItem.Furniture, specialItem.Artifact, specialItem.Ticket, null,
				new EventDelegate(this, "OnClickLoginEventFinishRewardSlot"), data.CompleteRewarded ? 0 : (info.DayList.Count == data.LastAttendDayNo) ? -2 : -3,
				canSpecial, info.DayList.Count, true
			);
		}
		
		grid.Reposition();
		grid2.Reposition();
	}

	/// <summary>
	/// The button stays enabled until the avatar has made a first payment, and its localized label
	/// switches between the two string IDs.
	/// </summary>
	void ResetPaymentFirstEventLayout(Transform view)
	{
		var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		bool done = myAvatar.PaymentFirst;
		view.Find("Button").GetComponent<TButtonEnabler>().enableButton = !done;
		view.Find("Button/Label").GetComponent<TLocalizedString>().stringID = done ? "BTN_Paid" :"BTN_Payment";
	}

	/// <summary>
	/// Fills the special item list for the current tab's event, found by eventID, and starts the
	/// countdown to that event's EndAt. It reads currentTab, so it relies on currentTab already
	/// pointing at this event.
	/// </summary>
	void ResetSpecialItemEventLayOut(Transform view)
	{
		var grid = view.Find("ScrollView/Slots").GetComponent<UIGrid>();
		var scrollview = view.Find("ScrollView").GetComponent<UIScrollView>();
		view.Find("BG").GetComponent<UIDragScrollView>().scrollView = scrollview;

		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		
		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}
		
		var currentEvent = payEvents[currentTab];
		QuavaRix.SpecialItemEvent SpecialItem = ManagerBase<DataManager>.Instance.GetMyAvatar().SpecialItemEventList.Find(obj => obj.SpecialItemEventRef == currentEvent.eventID);
		
		var labelRemainTime = scrollview.transform.Find("Desc/RemainTime");
		StartCoroutine(CheckExpireTime(labelRemainTime, SpecialItem.EndAt));
		
		for(int i = 0; i < SpecialItem.SlotList.Count; i++)
		{
			GameObject slot = NGUITools.AddChild(grid.gameObject, specialItemSlotPrefab);
            slot.name = i.ToString("D2");
			
			slot.GetComponent<LimitedItemSlot>().UpdateSlot(SpecialItem.SlotList[i], scrollview, SpecialItem.SpecialItemEventRef);
		}
		
		grid.Reposition();
	}

	/// <summary>
	/// Sets up the single-purchase button for a luxury event from its first slot only, comparing
	/// the slot's purchase limit with the avatar's recorded buy count.
	/// </summary>
	void ResetLuxuryItemEventLayOut(Transform view)
	{
		var currentEvent = payEvents[currentTab];

		var avatarSpecialItemEventList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSpecialItemEventList;
		var SpecialItem = ManagerBase<DataManager>.Instance.GetMyAvatar().SpecialItemEventList.Find(obj => obj.SpecialItemEventRef == currentEvent.eventID);

		if(SpecialItem.SlotList == null || SpecialItem.SlotList.Count == 0)
			return;

		short buyCount = 0;
		if(avatarSpecialItemEventList != null)
		{
			var luxuryItem = avatarSpecialItemEventList.Find(a => a.SpecialItemEventRef == currentEvent.eventID);
			if(luxuryItem != null)
			{
				// With no avatar record for this event, buyCount stays 0.
				buyCount = luxuryItem.SlotList[0].BuyCount;
			}
		}

		string priceText = null;
		string iconType = null;
		// For example, PurchaseCount 3 and buyCount 3 mark the item limited, so the button shows
		// the paid string and is disabled.
		bool isLimited = SpecialItem.SlotList[0].PurchaseCount <= buyCount;
		if(!isLimited)
		{
			// The price is taken from the first positive cost in this order: real payment, coin,
			// heart, crystal. Real payment shows a formatted price with no currency icon.
			QuavaRix.SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category == QuavaRix.Blueprint.SaleItemCategory.SpecialItemEventSlot && a.ID == SpecialItem.SlotList[0].SaleItemRef);
			if(saleItem != null)
			{
				if(saleItem.Payment > 0)
				{
					priceText = ManagerBase<DataManager>.Instance.GetPriceString(saleItem.Payment);
				}
				else if(saleItem.CostCoin > 0)
				{
					priceText = saleItem.CostCoin.ToNumberString();
					iconType = "Coin";
				}
				else if(saleItem.CostHeart > 0)
				{
					priceText = saleItem.CostHeart.ToNumberString();
					iconType = "Heart";
				}
				else if(saleItem.CostCrystal > 0)
				{
					priceText = saleItem.CostCrystal.ToNumberString();
					iconType = "Crystal";
				}
			}
		}
		else
		{
			priceText = StringUtil.GetUIString("BTN_Paid");
		}

		// The bought/limit counter appears only when more than one purchase is allowed.
		view.Find("Desc/Label").GetComponent<UILabel>().text = SpecialItem.SlotList[0].PurchaseCount > 1 ? StringUtil.GetUIString("Event_BuyCount", buyCount.ToString(), SpecialItem.SlotList[0].PurchaseCount.ToString()) : string.Empty;
		view.Find("Button").GetComponent<TButtonEnabler>().enableButton = !isLimited;
		view.Find("Button/Label").GetComponent<UILabel>().text = priceText;
		// The currency icon shows only for in-game currency costs on an item that is still
		// purchasable, and its texture is loaded only then.
		view.Find("Button/Icon").gameObject.SetActive(!isLimited && !string.IsNullOrEmpty(iconType));
		if(view.Find("Button/Icon").gameObject.activeSelf)
		{
			view.Find("Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(iconType);
		}
	}

	/// <summary>
	/// A null view falls back to the current tab's view, but only for the four money accumulation
	/// types; any other type returns without drawing.
	/// </summary>
	void ResetMoneyAccumulationEventLayOut(Transform view)
	{
		if(view == null)
		{
			switch (payEvents[currentTab].eventData.EventType)
			{
				case PayEventType.Money_Incomming_Daily:
				case PayEventType.Money_Incomming_All:
				case PayEventType.Money_Outgoing_Daily:
				case PayEventType.Money_Outgoing_All:
				view = payEvents[currentTab].view;
				break;
			default:
				return;
			}
		}

		isRequestLock = false;

		var grid = view.Find("ScrollView/Slots").GetComponent<UIGrid>();
		var scrollview = view.Find("ScrollView").GetComponent<UIScrollView>();
		view.Find("BG").GetComponent<UIDragScrollView>().scrollView = scrollview;

		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		
		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}

		// Event definition and avatar progress are matched by the tab's eventID. A null listData
		// means no progress yet: the value is 0 and no step is rewarded.
		var currentPayEvent = payEvents[currentTab];
		QuavaRix.MoneyAccumulationEvent moneyAccumEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().MoneyAccumulationEventList.Find(obj => obj.MoneyAccumulationEventRef == currentPayEvent.eventID);
		QuavaRix.AvatarMoneyAccumulationEvent listData = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarMoneyAccumulationEventList.Find(obj => obj.MoneyAccumulationEventRef == currentPayEvent.eventID);

		var labelRemainTime = scrollview.transform.Find("Desc/RemainTime");
		StartCoroutine(CheckExpireTime(labelRemainTime, moneyAccumEvent.EndAt));

		foreach (QuavaRix.MoneyAccumulationEventStep step in moneyAccumEvent.StepList)
		{			
			var emptySlot = NGUITools.AddChild(grid.gameObject, moneyAccumulationSlotPrefab);
			emptySlot.name = step.StepNo.ToString("D2");

			int refId = moneyAccumEvent.MoneyAccumulationEventRef;
			short stepNo = step.StepNo;
			// The lambda uses the copied refId and stepNo, so each slot claims its own step. A
			// step counts as rewarded when RewardStepNo >= StepNo and as next when RewardStepNo +
			// 1 == StepNo; with RewardStepNo 2, steps 1–2 are rewarded and step 3 is next.
			emptySlot.GetComponent<MoneyAccumulationSlot>().UpdateSlot(
				moneyAccumEvent, step, scrollview, ()=>OnClickMoneyAccumulation(emptySlot, refId, stepNo), listData == null ? 0 : listData.Value, 
				(listData == null ? false : listData.RewardStepNo >= step.StepNo)
					, (listData == null ? false : (listData.RewardStepNo + 1 == step.StepNo))
			);
		}
		grid.Reposition();

        // The view is shared with goal item events, which show this button, so it is hidden
        // explicitly here.
        var btn = view.Find("ScrollView/Desc/Button");
        btn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds the goal item view: step slots, a countdown, and a buy button. Here eventID holds the
	/// SaleItemRef, so lookups match on SaleItemRef.
	/// </summary>
	void ResetGoalItemEventLayOut(Transform view)
	{
		if(view == null)
		{
			switch (payEvents[currentTab].eventData.EventType)
			{
				case PayEventType.GoalItemEvent:
				view = payEvents[currentTab].view;
				break;
			default:
				return;
			}
		}
		
		isRequestLock = false;
		
		var grid = view.Find("ScrollView/Slots").GetComponent<UIGrid>();
		var scrollview = view.Find("ScrollView").GetComponent<UIScrollView>();
		view.Find("BG").GetComponent<UIDragScrollView>().scrollView = scrollview;
		
		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		
		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}
		
		var currentPayEvent = payEvents[currentTab];
		QuavaRix.GoalItemEvent goalItemEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().GoalItemEventList.Find(obj => obj.SaleItemRef == currentPayEvent.eventID);

		QuavaRix.AvatarGoalItemEvent listData = null;
		if(ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarGoalItemEventList != null)
		{
			listData = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarGoalItemEventList.Find(obj => obj.SaleItemRef == currentPayEvent.eventID);
		}
		
		foreach (QuavaRix.GoalItemEventStep step in goalItemEvent.StepList)
		{			
			var emptySlot = NGUITools.AddChild(grid.gameObject, moneyAccumulationSlotPrefab);
			emptySlot.name = step.Step.ToString("D2");
			
			int refId = goalItemEvent.SaleItemRef;
			short stepNo = step.Step;
			emptySlot.GetComponent<MoneyAccumulationSlot>().UpdateSlot(
				goalItemEvent, step, scrollview, ()=>OnClickGoalItem(emptySlot, refId, stepNo), listData == null ? 0 : listData.ActionValue, 
				(listData == null ? false : listData.RewardStep >= step.Step)
					, (listData == null ? false : (listData.RewardStep + 1 == step.Step))
			);
		}
		grid.Reposition();

		// message, button
		string priceText = null;
		string iconType = null;
		// Having any avatar record for this goal item counts as purchased.
		bool isPurchased = (listData != null);
		
		isResetExpiredTime = true;
		var labelRemainTime = scrollview.transform.Find("Desc/RemainTime");
		
		// Before purchase the countdown runs to the sale's EndAt; after purchase it runs to
		// RewardExpireAt, the deadline for claiming rewards.
		if(isPurchased)
		{
			StartCoroutine(CheckExpireTime(labelRemainTime, goalItemEvent.RewardExpireAt));
		}
		else
		{
			StartCoroutine(CheckExpireTime(labelRemainTime, goalItemEvent.EndAt));
		}
		
		// The sale item must match both the GoalItemEvent category and the event's SaleItemRef.
		// The price chain extends the luxury one with a ticket cost as the last option.
		QuavaRix.SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category == QuavaRix.Blueprint.SaleItemCategory.GoalItemEvent && a.ID == goalItemEvent.SaleItemRef);
		if(!isPurchased)
		{
			if(saleItem != null)
			{
				if(saleItem.Payment > 0)
				{
					priceText = ManagerBase<DataManager>.Instance.GetPriceString(saleItem.Payment);
				}
				else if(saleItem.CostCoin > 0)
				{
					priceText = saleItem.CostCoin.ToNumberString();
					iconType = "Coin";
				}
				else if(saleItem.CostHeart > 0)
				{
					priceText = saleItem.CostHeart.ToNumberString();
					iconType = "Heart";
				}
				else if(saleItem.CostCrystal > 0)
				{
					priceText = saleItem.CostCrystal.ToNumberString();
					iconType = "Crystal";
				}
				else if(saleItem.CostTicket != null)
				{
					priceText = saleItem.CostTicket.Count.ToNumberString();
					iconType = "Ticket";
				}
			}
		}
		else
		{
			priceText = StringUtil.GetUIString("BTN_Paid");
		}

        // The button lives in the shared view and may have been hidden by another layout, so it is
        // activated here; it is enabled only before purchase.
        var btn = scrollview.transform.Find("Desc/Button");
        btn.gameObject.SetActive(true);
        btn.GetComponent<TButtonEnabler>().enableButton = !isPurchased;
        btn.Find("Label").GetComponent<UILabel>().text = priceText;
        btn.Find("Icon").gameObject.SetActive(!isPurchased && !string.IsNullOrEmpty(iconType));
        if (btn.Find("Icon").gameObject.activeSelf)
        {
			// For a ticket cost, the button is disabled when the avatar owns fewer of that ticket
			// than required, and the icon comes from the ticket ID rather than a currency name.
			if(saleItem.CostTicket != null)
			{
				if(ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(saleItem.CostTicket.ItemRef) < saleItem.CostTicket.Count)
				{
					btn.GetComponent<TButtonEnabler>().enableButton = false;
				}
				btn.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(saleItem.CostTicket.ItemRef);
			}
			else
			{
            	btn.Find("Icon").GetComponent<UITexture>().mainTexture  = ResourceHelper.GetItemIconTextureByName(iconType);
			}
        }
	}


	/// <summary>
	/// Same step list as the money accumulation view, using goal achieve progress (ActionValue and
	/// RewardStep), with a countdown to EndAt and the shared button hidden.
	/// </summary>
	void ResetGoalAchieveEventLayOut(Transform view)
	{
		if(view == null)
		{
			switch (payEvents[currentTab].eventData.EventType)
			{
				case PayEventType.GoalAchieveEvent:
				view = payEvents[currentTab].view;
				break;
			default:
				return;
			}
		}
		
		isRequestLock = false;
		
		var grid = view.Find("ScrollView/Slots").GetComponent<UIGrid>();
		var scrollview = view.Find("ScrollView").GetComponent<UIScrollView>();
		view.Find("BG").GetComponent<UIDragScrollView>().scrollView = scrollview;
		
		List<Transform> transList = new List<Transform>();
		foreach(Transform child in grid.transform)
		{
			transList.Add(child);
		}
		
		for(int i=0; i<transList.Count; i++)
		{
			transList[i].parent = null;
			Destroy(transList[i].gameObject);
			transList[i] = null;
		}
		
		var currentPayEvent = payEvents[currentTab];
		QuavaRix.GoalAchieveEvent goalAchieveEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().GoalAchieveEventList.Find(obj => obj.GoalAchieveEventRef == currentPayEvent.eventID);
		
		QuavaRix.AvatarGoalAchieveEvent listData = null;
		if(ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarGoalAchieveEventList != null)
		{
			listData = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarGoalAchieveEventList.Find(obj => obj.GoalAchieveEventRef == currentPayEvent.eventID);
		}
		
		var labelRemainTime = scrollview.transform.Find("Desc/RemainTime");
		StartCoroutine(CheckExpireTime(labelRemainTime, goalAchieveEvent.EndAt));

		foreach (QuavaRix.GoalAchieveEventStep step in goalAchieveEvent.StepList)
		{			
			var emptySlot = NGUITools.AddChild(grid.gameObject, moneyAccumulationSlotPrefab);
			emptySlot.name = step.Step.ToString("D2");
			
			int refId = goalAchieveEvent.GoalAchieveEventRef;
			short stepNo = step.Step;
			emptySlot.GetComponent<MoneyAccumulationSlot>().UpdateSlot(
				goalAchieveEvent, step, scrollview, ()=>OnClickGoalAchieve(emptySlot, refId, stepNo), listData == null ? 0 : listData.ActionValue, 
				(listData == null ? false : listData.RewardStep >= step.Step)
					, (listData == null ? false : (listData.RewardStep + 1 == step.Step))
			);
		}
		grid.Reposition();
		
        var btn = view.Find("ScrollView/Desc");
        btn.Find("Button").gameObject.SetActive(false);
	}

    /// <summary>
    /// Shows the event at currentTab: activates its view, applies or downloads its banner, stops
    /// running countdowns, and calls the layout method for its type. An empty list sends the UI
    /// back to the basic state instead.
    /// </summary>
    void ResetTabView()
	{
		if (payEvents.Count == 0)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			return;
		}

		// An index left over from a longer list wraps to the first event.
		if (currentTab >= payEvents.Count)
			currentTab = 0;
	
		PayEvent currentPayEvent = payEvents[currentTab];
		
		foreach (Transform child in eventView)
			child.gameObject.SetActive(child == currentPayEvent.view);

		// Types whose view scrolls keep their banner under "ScrollView/", so the path is prefixed
		// for them.
		if (!string.IsNullOrEmpty(currentPayEvent.imageUrl))
		{
			string imageDesc = "Desc/Image";

			switch (currentPayEvent.eventData.EventType)
			{
			case PayEventType.SpecialItemEvent:
			case PayEventType.Money_Incomming_All:
			case PayEventType.Money_Incomming_Daily:
			case PayEventType.Money_Outgoing_All:
			case PayEventType.Money_Outgoing_Daily:
			case PayEventType.GoalItemEvent:
			case PayEventType.GoalAchieveEvent:
				imageDesc = "ScrollView/"+imageDesc;
				break;
			}

			UITexture image = currentPayEvent.view.FindChild(imageDesc).GetComponent<UITexture>();

			// While downloading, the image is cleared and the wait panel plays. The tab index is
			// captured so that a download finishing after the user switched tabs neither stops the
			// new tab's wait panel nor overwrites its image.
			if(currentPayEvent.texture == null)
			{
				image.mainTexture = null;
				WaitingStart();
				var tab = this.currentTab;
				GameManager.Tools.imageDownloader.Download(currentPayEvent.imageUrl, GOAction<Texture2D>.New(image.gameObject).OnLive((a) => {
					if (a != null)
					{
						image.mainTexture = a;
						currentPayEvent.texture = a;
					}
					WaitingEnd(tab);
				}), true);
			}
			else
			{
	            image.mainTexture = currentPayEvent.texture;
			}
        }

		// Stopping every coroutine and setting the flag ends the previous tab's countdown before
		// the layout method starts a new one. CafeEvent has no layout method; it only gets its
		// banner here.
		StopAllCoroutines();
		isResetExpiredTime = true;
		switch (currentPayEvent.eventData.EventType)
		{
		        	case PayEventType.Attendance:
		        		ResetAttendanceLayOut(currentPayEvent.view);
		        		break;
			case PayEventType.AttendanceEvent:
				ResetAttendanceEventLayOut(currentPayEvent.view);
				break;
		        	case PayEventType.Money_Incomming_Daily:
				case PayEventType.Money_Incomming_All:
				case PayEventType.Money_Outgoing_Daily:
				case PayEventType.Money_Outgoing_All:
					ResetMoneyAccumulationEventLayOut(currentPayEvent.view);
					break;
		        	case PayEventType.SpecialItemEvent:
		        		ResetSpecialItemEventLayOut(currentPayEvent.view);
		        		break;
		        	case PayEventType.LuxuryItemEvent:
		        		ResetLuxuryItemEventLayOut(currentPayEvent.view);
		        		break;
		        	case PayEventType.PaymentFirstEvent:
		        		ResetPaymentFirstEventLayout(currentPayEvent.view);
		        		break;
		        	case PayEventType.GoalItemEvent:
		        		ResetGoalItemEventLayOut(currentPayEvent.view);
		        		break;
				case PayEventType.GoalAchieveEvent:
						ResetGoalAchieveEventLayOut(currentPayEvent.view);
						break;
				case PayEventType.AttendanceComebackEvent:
					ResetAttendanceComebackEventLayOut(currentPayEvent.view);
						break;
		}
	}

	/// <summary>
	/// Plays the wait panel found under "Child/WaitPanel", the panel used for banner downloads and
	/// separate from iapWaitPanel.
	/// </summary>
	void WaitingStart()
	{
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
	}

	void WaitingEnd()
	{
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
	}

	/// <summary>
	/// Stops the wait panel only if tab is still the current tab, so stale downloads are ignored.
	/// </summary>
	void WaitingEnd(int tab)
	{
		if (tab == currentTab)
		{
			WaitingEnd();
		}
	}


	/// <summary>
	/// iapWaitPanel stays up while a store purchase runs and is stopped on the first state update
	/// after the purchase ends.
	/// </summary>
	protected override void OnUpdateState()
	{
		base.OnUpdateState();
		
		if(iapWaitPanel.IsPlaying()){
			if(!CylarixHubMain.Instance.InProgressIAP()){
				iapWaitPanel.Stop();
			}
		}
	}

	/// <summary>
	/// Claims a basic attendance day. The click is ignored while a request is pending or the slot
	/// is not rewardable; the screen point is passed along with the month and day.
	/// </summary>
	void OnClickRewardSlot(GameObject slot)
	{
        if (isRequestLock)
        {
            return;
        }
        var info = ManagerBase<DataManager>.Instance.GetMyAvatar().Attendance;
		LoginEventSlot s = slot.GetComponent<LoginEventSlot>();
		if (!s.rewardable)
			return;

        isRequestLock = true;
		NetworkHelper.SendAttendanceBasicAttend(info.Month, s.dayNo, GUIUtil.UIWorldToUIScreenPoint(s.transform.position));
	}

	/// <summary>
	/// One handler serves both attendance event kinds; the current tab's type selects the regular
	/// or comeback request.
	/// </summary>
	void OnClickLoginEventRewardSlot(GameObject slot)
	{
        if (isRequestLock)
        {
            return;
        }

		var currentEvent = payEvents[currentTab];
		LoginEventSlot s = slot.GetComponent<LoginEventSlot>();
		if (!s.rewardable)
			return;
		
        isRequestLock = true;
		if(currentEvent.eventData.EventType == PayEventType.AttendanceEvent)
			NetworkHelper.SendAttendanceEventAttend(GUIUtil.UIWorldToUIScreenPoint(slot.transform.position), currentEvent.eventID, s.dayNo);
		else
			NetworkHelper.SendAttendanceComebackEventAttend(GUIUtil.UIWorldToUIScreenPoint(slot.transform.position), currentEvent.eventID, s.dayNo);
	}

	/// <summary>
	/// Claims the completion reward for either attendance event kind, with the same lock and
	/// rewardable checks as the day slots.
	/// </summary>
	void OnClickLoginEventFinishRewardSlot(GameObject slot)
	{
		if (isRequestLock)
		{
			return;
		}

		var currentEvent = payEvents[currentTab];
		LoginEventSlot s = slot.GetComponent<LoginEventSlot>();
		if (!s.rewardable)
			return;

		isRequestLock = true;
		if(currentEvent.eventData.EventType == PayEventType.AttendanceEvent)
			NetworkHelper.SendAttendanceEventReward(GUIUtil.UIWorldToUIScreenPoint(slot.transform.position), currentEvent.eventID);
		else
			NetworkHelper.SendAttendanceComebackEventReward(GUIUtil.UIWorldToUIScreenPoint(slot.transform.position), currentEvent.eventID);
	}

	/// <summary>
	/// The lock is taken before the lookup, so a click on an event no longer in the list sends
	/// nothing and stays locked until the next rebuild.
	/// </summary>
	public void OnClickMoneyAccumulation(GameObject view, int moneyAccumulationRef, short stepNo)
	{
		if (isRequestLock)
			return;

		isRequestLock = true;
		
		QuavaRix.MoneyAccumulationEvent moneyAccumEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().MoneyAccumulationEventList.Find(obj => obj.MoneyAccumulationEventRef == moneyAccumulationRef);
		if (moneyAccumEvent != null)
		{
            NetworkHelper.SendMoneyAccumulationEventRewardCollect(moneyAccumulationRef, moneyAccumEvent.Category, moneyAccumEvent.Period, stepNo, GUIUtil.UIWorldToUIScreenPoint(view.transform.position));
		}
	}

	
	public void OnClickGoalItem(GameObject view, int SaleItemRef, short stepNo)
	{
		if (isRequestLock)
			return;
		
		isRequestLock = true;
		NetworkHelper.SendGoalItemEventRewardCollect(SaleItemRef, stepNo, GUIUtil.UIWorldToUIScreenPoint(view.transform.position));
	}


	public void OnClickGoalAchieve(GameObject view, int goalAchieveEventRef, short stepNo)
	{
		if (isRequestLock)
			return;
		
		isRequestLock = true;
		
		NetworkHelper.SendGoalAchieveEventRewardCollect(goalAchieveEventRef, stepNo, GUIUtil.UIWorldToUIScreenPoint(view.transform.position));
	}


	/// <summary>
	/// Buys the current tab's special item, using only its first slot. A real-money cost goes to
	/// the platform store on Apple or Google builds; other builds begin a transaction and ask the
	/// server directly, finishing the transaction in the callback. In-game currency costs are
	/// checked against the wallet first, opening a shop or an alert when short.
	/// </summary>
	public void OnClickGetItem()
	{
		var currentEvent = payEvents[currentTab];
		QuavaRix.SpecialItemEvent item = currentEvent.eventData.EventInfo as QuavaRix.SpecialItemEvent;
		if (item == null || item.SlotList == null)
		{
			return;
		}
		
		// A purchase already in progress blocks a second one.
		if(CylarixHubMain.Instance.InProgressIAP()){
			return;
		}

		QuavaRix.SaleItem saleItemData = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category == QuavaRix.Blueprint.SaleItemCategory.SpecialItemEventSlot && a.ID == item.SlotList[0].SaleItemRef);		
		if (saleItemData != null)
		{
			//결제
			if (saleItemData.Payment > 0)
			{
				if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled())
				{
					ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(transform.position), AlertMessageType.Info, "alert_payment_disabled");
					return;
				}			
				
                // The Payment table is indexed by the sale item's payment ID.
                QuavaRix.Blueprint.Payment payment = BlueprintStorage.Instance.Tables.Payment[saleItemData.Payment];				
                if (payment != null)
                {	
					iapWaitPanel.Play();
					switch (GameConfig.Build.MarketType)
					{
					case QuavaRix.MarketType.AppleAppStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.AppleProductCode, saleItemData.ID);
						break;
					case QuavaRix.MarketType.GooglePlayStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.GoogleProductCode, saleItemData.ID);
						break;
					default:
						CylarixHubMain.Instance.BeginIAPTransaction();
	                    QuavaRix.PaymentInfo paymentInfo = new QuavaRix.PaymentInfo()
	                    {
	                        PaymentRef = payment.ID
	                    };
	                    NetworkHelper.SendSaleItemPaymentCollect(saleItemData.ID, paymentInfo, (QuavaRix.SaleItemPaymentResult result)=>{
							CylarixHubMain.Instance.FinishIAPTransaction();
	                    }, false);
						break;
					}
                }
				else
				{
					DCon.LogError("payment is null : " + saleItemData.ID);
				}
			}
			//코인
			else if (saleItemData.CostCoin > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < saleItemData.CostCoin)
				{
					ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
				}
				else
				{
                    NetworkHelper.SendSpecialItemEventBuy(saleItemData.ID);
				}
			}
			//하트
			else if (saleItemData.CostHeart > 0)
			{
				if ((int)ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart < saleItemData.CostHeart)
				{
					ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NotEnoughHeart");
				}
				else
				{
                    NetworkHelper.SendSpecialItemEventBuy(saleItemData.ID);
				}
			}
			//다이아몬드
			else if (saleItemData.CostCrystal > 0)
			{
				if ((int)ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < saleItemData.CostCrystal)
				{
					ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
				}
				else
				{
                    NetworkHelper.SendSpecialItemEventBuy(saleItemData.ID);
				}
			}
		}
	}

	public void OnClickGoCrystalShop()
	{
		ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
	}

	/// <summary>
	/// Closing works only when the popup is expanded; countdowns are stopped first so none can call
	/// Hide after the state change.
	/// </summary>
	public void OnClickClose()
	{
		if (!IsExpanded())
			return;
		
		StopAllCoroutines();
		isResetExpiredTime = true;
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// Back navigation is ignored while a store purchase is shown as running.
	/// </summary>
	void OnNavigateBack()
	{
		if(iapWaitPanel.IsPlaying()){
			return;
		}

		OnClickClose();
	}

    /// <summary>
    /// Back-fills the day after the last attended one; with LastAttendDayNo 10, it looks for day
    /// 11. When the last attended day has already reached CanAttendDayNo, this is a paid back-fill:
    /// the crystal cost is chosen as in ResetAttendanceLayOut, and a shortage shows a warning and
    /// returns without locking.
    /// </summary>
    public void OnClickSupply(GameObject button)
    {
        var attendanceInfo = ManagerBase<DataManager>.Instance.GetMyAvatar().Attendance;
        var avatarAttendance = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendance;

        if (isRequestLock)
        {
            return;
        }
        foreach(var day in attendanceInfo.DayList)
        {
            if (day.DayNo == avatarAttendance.LastAttendDayNo + 1)
            {
                if(avatarAttendance.LastAttendDayNo >= avatarAttendance.CanAttendDayNo)
                {
                    int cost = 0;
                    switch (avatarAttendance.RemainExtraCount)
                    {
                        case 3:
                            cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost1);
                            break;
                        case 2:
                            cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost2);
                            break;
                        case 1:
                            cost = BlueprintStorage.Instance.GetConstantInt(ConstantType.AttendanceBasicExtraAttendCost3);
                            break;
                    }

                    if(ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < cost)
                    {
                        JobHelper.Push(Jobs.WarningMessage("UnderflowCrystal", null));
                        return;
                    }
                }

                NetworkHelper.SendAttendanceBasicExtraAttend(attendanceInfo.Month, day.DayNo, GUIUtil.UIWorldToUIScreenPoint(button.transform.position));
                break;
            }
        }
        
        // The lock is set once the loop ends; the next attendance rebuild clears it.
        isRequestLock = true;
    }

	/// <summary>
	/// Opens the link only for a CafeEvent that has a banner URL.
	/// </summary>
	public void OnClickWebLink(GameObject button)
	{
		var currentEvent = payEvents[currentTab];
		if( currentEvent.eventData.EventType == PayEventType.CafeEvent && 
			!string.IsNullOrEmpty(currentEvent.imageUrl))
		{
			Application.OpenURL(currentEvent.linkUrl);
		}
	}


	
	/// <summary>
	/// Buys the current goal item; it returns unless the current tab is a goal item event. The
	/// store purchase passes eventID, which for goal items equals the SaleItemRef. A ticket cost
	/// sends a buy only when enough tickets are owned, and shows nothing otherwise.
	/// </summary>
	public void OnClickGoalItemPayButton(GameObject button)
	{
		PayEvent currentEvent = payEvents[currentTab];
		if (currentEvent.eventData.EventType != PayEventType.GoalItemEvent)
			return;
		
		
		QuavaRix.GoalItemEvent goalItemEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().GoalItemEventList.Find(obj => obj.SaleItemRef == currentEvent.eventID);		
		QuavaRix.SaleItem saleItemData = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category == QuavaRix.Blueprint.SaleItemCategory.GoalItemEvent && a.ID == goalItemEvent.SaleItemRef);		
		if (saleItemData != null)
		{
			//결제
			if (saleItemData.Payment > 0)
			{
				if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled())
				{
					ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(button.transform.position), AlertMessageType.Info, "alert_payment_disabled");
					return;
				}			
				QuavaRix.Blueprint.Payment payment = BlueprintStorage.Instance.Tables.Payment[saleItemData.Payment];				
				if (payment != null)
				{	
					iapWaitPanel.Play();
					switch (GameConfig.Build.MarketType)
					{
					case QuavaRix.MarketType.AppleAppStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.AppleProductCode, currentEvent.eventID);
						break;
					case QuavaRix.MarketType.GooglePlayStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.GoogleProductCode, currentEvent.eventID);
						break;
					default:
						CylarixHubMain.Instance.BeginIAPTransaction();
						QuavaRix.PaymentInfo paymentInfo = new QuavaRix.PaymentInfo()
						{
							PaymentRef = payment.ID
						};
						NetworkHelper.SendSaleItemPaymentCollect(currentEvent.eventID, paymentInfo, (QuavaRix.SaleItemPaymentResult result)=>{
							CylarixHubMain.Instance.FinishIAPTransaction();
						}, false);
						break;
					}
				}
				else
				{
					DCon.LogError("payment is null : " + saleItemData.Payment);
				}
			}
			//코인
			else if (saleItemData.CostCoin > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < saleItemData.CostCoin)
				{
					ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
				}
				else
				{
					NetworkHelper.SendGoalItemEventBuy(goalItemEvent.SaleItemRef);
				}
			}
			//하트
			else if (saleItemData.CostHeart > 0)
			{
				if ((int)ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart < saleItemData.CostHeart)
				{
					ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NotEnoughHeart");
				}
				else
				{
					NetworkHelper.SendGoalItemEventBuy(goalItemEvent.SaleItemRef);
				}
			}
			//다이아몬드
			else if (saleItemData.CostCrystal > 0)
			{
				if ((int)ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < saleItemData.CostCrystal)
				{
					ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
				}
				else
				{
					NetworkHelper.SendGoalItemEventBuy(goalItemEvent.SaleItemRef);
				}
			}
			//티켓
			else if (saleItemData.CostTicket.Count > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(saleItemData.CostTicket.ItemRef) >= saleItemData.CostTicket.Count)
				{					
					NetworkHelper.SendGoalItemEventBuy(goalItemEvent.SaleItemRef);
				}
			}
		}
	}

	
	/// <summary>
	/// Rebuilds payEvents from the avatar's event list. Each known type is mapped to a PayEvent
	/// with its view child; unknown types are skipped. The list is then sorted, tab objects are
	/// created, category visibility is set, and SetCategoryActive picks the tab.
	/// </summary>
	void ResetEventTabs()
	{
		payEvents.Clear();
        NGUITools.DestroyChildren(tabs.transform);
		var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		foreach (EventData eventData in myAvatar.EventData.EventList)
		{			
			switch (eventData.EventType)
			{
                case PayEventType.AttendanceEvent:
                {
					QuavaRix.AttendanceEvent info = eventData.EventInfo as QuavaRix.AttendanceEvent;
                    PayEvent data = new PayEvent()
                    {
						eventID = info.AttendanceEventRef,
						imageUrl = info.ImageUrl,
						eventCategory = info.EventCategory,
                        view = eventView.Find("AttendanceEvent"),
                        sort = info.EventSort,
                        eventData = eventData
                    };
                    payEvents.Add(data);
				}
				break;
               	case PayEventType.AttendanceComebackEvent:
                {
					QuavaRix.AttendanceComebackEvent info = eventData.EventInfo as QuavaRix.AttendanceComebackEvent;
                    PayEvent data = new PayEvent()
                    {
						eventID = info.AttendanceComebackEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("AttendanceEvent"),
                        sort = info.EventSort
					};

                    payEvents.Add(data);
				}
				break;

                case PayEventType.Attendance:
				{
					QuavaRix.AttendanceBasic info = eventData.EventInfo as QuavaRix.AttendanceBasic;
					PayEvent data = new PayEvent()
					{
						eventID = 0,
						imageUrl = null,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("Attendance"),
						sort = info.EventSort
					};
					payEvents.Add(data);
				}
				break;
			   	case PayEventType.PaymentFirstEvent:
				{
					QuavaRix.PaymentFirstEvent info = eventData.EventInfo as QuavaRix.PaymentFirstEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.PaymentFirstEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("PaymentFirstEvent"),
						sort = info.EventSort
					};
					payEvents.Add(data);
				}
				break;			   	
				case PayEventType.SpecialItemEvent:
				{
					QuavaRix.SpecialItemEvent info = eventData.EventInfo as QuavaRix.SpecialItemEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.SpecialItemEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("SpecialItemEvent"),
						title = info.Title,
						sort = info.EventSort
					};
					payEvents.Add(data);
				}
				break;
				case PayEventType.LuxuryItemEvent:
				{
					QuavaRix.SpecialItemEvent info = eventData.EventInfo as QuavaRix.SpecialItemEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.SpecialItemEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("LuxuryItemEvent"),
						title = info.Title,
						sort = info.EventSort
					};
					payEvents.Add(data);
				}
				break;
				case PayEventType.Money_Incomming_Daily:
				case PayEventType.Money_Incomming_All:
				case PayEventType.Money_Outgoing_Daily:
				case PayEventType.Money_Outgoing_All:
				{
					QuavaRix.MoneyAccumulationEvent info = eventData.EventInfo as QuavaRix.MoneyAccumulationEvent;
					PayEvent data = new PayEvent()
					{
                        eventID = info.MoneyAccumulationEventRef,
                        imageUrl = info.ImageUrl,
                        eventData = eventData,
                        eventCategory = info.EventCategory,
                        view = eventView.Find("MoneyAccumulationEvent"),
						sort = info.EventSort
					};
					payEvents.Add(data);						
				}
				break;
				case PayEventType.CafeEvent:
				{
					QuavaRix.BannerEvent info = eventData.EventInfo as QuavaRix.BannerEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.BannerEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("WebLink"),
						title = info.Title,
						linkUrl = info.LinkUrl,
						sort = info.EventSort
					};
					payEvents.Add(data);		
				}
				break;

				case PayEventType.GoalItemEvent:
				{
					QuavaRix.GoalItemEvent info = eventData.EventInfo as QuavaRix.GoalItemEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.SaleItemRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.EventCategory,
						view = eventView.Find("MoneyAccumulationEvent"),
						sort = info.EventSort,
						title = info.Title
					};
					payEvents.Add(data);						
				}
				break;
				
				case PayEventType.GoalAchieveEvent:
				{
					QuavaRix.GoalAchieveEvent info = eventData.EventInfo as QuavaRix.GoalAchieveEvent;
					PayEvent data = new PayEvent()
					{
						eventID = info.GoalAchieveEventRef,
						imageUrl = info.ImageUrl,
						eventData = eventData,
						eventCategory = info.Category,
						view = eventView.Find("MoneyAccumulationEvent"),
						sort = info.Sort,
						title = info.Title
					};
					payEvents.Add(data);						
				}
				break;
				
				default:
					break;
			}
		}

		// Sorting
		payEvents.Sort(delegate(PayEvent obj1, PayEvent obj2) {
			// Ascending order by sort. Subtracting two shorts cannot overflow an int. List.Sort is
			// not stable, so events with equal sort values may change relative order.
			return obj1.sort - obj2.sort;
		});

        int i = 0;
		foreach(var payEvent in payEvents)
		{
			// Existing tabs are looked up by the plain index; new tabs are named with the
			// two-digit index, which OnClickTab parses back into currentTab.
			Transform trans = transform.FindChild("Child/Tabs/"+i);
			if (trans == null)
			{
				trans = NGUITools.AddChild(tabs.gameObject, tabPrefab).transform;
				trans.name = i.ToString("D2");

				// A missing title falls back to the UI string "Event_" plus the event type name.
				if (string.IsNullOrEmpty(payEvent.title))
				{
					payEvent.title = StringUtil.GetUIString("Event_"+payEvent.eventData.EventType);
				}
				trans.Find("On/Label").GetComponent<UILabel>().text = payEvent.title;
				trans.Find("Off/Label").GetComponent<UILabel>().text = payEvent.title;

				// Clicking the "Off" state calls OnClickTab with this tab's GameObject, and
				// dragging it scrolls the tab list.
				UIEventTrigger eventTrigger = trans.FindChild("Off").GetComponent<UIEventTrigger>();
				EventDelegate delegate1 = new EventDelegate(this, "OnClickTab");
				delegate1.parameters[0] = new EventDelegate.Parameter { obj = trans.gameObject, field = "gameObject" };
				EventDelegate.Set(eventTrigger.onClick, delegate1);
				eventTrigger.transform.GetComponent<UIDragScrollView>().scrollView = tabs.transform.parent.GetComponent<UIScrollView>();
				if (trans.gameObject.activeSelf && currentTab < 0)
					int.TryParse(trans.name, out currentTab);
			}

			++i;
		}

		// A category button is shown when any event has that category. If the current category has
		// no events, it moves to the next number; for example, with nothing in 1 or 2, j=1 moves
		// it to 2 and j=2 moves it to 3.
		for (int j = 1; j <= 4; j++)
		{
			bool exists = false;
			for (int k = 1; k <= 4; k++)
			{
				if (payEvents.Exists(obj => obj.eventCategory == j))
				{
					exists = true;
					break;
				}
			}
			
			categories.transform.FindChild(j.ToString()).gameObject.SetActive(exists);
			
			if(j == currentCategory && exists == false)
				currentCategory = j + 1;
		}

		SetCategoryActive();
	}

	/// <summary>
	/// Toggles On/Off for each tab by position. The "New" badge is shown only on unselected tabs,
	/// and comes from the matching payEvents entry.
	/// </summary>
	void SetTabActive()
	{
		int i = 0;
		foreach (Transform trans in tabs.transform)
		{
			bool active = (i == currentTab);
			trans.FindChild("On").gameObject.SetActive(active);
			trans.FindChild("Off").gameObject.SetActive(!active);
			++i;

            if (!active)
                trans.FindChild("Off/New").gameObject.SetActive(payEvents[i - 1].eventData.IsNew());
  		}
		
		tabs.Reposition();
	}

	/// <summary>
	/// Highlights the current category and marks other categories as new when any of their events
	/// is new. It then shows only the tabs of that category and chooses currentTab.
	/// </summary>
	void SetCategoryActive()
	{
        int i = 1;
		foreach (Transform t in categories.transform)
		{
			bool active = (i == currentCategory);
			t.FindChild("On").gameObject.SetActive(active);
			t.FindChild("Off").gameObject.SetActive(!active);

			if (!active)
			{
				// Exists runs immediately, so the lambda reads the current value of i.
				bool isNew = payEvents.Exists(a => { return a.eventCategory == i && a.eventData.IsNew(); });
			    t.FindChild("Off/New").gameObject.SetActive(isNew);
			}
		    ++i;
		}

		categories.Reposition();

        i = 0;
		int selectedTab = 0;
		// selectedTab moves past leading hidden tabs to the first visible one, unless currentTab
		// is visible, which wins. For tab categories [1,1,2,2], category 2 and currentTab 0, the
		// result is 2.
		foreach (Transform t in tabs.transform)
		{
			t.gameObject.SetActive(payEvents[i].eventCategory == currentCategory);
			
			if(!t.gameObject.activeSelf && selectedTab == i)
				++selectedTab;
			else if(t.gameObject.activeSelf && currentTab == i)
				selectedTab = currentTab;
			
			++i;
		}
		currentTab = selectedTab;
		SetTabActive();
	}
	
	/// <summary>
	/// A tab name such as "03" sets currentTab to 3 before the tab states and the view are
	/// refreshed.
	/// </summary>
	public void OnClickTab(GameObject tab)
	{
		if (tab != null)
		{
			int.TryParse(tab.name, out currentTab);
			WaitingEnd();
			SetTabActive();
			ResetTabView();
		}
	}

	/// <summary>
	/// A change only happens for a different category. The tab list's scroll view is then reset to
	/// its top so the newly visible tabs start in view.
	/// </summary>
	public void OnClickCategory(GameObject tab)
	{
		if (tab != null)
		{
            int iTab = currentCategory;
			if (int.TryParse(tab.name, out iTab))
			{
				if(currentCategory != iTab)
				{
					currentCategory = iTab;
					WaitingEnd();
					SetCategoryActive();
					ResetTabView();
					var view = tabs.transform.parent.GetComponent<UIScrollView>();
					view.ResetPosition();
					view.panel.clipOffset = new Vector2(0, 0);
					view.transform.localPosition = new Vector2(0, 0);
				}
			}
		}
	}

	/// <summary>
	/// Reloads event data and opens the tab of the given type, also matching eventId when it is
	/// non-zero. If none matches, the first event is used. currentCategory is set to the event's
	/// category so that SetCategoryActive keeps currentTab visible; with no events at all, the UI
	/// returns to the basic state.
	/// </summary>
	public void SetForceActivateTab(PayEventType forceTab, bool force = true, long eventId = 0)
	{
		isForce = force;
		ManagerBase<DataManager>.Instance.GetMyAvatar().ResetEventData();
		if (isForce)
		{
			ResetEventTabs();
			if (payEvents == null || payEvents.Count == 0)
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
				MainHUDWidget.SetDirtyView();
			}
			else
			{
				PayEvent currentEvent = null;
				if (eventId == 0)
					currentEvent = payEvents.Find(obj => obj.eventData.EventType == forceTab);
				else
					currentEvent = payEvents.Find(obj => obj.eventData.EventType == forceTab && eventId == obj.eventID);

				if (currentEvent == null)
				{
					currentEvent = payEvents[0];
					forceTab = currentEvent.eventData.EventType;
				}
				
				currentTab = payEvents.IndexOf(currentEvent);
				currentCategory = currentEvent.eventCategory;
				SetCategoryActive();
				SetTabActive();
				ResetTabView();
			}
			isForce = false;
		}
	}
}

/*
 * Runs a road-shop sell popup that lists the player's seed or stuff storage in a reusable grid and
 * lets the player pick an item, a count and a coin price, plus an advert option, before sending a
 * sell request. Picking a slot sets the selected cell, count and price bounds, then fills the
 * right panel through SetSellItem. The count and coin handlers share sellCount, sellCoinPrice and
 * the min/max price fields, recomputing the bounds whenever the count changes. Advert availability
 * depends on the town's CanAdvertAt time: a coroutine counts down until it passes, and a
 * crystal-paid skip re-checks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoadShopSellWidget : PopupBaseType1
{
    public UIReuseGrid uiGrid;
    public Transform tabs;
    public Transform rightChildView;
    public short slotNo;
    private StorageStuffData stuffData;
    private StorageStuffData seedData;
    private RoadShopCellData selectedSlotData;
    /// <summary>
    /// Upper limit for sellCount: the blueprint per-sale cap or the owned count, whichever is
    /// smaller.
    /// </summary>
    private int sellMaxCount;
    private int sellCount;
    private int sellCoinPrice;
    /// <summary>
    /// Price bounds are the unit price times sellCount times the blueprint ratios, truncated to
    /// int; the minimum never drops below 1.
    /// </summary>
    private int coinMinPrice;
    private int coinMaxPrice;
    private float constantMinRate;
    private float constantMaxRate;
    private UIScrollView scrollView;
    private QuavaRix.RoadShopItemAdvertState adState;

    private const int TabIndexSeed = 0;
    private const int TabIndexStuff = 1;
    private int currentTabIndex;

    /// <summary>
    /// Cleared on every ResetLayout and by the third callback of the cooldown-skip request; while
    /// true, OnClickAdCoolTimeSkip does nothing.
    /// </summary>
    private bool isRequestLock = false;
    /// <summary>
    /// Press time on the advert button, accumulated in Update; the description tooltip opens once
    /// it passes 0.3 seconds.
    /// </summary>
    private float timeDelta = 0f;
    private bool isPressed = false;
    private bool isShowDescTooltip = false;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
        // Restores the tab saved by OnClickClose or OnClickOk, so the popup reopens on the last
        // tab used.
        currentTabIndex = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.RoadShopSell);
        adState = QuavaRix.RoadShopItemAdvertState.Advert;
        constantMinRate = BlueprintStorage.Instance.GetConstantFloat(QuavaRix.Blueprint.ConstantType.RoadShopMinPriceRatio);
        constantMaxRate = BlueprintStorage.Instance.GetConstantFloat(QuavaRix.Blueprint.ConstantType.RoadShopMaxPriceRatio);
    }

    private void Update()
    {
        base.Update();
        // isShowDescTooltip stops the tooltip being reopened every frame while the button stays
        // held.
        if (isPressed && !isShowDescTooltip)
        {
            timeDelta += Time.deltaTime;
            if (timeDelta > 0.3f)
                ShowDescToolTip();
        }
    }

    protected override void OnUpdateView()
    {
        // Clears press state so a press left over from a previous showing cannot trigger the
        // tooltip.
        isPressed = false;
        isShowDescTooltip = false;

        stuffData = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        seedData = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
        // Tab labels show used/capacity for seed (tab "0") and stuff (tab "1").
        tabs.Find("0/Label").GetComponent<UILabel>().text = seedData.TotalCount.ToString() + "/" + seedData.Capacity.ToString();
        tabs.Find("1/Label").GetComponent<UILabel>().text = stuffData.TotalCount.ToString() + "/" + stuffData.Capacity.ToString();
        // Both tabs are turned off first so only the current one shows as on; ActivateTab also
        // rebuilds the grid.
        DeactivateTab(TabIndexSeed);
        DeactivateTab(TabIndexStuff);
        ActivateTab(currentTabIndex);
        ResetLayout();
        // No item is selected after a refresh, so the right panel is hidden and its empty
        // placeholder shown.
        rightChildView.gameObject.SetActive(false);
        rightChildView.parent.Find("Empty").gameObject.SetActive(true);
    }

    private void ResetLayout()
    {
        // Rebuilding the list also releases any pending request lock.
        isRequestLock = false;
        uiGrid.ResetPosition();
        uiGrid.ClearItem(false);
        // currentTabIndex picks the storage: TabIndexSeed shows seeds, any other value shows
        // stuff.
        StorageStuffData storageData = currentTabIndex == TabIndexSeed ? seedData : stuffData;
        Transform emptyTextObject = uiGrid.transform.parent.Find("Empty");
        if (storageData.Items.Count == 0)
        {
            emptyTextObject.gameObject.SetActive(true);
            emptyTextObject.GetComponent<UILabel>().text = StringUtil.GetUIString(currentTabIndex == TabIndexSeed ? "Storage_EmptySilo" : "Storage_EmptyBarn");
        }
        else
        {
            emptyTextObject.gameObject.SetActive(false);
        }

        // Cells get consecutive indices in the storage dictionary's enumeration order, starting at
        // 0.
        int index = 0;
        foreach (var kv in storageData.Items)
        {
            // EventDelegate binds the handlers by method name string, so renaming OnClickItemSlot,
            // OnPressItemSlot or OnReleaseItemSlot means updating these strings.
            uiGrid.AddItem(new RoadShopCellData(index, kv.Value, new EventDelegate(this, "OnClickItemSlot"), new EventDelegate(this, "OnPressItemSlot"), new EventDelegate(this, "OnReleaseItemSlot")), false);
            index++;
        }
        uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        uiGrid.UpdateAll();
    }

    public void OnClickClose()
    {
        // Clicks are ignored unless the popup is fully expanded.
        if (!IsExpanded())
            return;
        // Saves the current tab for Start to restore next time.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.RoadShopSell, currentTabIndex);
        ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopSell Widget");
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickItemSlot(GameObject slot)
    {
        if (!IsExpanded())
            return;

        // Worked example: owning 7 with a per-sale cap of 10 gives sellMaxCount 7 and sellCount
        // min(7, max(3, 1)) = 3; at unit price 20 the price starts at 60, and ratios of 0.5 and
        // 2.0 would give bounds 30 and 120.
        selectedSlotData = slot.GetComponent<SellbyNpcSlot>().roadShopCellData;
        int maxPossibleCount = selectedSlotData.Data.Count;
        sellMaxCount = Mathf.Min(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopItemSellCountMax), maxPossibleCount);
        // Starts at half the owned count, rounded down, but at least 1 so a single owned item can
        // still be sold.
        sellCount = Mathf.Min(sellMaxCount, Mathf.Max(maxPossibleCount / 2, 1));
        sellCoinPrice = selectedSlotData.Data.StuffRef.Price * sellCount;
        coinMinPrice = Mathf.Max(1, (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMinRate));
        coinMaxPrice = (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMaxRate);
        SetSellItem(slot);
    }

    public void OnPressItemSlot(GameObject focus)
    {
        var slot = focus.GetComponent<SellbyNpcSlot>();
        ShowTooltip(focus.transform, slot.seletedRefId, StorageType.Stuff);
    }

    public void OnReleaseItemSlot()
    {
    }

    private void ShowTooltip(Transform slot, int refId, StorageType type)
    {
        // Any open storage tooltip is hidden before a new one is shown, so only one stays open.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
            HideTooltip();

        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem;
        widget.UpdateView(refId, slot.transform, type, true);
    }

    private void HideTooltip()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
    }

    private void SetSellItem(GameObject slot)
    {
        // Nothing to show until OnClickItemSlot has chosen a slot.
        if (selectedSlotData == null)
            return;

        rightChildView.parent.Find("Empty").gameObject.SetActive(false);
        rightChildView.gameObject.SetActive(true);
        // Icon and name are copied from the clicked grid slot's component, not looked up again.
        rightChildView.Find("Item/Icon").GetComponent<UITexture>().mainTexture = slot.GetComponent<SellbyNpcSlot>().itemTexture.mainTexture;
        rightChildView.Find("Item/Name").GetComponent<UILabel>().text = slot.GetComponent<SellbyNpcSlot>().itemName;
        rightChildView.Find("Item/Count").GetComponent<LongKeyTarget>().UpdateTargetValue(sellCount);
        // The long-press count buttons get the same range the click handlers enforce, 1 to
        // sellMaxCount, and report back through UpdateCountInfo.
        rightChildView.Find("Item/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, sellMaxCount, 1, 1);
        rightChildView.Find("Item/Minus").GetComponent<LongKeyTrigger>().SetCallback(delegate () { UpdateCountInfo(); });
        rightChildView.Find("Item/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, sellMaxCount, 1, 1);
        rightChildView.Find("Item/Plus").GetComponent<LongKeyTrigger>().SetCallback(delegate () { UpdateCountInfo(); });
        rightChildView.Find("Coin/Label").GetComponent<LongKeyTarget>().UpdateTargetValue(sellCoinPrice);
        // The long-press coin buttons are bounded by the current coinMinPrice and coinMaxPrice;
        // each step calls UpdatePriceInfo.
        rightChildView.Find("Coin/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, coinMaxPrice, coinMinPrice, 1);
        rightChildView.Find("Coin/Minus").GetComponent<LongKeyTrigger>().SetCallback(delegate () { UpdatePriceInfo(); });
        rightChildView.Find("Coin/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, coinMaxPrice, coinMinPrice, 1);
        rightChildView.Find("Coin/Plus").GetComponent<LongKeyTrigger>().SetCallback(delegate () { UpdatePriceInfo(); });
        // Sets the advert toggle or the cooldown timer for the newly shown item.
        SetAdState();
    }

    private void UpdateCountInfo()
    {
        if (selectedSlotData == null)
            return;

        // After a long-press step the displayed values are the source of truth, so the count and
        // price fields are read back from the LongKeyTarget components.
        sellCount = rightChildView.Find("Item/Count").GetComponent<LongKeyTarget>().GetCurrentValue();
        sellCoinPrice = rightChildView.Find("Coin/Label").GetComponent<LongKeyTarget>().GetCurrentValue();

        // A new count moves the price bounds, so they are recomputed and pushed to the coin
        // buttons before the price is clamped.
        coinMinPrice = Mathf.Max(1, (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMinRate));
        coinMaxPrice = (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMaxRate);
        rightChildView.Find("Coin/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, coinMaxPrice, coinMinPrice, 1);
        rightChildView.Find("Coin/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, coinMaxPrice, coinMinPrice, 1);

        UpdatePriceInfo();
    }

    private void UpdatePriceInfo()
    {
        sellCoinPrice = rightChildView.Find("Coin/Label").GetComponent<LongKeyTarget>().GetCurrentValue();
        // Clamps into [coinMinPrice, coinMaxPrice] and writes the clamped value to the label as
        // formatted number text.
        if (sellCoinPrice >= coinMaxPrice)
        {
            sellCoinPrice = coinMaxPrice;
        }
        else if (sellCoinPrice <= coinMinPrice)
        {
            sellCoinPrice = coinMinPrice;
        }
        rightChildView.Find("Coin/Label").GetComponent<UILabel>().text = sellCoinPrice.ToNumberString();
    }

    public void OnClickCountPlus()
    {
        if (selectedSlotData == null)
            return;

        // Blocks going past sellMaxCount; OnClickCountMinus likewise keeps sellCount at least 1.
        if (sellCount >= sellMaxCount)
            return;

        sellCount++;
        // The price moves by one unit price, so any markup the player set is kept as a fixed
        // amount: count 3 at 70 with unit 20 becomes count 4 at 90, and UpdateSellInfo then clamps
        // it to the new bounds.
        sellCoinPrice += selectedSlotData.Data.StuffRef.Price;

        coinMinPrice = Mathf.Max(1, (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMinRate));
        coinMaxPrice = (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMaxRate);
        rightChildView.Find("Coin/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, coinMaxPrice, coinMinPrice, 1);
        rightChildView.Find("Coin/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, coinMaxPrice, coinMinPrice, 1);
        UpdateSellInfo();
    }

    public void OnClickCountMinus()
    {
        if (selectedSlotData == null)
            return;

        if (sellCount <= 1)
            return;

        sellCount--;
        sellCoinPrice -= selectedSlotData.Data.StuffRef.Price;

        coinMinPrice = Mathf.Max(1, (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMinRate));
        coinMaxPrice = (int)(selectedSlotData.Data.StuffRef.Price * sellCount * constantMaxRate);
        rightChildView.Find("Coin/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, coinMaxPrice, coinMinPrice, 1);
        rightChildView.Find("Coin/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, coinMaxPrice, coinMinPrice, 1);
        UpdateSellInfo();
    }

    public void OnClickCoinPlus()
    {
        if (selectedSlotData == null)
            return;

        if (sellCoinPrice >= coinMaxPrice)
            return;
        // Coin steps are one coin each; the guard keeps the value within the bounds before
        // UpdateSellInfo clamps it again.
        sellCoinPrice++;
        UpdateSellInfo();
    }

    public void OnClickCoinMinus()
    {
        if (selectedSlotData == null)
            return;

        if (sellCoinPrice <= coinMinPrice)
            return;
        sellCoinPrice--;
        UpdateSellInfo();
    }

    private void UpdateSellInfo()
    {
        if (selectedSlotData == null)
            return;

        // Clamps sellCoinPrice to the bounds before pushing count and price to the display
        // targets, so the display stays within the price range.
        if (sellCoinPrice >= coinMaxPrice)
        {
            sellCoinPrice = coinMaxPrice;
        }
        else if (sellCoinPrice <= coinMinPrice)
        {
            sellCoinPrice = coinMinPrice;
        }
        rightChildView.Find("Item/Count").GetComponent<LongKeyTarget>().UpdateTargetValue(sellCount);
        rightChildView.Find("Coin/Label").GetComponent<LongKeyTarget>().UpdateTargetValue(sellCoinPrice);
    }

    private void SetAdState()
    {
        Transform adView = rightChildView.FindChild("AD");
        Transform adTimeView = rightChildView.FindChild("ADTime");

        // Advertising is allowed once the town road shop's CanAdvertAt is at or before server
        // time; the check then starts on, and the player can untick it.
        var canAt = ManagerBase<DataManager>.Instance.GetTown().RoadShop.CanAdvertAt;
        if (canAt <= ManagerBase<NetworkManager>.Instance.Now)
        {
            adState = QuavaRix.RoadShopItemAdvertState.Advert;
            adView.gameObject.SetActive(true);
            adView.FindChild("Check").gameObject.SetActive(true);
            adTimeView.gameObject.SetActive(false);
        }
        else
        {
            // While cooling down, adState is None and the timer view runs a countdown that calls
            // this method again when it ends.
            adState = QuavaRix.RoadShopItemAdvertState.None;
            adView.gameObject.SetActive(false);
            adTimeView.gameObject.SetActive(true);
            StartCoroutine(CalcTimeCrystal(adView, adTimeView, canAt));
        }
    }

    IEnumerator CalcTimeCrystal(Transform adView, Transform adTimeView, System.DateTime canAdAt)
    {
        UILabel time = adTimeView.FindChild("Time").GetComponent<UILabel>();
        UILabel crystal = adTimeView.Find("Crystal/Label").GetComponent<UILabel>();
        // The skip cost comes from a blueprint constant and is shown next to the timer.
        int crystalCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal);

        while (true)
        {
            var spanTime = canAdAt - ManagerBase<NetworkManager>.Instance.Now;

            // The loop updates the label once per real-time second, using WaitForSecondsRealtime
            // so the Unity time scale does not affect it.
            if ((int)spanTime.TotalSeconds > 0)
            {
                time.text = StringUtil.GetFullTimeSpanString(spanTime);
                crystal.text = crystalCount.ToString();
                yield return new WaitForSecondsRealtime(1f);
            }
            else
            {
                // When under a second is left (for example 0.4 s, whose int part is 0), it waits
                // that remainder, then lets SetAdState decide the new state and ends the loop.
                if (spanTime.TotalSeconds > 0)
                {
                    yield return new WaitForSecondsRealtime((float)spanTime.TotalSeconds);
                }
                SetAdState();
                break;
            }
        }
    }

    public void OnClickAD()
    {
        if (!IsExpanded())
            return;

        // Toggles advert inclusion; the check mark follows the new state.
        if (adState == QuavaRix.RoadShopItemAdvertState.Advert)
            adState = QuavaRix.RoadShopItemAdvertState.None;
        else
            adState = QuavaRix.RoadShopItemAdvertState.Advert;

        rightChildView.Find("AD/Check").gameObject.SetActive(adState == QuavaRix.RoadShopItemAdvertState.Advert);
    }

    public void OnPressAD()
    {
        // Starts the hold timer that Update checks; release resets it and closes the tooltip.
        timeDelta = 0f;
        isPressed = true;
    }

    public void OnReleaseAD()
    {
        timeDelta = 0f;
        isPressed = false;
        HideDescToolTip();
    }

    private void HideDescToolTip()
    {
        if (isShowDescTooltip)
        {
            isShowDescTooltip = false;
            ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
        }
    }

    private void ShowDescToolTip()
    {
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Message"))
            HideTooltip();

        // The flag is set before showing, so Update does not open the tooltip again while the
        // button is held.
        isShowDescTooltip = true;
        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage;
        // The text comes from the UI string table and is anchored at the advert check mark.
        widget.UpdateViewByText(BlueprintStorage.Instance.GetUIString("Tooptip_RoadShopAD"), rightChildView.Find("AD/Check").gameObject.transform, 2.0f);
    }

    public void OnClickOk()
    {
		if (!IsExpanded())
			return;

        if (selectedSlotData == null)
            return;

        // Sends the slot number, item ID, chosen price, count as a short and advert state, then
        // saves the tab and closes this popup.
        if (sellCount != 0)
        {
			NetworkHelper.SendRoadShopItemSell(slotNo, selectedSlotData.Data.StuffRef.ID, sellCoinPrice, (short)sellCount, adState);
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.RoadShopSell, currentTabIndex);
			ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopSell Widget");
			// If the road shop widget is open it is marked isLock after the request is sent.
			var widget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
			if (widget != null)
				widget.isLock = true;
		}
	}

    public void OnClickAdCoolTimeSkip()
    {
		if (!IsExpanded())
			return;

        if (selectedSlotData == null)
            return;

        if (isRequestLock)
            return;

        // The crystal button stays disabled until one of the request callbacks runs.
        rightChildView.FindChild("ADTime/Crystal").GetComponent<TButtonEnabler>().enableButton = false;
        // The three callbacks are wrapped with GOAction on this gameObject: the first re-enables
        // the button and re-checks advert state, the second re-enables it and opens the diamond
        // shop, and the third clears isRequestLock.
        NetworkHelper.SendRoadShopAdvertCoolTimeSkip(GOAction.New(gameObject).OnLive(delegate () { ChangeCanAdAt();
            return; }), GOAction.New(gameObject).OnLive(delegate () { ShowDiamondShop();
            return; }), GOAction.New(gameObject).OnLive(delegate () { isRequestLock = false;
            return; }));
    }

    private void ShowDiamondShop()
    {
        rightChildView.FindChild("ADTime/Crystal").GetComponent<TButtonEnabler>().enableButton = true;
        ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
    }

    private void ChangeCanAdAt()
    {
        rightChildView.FindChild("ADTime/Crystal").GetComponent<TButtonEnabler>().enableButton = true;
        // Re-reads CanAdvertAt, so an updated cooldown time switches the panel back to the advert
        // toggle.
        SetAdState();
    }

    private void DeactivateTab(int tabIndex)
    {
        // Tabs are found by child name, so each tab object must be named after its index.
        Transform tab = tabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    private void ActivateTab(int tabIndex)
    {
        Transform tab = tabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);
        // Stores the new index before ResetLayout, which reads it to choose the storage.
        currentTabIndex = tabIndex;
        ResetLayout();
    }

    public void OnClickTab(GameObject tab)
    {
        // The tab's GameObject name is parsed as its index; a name that is not a number makes
        // int.Parse throw.
        int tabIndex = int.Parse(tab.name);
        if (currentTabIndex == tabIndex)
			return;

		DeactivateTab(currentTabIndex);
		ActivateTab(tabIndex);

        // Switching tabs drops the selection, since it belongs to the other storage, and hides the
        // sell panel.
        selectedSlotData = null;
        rightChildView.gameObject.SetActive(false);
        rightChildView.parent.Find("Empty").gameObject.SetActive(true);
    }
}

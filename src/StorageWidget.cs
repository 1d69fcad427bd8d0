/*
 * Shows the player's seed, stuff and ticket storage as a tabbed popup: a reusable grid gets one
 * cell per stored item, and labels show each storage's used/capacity count. Every refresh goes
 * through UpdateItemView, which rereads storage from the avatar, sets the expand button and
 * rebuilds the grid for currentTabIndex; ActivateTab and OnUpdateView both call it. In package
 * mode the player instead picks one item and a count, which goes to the package widget on send, or
 * null on close. ShowExpandCompleteView plays a slide-and-scale popup and a timed coroutine that
 * shows the old and new capacity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class StorageWidget : PopupBaseType1 {
	/// <summary>
	/// Tab indices match the names of the tab GameObjects, which OnClickTab parses and
	/// ActivateTab/DeactivateTab look up with index.ToString().
	/// </summary>
	private const int TabIndexSeed = 0;
	private const int TabIndexStuff = 1;
	private const int TabIndexTicket = 4;

	/// <summary>
	/// The selected tab. OnEndShrink saves it to UIManager, and Start restores it from there
	/// outside package mode.
	/// </summary>
	private int currentTabIndex;

	public Transform tabs;
	public Transform packageTabs;
	public Transform expandView;
	public Transform expandComplete;
	public Transform hideTabView;
	public Transform packageSelectItem;

	public UIReuseGrid uiGrid;

	public UILabel seedStorageUsage;
	public UILabel stuffStorageUsage;
	public UILabel storageUsage;

	public UILabel seedPackageUsage;
	public UILabel stuffPackageUsage;

	/// <summary>
	/// UpdateStorageUsage stores these on each refresh and the Refresh*Slots methods read them, so
	/// they hold the avatar's storage as of the last UpdateItemView.
	/// </summary>
	private StorageStuffData seedStorage;
	private StorageStuffData stuffStorage;
	private TicketData ticketData;
	private UIReuseScrollView scrollView;
    /// <summary>
    /// The item chosen in package mode. UpdatePackageItem sets it, the plus/minus handlers change
    /// its UsedCount, and OnClickSendPackage passes it on.
    /// </summary>
    public StorageCellData packageSlotData;

    private bool isSellLock;

    /// <summary>
    /// Public switches read by Start and OnUpdateView: isPackageMode selects the item-picking
    /// layout, hideTab shows one storage without tabs, and startAsExpandView opens the upgrade view
    /// once.
    /// </summary>
    public bool isPackageMode = false;
    public bool hideTab = false;
    public bool startAsExpandView = false;

	/// <summary>
	/// Upper bound on the count picked for a package, read from a blueprint constant in Start.
	/// </summary>
	private int packageItemMaxCount;

	/// <summary>
	/// Easing curves, loaded from Resources every time the expand-complete popup is shown.
	/// </summary>
	private AnimationCurve heightCurve;
	private AnimationCurve scaleCurve;


	protected override void Start () {
		base.Start ();

        // In package mode the tab follows the preselected item: a Stuff item opens tab 1 (stuff),
        // and any other item or no item opens tab 0 (seed).
        if (isPackageMode)
        {
            if (packageSlotData != null)
            {
                if (packageSlotData.StorageType == StorageType.Stuff)
                {
                    currentTabIndex = 1;
                }
                else
                {
                    currentTabIndex = 0;
                }
            }
            else
            {
                currentTabIndex = 0;
            }
        }
        else
        {
            // Otherwise the widget reopens the tab that OnEndShrink last saved.
            this.currentTabIndex = UIManager.Instance.GetTabIndex(UITabs.Storage);
        }
		
        this.packageItemMaxCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PackageItemCountMax);

		SetupViewTransform (this.transform.Find ("Child"));
	}

	protected override void OnUpdateView () {
        Debug.Log ("currentTabIndex 0: " + currentTabIndex);
		// ActivateTab already rebuilds the grid through UpdateItemView. The UpdateItemView call
		// further down runs it again after the mode-specific objects have been switched on or off.
		ActivateTab (currentTabIndex);

        this.UpdateTitle();

        if (isPackageMode) {
			// Package mode resizes the clipping panel and swaps the normal tabs for the package
			// tabs and the item picker.
			viewTransform.Find("Panel").GetComponent<UIPanel>().SetRect(-160f, -50f, 700f, 450f);
            packageTabs.gameObject.SetActive(true);
			tabs.gameObject.SetActive(false);
            hideTabView.gameObject.SetActive(false);
            packageSelectItem.gameObject.SetActive(true);

            // With no preselected item, the picker shows its description text in place of an item
            // row.
            if (packageSlotData != null)
            {
                UpdatePackageItem(packageSlotData);
            }
            else
            {
                packageSelectItem.Find("Item").gameObject.SetActive(false);
                packageSelectItem.Find("Desc").gameObject.SetActive(true);
            }
		} else if(hideTab){
            packageTabs.gameObject.SetActive(false);
			tabs.gameObject.SetActive(false);
            hideTabView.gameObject.SetActive(true);
            // Without tabs, only the header of the current storage (seed or stuff) is shown; any
            // other index shows neither.
            hideTabView.Find("Seed").gameObject.SetActive(currentTabIndex == TabIndexSeed);
            hideTabView.Find("Stuff").gameObject.SetActive(currentTabIndex == TabIndexStuff);
        }else {
            packageTabs.gameObject.SetActive(false);
            hideTabView.gameObject.SetActive(false);
			tabs.gameObject.SetActive(true);
		}

		UpdateItemView ();

        // One-shot flag: it is cleared after use so later view updates do not reopen the upgrade
        // view.
        if (startAsExpandView)
        {
            ShowExpandUpgradeView();
            startAsExpandView = false;
        }
	}

	void UpdateTitle(){
		// With tabs hidden, the title names the one storage shown; a tab other than seed or stuff
		// leaves the title as it was.
		if (hideTab) {
            if (currentTabIndex == TabIndexSeed)
            {
                viewTransform.Find("Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Title_Silo");
            }else if(currentTabIndex == TabIndexStuff)
            {
                viewTransform.Find("Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Title_Barn");
            }
		} else {
			viewTransform.Find("Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Title_Asset");
		}
	}

	protected override void OnEndShrink () {
        // Remember the tab so Start can restore it the next time storage opens outside package
        // mode.
        UIManager.Instance.SetTabIndex(UITabs.Storage, currentTabIndex);
	}

	/// <summary>
	/// Package and normal mode keep separate tab sets. Whichever set is active must hold a child
	/// named after the index, with On and Off children.
	/// </summary>
	private void DeactivateTab (int tabIndex) {
        if (isPackageMode)
        {
            Transform tab = this.packageTabs.Find(tabIndex.ToString());
            tab.Find("On").gameObject.SetActive(false);
            tab.Find("Off").gameObject.SetActive(true);
        }
        else
        {
            Transform tab = this.tabs.Find(tabIndex.ToString());
            tab.Find("On").gameObject.SetActive(false);
            tab.Find("Off").gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// Shows the tab as selected, makes it current, rebuilds the grid for it and closes any
	/// expand-complete popup still open.
	/// </summary>
	private void ActivateTab (int tabIndex) {
        if (isPackageMode)
        {

            Transform tab = this.packageTabs.Find(tabIndex.ToString());
            tab.Find("On").gameObject.SetActive(true);
            tab.Find("Off").gameObject.SetActive(false);
        }
        else
        {

            Transform tab = this.tabs.Find(tabIndex.ToString());
            tab.Find("On").gameObject.SetActive(true);
            tab.Find("Off").gameObject.SetActive(false);
        }

		// This must be set before UpdateItemView, which reads currentTabIndex to choose what to
		// list.
		this.currentTabIndex = tabIndex;

		UpdateItemView ();

        ShowExpandCompleteView(false);
	}

	private void UpdateStorageUsage () {
		// Rereads the storages from the avatar so the counts, and the slot lists built afterwards,
		// reflect the latest data.
		MyAvatarData myAvatarData = AvatarManager.Instance.GetMyAvatar();

		this.seedStorage = myAvatarData.SeedStorage;
		this.stuffStorage = myAvatarData.StuffStorage;
        this.ticketData = myAvatarData.Ticket;

		this.seedStorageUsage.text = string.Format("{0} / {1}", this.seedStorage.TotalCount, this.seedStorage.Capacity);
		// A full storage is drawn red: 50 / 50 or 51 / 50 is red, while 49 / 50 is white.
		this.seedStorageUsage.color = (this.seedStorage.TotalCount >= this.seedStorage.Capacity) ? new Color32(255, 0, 0, 255) : new Color32(255, 255, 255, 255);
		this.stuffStorageUsage.text = string.Format("{0} / {1}", this.stuffStorage.TotalCount, this.stuffStorage.Capacity);
		this.stuffStorageUsage.color = (this.stuffStorage.TotalCount >= this.stuffStorage.Capacity) ? new Color32(255, 0, 0, 255) : new Color32(255, 255, 255, 255);
		// Package mode mirrors both labels into its own tab headers.
		if (isPackageMode) {
			this.seedPackageUsage.text = this.seedStorageUsage.text;
			this.seedPackageUsage.color = this.seedStorageUsage.color;
			this.stuffPackageUsage.text = this.stuffStorageUsage.text;
			this.stuffPackageUsage.color = this.stuffStorageUsage.color;
		}
        // With tabs hidden, the single usage label copies the shown storage; other tabs leave it
        // unchanged.
        if(hideTab)
        {
            if(currentTabIndex == TabIndexSeed)
            {
                this.storageUsage.text = this.seedStorageUsage.text;
                this.storageUsage.color = this.seedStorageUsage.color;
            }else if(currentTabIndex == TabIndexStuff)
            {
                this.storageUsage.text = this.stuffStorageUsage.text;
                this.storageUsage.color = this.stuffStorageUsage.color;
            }
        }
	}

	private void UpdateItemView () {
		UpdateStorageUsage ();

		// Closes any open item tooltip before the grid cells are rebuilt.
		HideTooltip ();
		
        if (isPackageMode)
        {
            // Package mode never shows the upgrade button.
            this.transform.Find("Child/Expand").gameObject.SetActive(false);
		}
		else
		{
            // For seed and stuff, the Expand button appears only when the blueprint has a
            // warehouse above the current grade. A WareHouseRef of 0 skips the lookup and hides
            // the button.
            if (currentTabIndex == TabIndexSeed)
            {
                DataManager dataManager = ManagerBase<DataManager>.Instance;

                int wareHouseRef = dataManager.GetMyAvatar().SeedStorage.WareHouseRef;
                QuavaRix.Blueprint.WareHouse nextWareHouse = null;

                if (wareHouseRef != 0)
                {
                    // The current grade comes from the warehouse table. GetNextWarehouse is asked
                    // with true here and with false in the stuff branch.
                    int grade = BlueprintStorage.Instance.Tables.WareHouse[wareHouseRef].Grade;
                    nextWareHouse = BlueprintStorage.Instance.GetNextWarehouse(true, grade);
                }

                if (nextWareHouse != null)
                {
                    this.transform.Find("Child/Expand").Find("Icon/Silo").gameObject.SetActive(true);
                    this.transform.Find("Child/Expand").Find("Icon/Barn").gameObject.SetActive(false);

                    MyAvatarData myAvatarData = dataManager.GetMyAvatar();

                    // The New badge lights up when stuff storage holds all three upgrade materials
                    // in the required counts. Both the seed and the stuff tab check the materials
                    // against stuff storage.
                    bool IsEnoughExpandSilo = (nextWareHouse != null) && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material1.ItemRef, nextWareHouse.Material1.Count))
                           && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material2.ItemRef, nextWareHouse.Material2.Count))
                           && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material3.ItemRef, nextWareHouse.Material3.Count));

                    this.transform.Find("Child/Expand").Find("New").gameObject.SetActive(IsEnoughExpandSilo);

                }
                this.transform.Find("Child/Expand").gameObject.SetActive(nextWareHouse != null);
            }
            else if (currentTabIndex == TabIndexStuff)
            {
                DataManager dataManager = ManagerBase<DataManager>.Instance;

                int wareHouseRef = dataManager.GetMyAvatar().StuffStorage.WareHouseRef;
                QuavaRix.Blueprint.WareHouse nextWareHouse = null;

                if (wareHouseRef != 0)
                {
                    int grade = BlueprintStorage.Instance.Tables.WareHouse[wareHouseRef].Grade;
                    nextWareHouse = BlueprintStorage.Instance.GetNextWarehouse(false, grade);
                }

                if (nextWareHouse != null)
                {

                    this.transform.Find("Child/Expand").Find("Icon/Silo").gameObject.SetActive(false);
                    this.transform.Find("Child/Expand").Find("Icon/Barn").gameObject.SetActive(true);

                    MyAvatarData myAvatarData = dataManager.GetMyAvatar();

                    bool IsEnoughExpandSilo = (nextWareHouse != null) && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material1.ItemRef, nextWareHouse.Material1.Count))
                           && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material2.ItemRef, nextWareHouse.Material2.Count))
                           && (myAvatarData.StuffStorage.HasItem(nextWareHouse.Material3.ItemRef, nextWareHouse.Material3.Count));
                    this.transform.Find("Child/Expand").Find("New").gameObject.SetActive(IsEnoughExpandSilo);
                }
                this.transform.Find("Child/Expand").gameObject.SetActive(nextWareHouse != null);
            }
            else
            {
                // The ticket tab and any other index hide the button.
                this.transform.Find("Child/Expand").gameObject.SetActive(false);
            }
		}

        // The grid is reset and emptied before refilling, so cells from the previous tab do not
        // remain.
        uiGrid.ResetPosition();

        uiGrid.ClearItem(false);

		// A tab index other than 0, 1 or 4 leaves the grid empty and the Empty label as it was
		// last set.
		switch (currentTabIndex) {
		case TabIndexSeed: {
				RefreshSeedSlots();
			}
			break;

		case TabIndexStuff: {
				RefreshStuffSlots();
			}
			break;

        case TabIndexTicket:
            {
                RefreshTicketsSlots();
            }
            break;
		}
		// Spring is disabled on the parent scroll view before UpdateAll draws the new cells.
		uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		this.uiGrid.UpdateAll ();
	}

	/// <summary>
	/// Shows the empty-silo message when seed storage has no entries. It then adds one cell per
	/// entry in dictionary order, numbered from 0, typed Crop and carrying the isPackageMode flag.
	/// </summary>
	private void RefreshSeedSlots () {
        this.transform.Find("Child/Title/Help").GetComponent<TFaqLink>().faqGroupID = (int)FaqGroupID._19;

        Transform empty = uiGrid.transform.parent.Find("Empty");
        if (seedStorage.Items.Count <= 0)
        {
            empty.gameObject.SetActive(true);
            empty.GetComponent<UILabel>().text = StringUtil.GetUIString("Storage_EmptySilo");
        }
        else
        {
            empty.gameObject.SetActive(false);
        }

		int index = 0;
		foreach (KeyValuePair<int, StorageStuffItemData> slot in seedStorage.Items) {
            this.uiGrid.AddItem(new StorageCellData(index, slot.Key, 0, slot.Value.StuffRef.Name, 0, slot.Value.Count, StorageType.Crop, isPackageMode), false);

			index++;
		}
	}

	/// <summary>
	/// Same as RefreshSeedSlots but for stuff storage, with cells typed Stuff and the empty-barn
	/// message.
	/// </summary>
	private void RefreshStuffSlots () {
        this.transform.Find("Child/Title/Help").GetComponent<TFaqLink>().faqGroupID = (int)FaqGroupID._19;
		
        Transform empty = uiGrid.transform.parent.Find("Empty");
        if (stuffStorage.Items.Count <= 0)
        {
            empty.gameObject.SetActive(true);
            empty.GetComponent<UILabel>().text = StringUtil.GetUIString("Storage_EmptyBarn");
        }
        else
        {
            empty.gameObject.SetActive(false);
        }

		int index = 0;
		foreach (KeyValuePair<int, StorageStuffItemData> slot in stuffStorage.Items) {
            this.uiGrid.AddItem(new StorageCellData(index, slot.Key, 0, slot.Value.StuffRef.Name, 0, slot.Value.Count, StorageType.Stuff, isPackageMode), false);

			index++;
		}
	}

    /// <summary>
    /// Same pattern for tickets, except the cells always pass false in the position where the other
    /// lists pass isPackageMode.
    /// </summary>
    private void RefreshTicketsSlots()
    {
        this.transform.Find("Child/Title/Help").GetComponent<TFaqLink>().faqGroupID = (int)FaqGroupID._19;

        Transform empty = uiGrid.transform.parent.Find("Empty");
        if (ticketData.Items.Count <= 0)
        {
            empty.gameObject.SetActive(true);
            empty.GetComponent<UILabel>().text = StringUtil.GetUIString("Storage_EmptyTicket");
        }
        else
        {
            empty.gameObject.SetActive(false);
        }

        int index = 0;
        foreach (KeyValuePair<int, TicketItemData> slot in ticketData.Items)
        {
            this.uiGrid.AddItem(new StorageCellData(index, slot.Key, 0, slot.Value.TicketRef.Name, 0, slot.Value.Count, StorageType.Ticket, false), false);

            index++;
        }
    }

    /// <summary>
    /// Fills the picker row for data and keeps it as packageSlotData. A UsedCount of 0 or less
    /// starts at the whole stack, capped by packageItemMaxCount: with 30 held and a cap of 20 it
    /// shows 20, and with 7 held it shows 7. A positive UsedCount is kept.
    /// </summary>
    public void UpdatePackageItem(StorageCellData data){
        packageSlotData = data;

        packageSelectItem.Find("Desc").gameObject.SetActive(false);
        packageSelectItem.Find("Item").gameObject.SetActive(true);

        UILabel label_UsedCount = packageSelectItem.Find("Item/ItemBG/Count").GetComponent<UILabel>();
        UIButton button_plus = packageSelectItem.Find("Item/ItemBG/Button-Plus").GetComponent<UIButton>();
        UIButton button_minus = packageSelectItem.Find("Item/ItemBG/Button-Minus").GetComponent<UIButton>();

        UILabel label_Name = packageSelectItem.Find("Item/ItemBG/Label").GetComponent<UILabel>();
        UITexture uiTexture = packageSelectItem.Find("Item/ItemBG/Icon").GetComponent<UITexture>();

        // Only the Stuff table is consulted. If it has no record for RefID, the method returns
        // with the item row shown but its name, count and icon left unchanged.
        QuavaRix.Blueprint.Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[data.RefID];
		if (stuff == null) {
			return;
		}
        label_Name.text = stuff.L10N().ExtName;

        if (data.UsedCount <= 0)
        {
			if (data.TotalCount > this.packageItemMaxCount) {
				label_UsedCount.text = this.packageItemMaxCount.ToNumberString();
				this.packageSlotData.UsedCount = this.packageItemMaxCount;
			} else {
				label_UsedCount.text = data.TotalCount.ToNumberString();
				this.packageSlotData.UsedCount = data.TotalCount;
			}
        }
        else
        {
            label_UsedCount.text = data.UsedCount.ToNumberString();
        }

        // Plus starts disabled and minus enabled, whatever the starting count is.
        button_plus.isEnabled = false;
        button_minus.isEnabled = true;

        uiTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(data.TextureName);
    }

    /// <summary>
    /// Raises the count by one only while it is below both the stack size and packageItemMaxCount;
    /// plus is disabled once the count reaches either. With 5 held, a cap of 20 and 4 chosen, one
    /// click gives 5 and disables plus.
    /// </summary>
    public void OnClickPlusPackageItem(){
        if (this.packageSlotData == null)
            return;

        UILabel label_UsedCount = packageSelectItem.Find("Item/ItemBG/Count").GetComponent<UILabel>();
        UIButton button_plus = packageSelectItem.Find("Item/ItemBG/Button-Plus").GetComponent<UIButton>();
        UIButton button_minus = packageSelectItem.Find("Item/ItemBG/Button-Minus").GetComponent<UIButton>();
        UIButton button_Select = packageSelectItem.Find("Item/Button-Select").GetComponent<UIButton>();

        if (packageSlotData.TotalCount > packageSlotData.UsedCount && packageItemMaxCount > packageSlotData.UsedCount)
        {
            packageSlotData.UsedCount++;
            label_UsedCount.text = packageSlotData.UsedCount.ToNumberString();
            button_minus.isEnabled = true;
        }

        if (packageSlotData.TotalCount == packageSlotData.UsedCount || packageItemMaxCount == packageSlotData.UsedCount)
        {
            button_plus.isEnabled = false;
        }
        if (packageSlotData.UsedCount > 0)
        {
            button_Select.isEnabled = true;
        }     
    }

    /// <summary>
    /// Lowers the count by one, down to 0, and re-enables plus. At 0, both minus and the select
    /// button are disabled.
    /// </summary>
    public void OnClickMinusPackageItem()
    {
        if (this.packageSlotData == null)
            return;

        UILabel label_UsedCount = packageSelectItem.Find("Item/ItemBG/Count").GetComponent<UILabel>();
        UIButton button_plus = packageSelectItem.Find("Item/ItemBG/Button-Plus").GetComponent<UIButton>();
        UIButton button_minus = packageSelectItem.Find("Item/ItemBG/Button-Minus").GetComponent<UIButton>();
        UIButton button_Select = packageSelectItem.Find("Item/Button-Select").GetComponent<UIButton>();

        if (packageSlotData.UsedCount > 0)
        {
            packageSlotData.UsedCount--;
            label_UsedCount.text = packageSlotData.UsedCount.ToNumberString();
            button_plus.isEnabled = true;
        }
        if (packageSlotData.UsedCount <= 0)
        {
            button_Select.isEnabled = false;
            button_minus.isEnabled = false;
        }
    }

    /// <summary>
    /// Hands the chosen item to the package widget if it can be found, then hides this widget.
    /// </summary>
    public void OnClickSendPackage()
    {
        ShowExpandCompleteView(false);
        PackageWidget packageWidget = WidgetManager.Instance.GetWidget<PackageWidget>("Package Widget");
        if (packageWidget != null)
        {
            packageWidget.EnableView(packageSlotData);
        }
        WidgetManager.Instance.HideWidget("Storage Widget");
    }

    /// <summary>
    /// Public entry that reruns the full refresh of counts, expand button and grid.
    /// </summary>
    public void UpdateStorageUpgrade()
    {
        UpdateItemView();
    }

    /// <summary>
    /// In package mode, closing passes null to the package widget and hides this one; otherwise the
    /// UI returns to its basic state.
    /// </summary>
    public void OnClickClose () {
        ShowExpandCompleteView(false);

        if (isPackageMode)
        {
            PackageWidget packageWidget = WidgetManager.Instance.GetWidget<PackageWidget>("Package Widget");
			if(packageWidget != null){
				packageWidget.EnableView(null);
            }
            WidgetManager.Instance.HideWidget("Storage Widget");
        }else{
            UIManager.Instance.ChangeToBasicState();
        }
	}

	/// <summary>
	/// Back navigation behaves like the close button.
	/// </summary>
	private void OnNavigateBack () {
		OnClickClose ();
	}

	/// <summary>
	/// Tab buttons are named by their index, so the name is parsed; int.Parse throws on a
	/// non-numeric name.
	/// </summary>
	public void OnClickTab (GameObject tab) {
		int index = int.Parse(tab.name);
		ChangeTab (index);
	}

	/// <summary>
	/// Reselecting the current tab does nothing. Otherwise the old tab is switched off before the
	/// new one is activated and the grid rebuilt.
	/// </summary>
	public void ChangeTab (int index) {
		if (this.currentTabIndex == index)
			return;
		
		DeactivateTab (this.currentTabIndex);
		ActivateTab (index);
		
	}

	/// <summary>
	/// An open tooltip is hidden first, so ShowWidget shows it afresh for the tapped slot before
	/// UpdateView fills it.
	/// </summary>
	public void ShowTooltip(Transform slot, int refId, StorageType type) {
		if (WidgetManager.Instance.IsWidgetActive ("Tooltip Storage Item")) {
			WidgetManager.Instance.HideWidget ("Tooltip Storage Item");
		}

		((TooltipStorageItem)WidgetManager.Instance.ShowWidget ("Tooltip Storage Item")).UpdateView (refId, slot.transform, type, true);
	}

	public void HideTooltip () {
		WidgetManager.Instance.HideWidget ("Tooltip Storage Item");
	}

	/// <summary>
	/// Opens the upgrade view for seed or stuff, setting isSeed before Show; other tabs do nothing.
	/// </summary>
	private void ShowExpandUpgradeView () {
		if (currentTabIndex == TabIndexSeed) {
			expandView.GetComponent<StorageUpgradeWidget> ().isSeed = true;
			expandView.GetComponent<StorageUpgradeWidget> ().Show ();
		} else if (currentTabIndex == TabIndexStuff) {
			expandView.GetComponent<StorageUpgradeWidget> ().isSeed = false;
			expandView.GetComponent<StorageUpgradeWidget> ().Show ();
		}
	}

	/// <summary>
	/// Ignored while the upgrade view is already open or the expand-complete effect is still
	/// running.
	/// </summary>
	public void OnClickExpandUpgradeView (GameObject sender) {

        if (this.expandView.GetComponent<StorageUpgradeWidget>().IsExpanded())
			return;

        if (this.isEffectPlay)
			return;

        HideTooltip ();
		ShowExpandUpgradeView ();
	}

    private void ShowDiamondShop(){
        UIManager.Instance.ShowDiamondShopWidget();
    }

	/// <summary>
	/// Hiding resets the popup: the backscreen goes away, and the frame and info text are hidden
	/// until ShowExpandComplteInfo turns them back on. Showing picks the stuff or seed image,
	/// registers a backscreen whose action closes the popup, then animates it and starts the timed
	/// effect.
	/// </summary>
	public void ShowExpandCompleteView (bool show) {
		Transform child = this.expandComplete.FindChild ("Child");

		this.expandComplete.gameObject.SetActive (show);

		if (!show) {
			WidgetManager.Instance.HideBackscreen ();

			child.FindChild ("BackFrame").gameObject.SetActive (false);
			child.FindChild ("Text").gameObject.SetActive (false);
		} else {
			child.FindChild ("Texture").gameObject.SetActive (currentTabIndex == TabIndexStuff);
            child.FindChild ("Texture2").gameObject.SetActive (currentTabIndex == TabIndexSeed);

			WidgetManager.Instance.ShowBackscreen (this.expandComplete.GetComponent<UIPanel>(), GOAction.New (this.gameObject).OnLive (delegate() {
				ShowExpandCompleteView(false);
			}), true);

            this.heightCurve = (Resources.Load("AnimCurves/PopupExpandSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
            this.scaleCurve = (Resources.Load("AnimCurves/PopupExpandScale", typeof(TAnimationCurve)) as TAnimationCurve).curve;
			float heightRangeExpand = WidgetManager.Instance.GetHeight ();

			// The child starts above the screen and slides down as the tween runs from 1 to 0 of
			// the height over 0.95 seconds. For a height of 800 and heightCurve(0) of 0, it starts
			// at y 800 and ends at 0.
			child.localPosition = new Vector3 (0, heightRangeExpand * (this.heightCurve.Evaluate (0) + 1), 0);

			float scaleAmount = this.scaleCurve.Evaluate (0);
			Vector3 vScale = new Vector3 (scaleAmount, scaleAmount, scaleAmount);
			child.localScale = vScale;

            LeanTween.value(child.gameObject, delegate(float v) {
                child.localPosition = new Vector3 (0, v * heightRangeExpand, 0);
            }, 1, 0, 0.95f).setEase(this.heightCurve);

            // Scale grows from scaleCurve(0) to 1 over the same 0.95 seconds.
            LeanTween.scale (child.gameObject, Vector3.one, 0.95f).setEase (this.scaleCurve);

            StartCoroutine (ExpandCompleteEffect ());
		}
	}

    /// <summary>
    /// True during the three seconds of ExpandCompleteEffect; while true, taps on the popup and
    /// opening the upgrade view are ignored.
    /// </summary>
    private bool isEffectPlay = false;

    /// <summary>
    /// After 1 second the before/after capacities appear; after 2 more the popup closes and
    /// isEffectPlay is cleared.
    /// </summary>
    IEnumerator ExpandCompleteEffect(){
        isEffectPlay = true;
        yield return new WaitForSeconds (1f);
        ShowExpandComplteInfo ();
        yield return new WaitForSeconds (2f);
        ShowExpandCompleteView (false);
        isEffectPlay = false;
    }

    /// <summary>
    /// Finds the capacities of the grade below and the current grade among warehouses of the same
    /// Type as the current one. The seed tab reads the seed warehouse, and any other tab reads the
    /// stuff one. For current grade 3, before is grade 2's capacity and after is grade 3's; a
    /// missing grade leaves its value at 0.
    /// </summary>
    private void ShowExpandComplteInfo(){
        short before = 0;
        short after = 0;
        int refID = 0;

        if (currentTabIndex == TabIndexSeed) {

            refID = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.WareHouseRef;

        } else {

            refID = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.WareHouseRef;
        }

        QuavaRix.Blueprint.WareHouse currentWareHouse = BlueprintStorage.Instance.Tables.WareHouse[refID];

        int grade = currentWareHouse.Grade; 

        foreach (KeyValuePair<int, QuavaRix.Blueprint.WareHouse> item in BlueprintStorage.Instance.Tables.WareHouse.Records) {
            
            if(currentWareHouse.Type != item.Value.Type)
                continue;

            if(item.Value.Grade == (grade - 1)){
                before = item.Value.Capacity;
            }
            
            if(item.Value.Grade == grade){
                after = item.Value.Capacity;
            }
        }
        
        Transform child = this.expandComplete.FindChild ("Child");
        
        child.FindChild ("BackFrame").gameObject.SetActive (true);
        child.FindChild ("Text").gameObject.SetActive (true);
        child.FindChild ("Text/Before").GetComponent<UILabel> ().text = before.ToString();
        child.FindChild ("Text/After").GetComponent<UILabel> ().text = after.ToString();
    }

    /// <summary>
    /// Taps are ignored until the effect coroutine has finished; the coroutine closes the popup
    /// itself.
    /// </summary>
    public void OnClickExpandComplete () {
        if (isEffectPlay)
            return;

        ShowExpandCompleteView (false);

        isEffectPlay = false;
    }
}

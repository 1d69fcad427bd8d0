/*
 * Drives a store popup with two modes: a list of active theme sets, and a grid of one set's
 * exchange items with a 3D preview and buy buttons. tabPickItemView picks the mode. ChangeTabIndex
 * and the arrow handlers call UpdateDataSource to rebuild themeShopList or themeExchangeList from
 * the blueprint tables, then FetchDataToGrids to refill the matching UIReuseGrid. The exchange,
 * buy and ticket-pick handlers return early while isRequetLock is set, and their request callbacks
 * clear it. selectedIndex and the item grid's horizontal scroll are stored in UIManager by
 * SaveUIData and read back in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class PropStoreWidget : PopupBaseType1
{
    // -------------------------------------------------------
    //                    Data Members
    // -------------------------------------------------------
    public GameObject pickView;
    /// <summary>
    /// Its UITexture shows the 3D preview render texture. Its parent holds the PropStoreLookView
    /// and the Specialty icon group, so the preview code reaches both through
    /// maskStore3D.transform.parent.
    /// </summary>
    public GameObject maskStore3D;
    /// <summary>
    /// Grid of exchange items for the selected set. Its parent carries the UIPanel, whose
    /// clipOffset.x is saved as the scroll position, and the UIReuseScrollView.
    /// </summary>
    public UIReuseGrid itemGrid;
    /// <summary>
    /// Grid of theme sets used when tabPickItemView is false. Its parent object is switched on and
    /// off to change modes.
    /// </summary>
    public UIReuseGrid pickSetGrid;

    /// <summary>
    /// True while an exchange, buy or ticket-pick request is pending. The click handlers return
    /// early while it is set, the request callbacks clear it, and every FetchDataToGrids call also
    /// clears it.
    /// </summary>
    public bool isRequetLock;

    /// <summary>
    /// Rebuilt by UpdateDataSource from the ThemeShop records whose Activation is true, in table
    /// enumeration order. The arrow handlers step through this list.
    /// </summary>
    private List<ThemeShop> themeShopList = new List<ThemeShop>();
    /// <summary>
    /// Exchange rows whose ThemeShop equals selectedSetID, sorted by ascending ID. Each row's list
    /// position is the index stored in its grid slot.
    /// </summary>
    private List<ThemeShopExchange> themeExchangeList = new List<ThemeShopExchange>();

    // -------------------------------------------------------
    //                    Private Members
    // -------------------------------------------------------
    private bool tabPickItemView = false;

    /// <summary>
    /// Index of the highlighted item in the item grid. ChangeTabIndex and the arrow handlers reset
    /// it to 0.
    /// </summary>
    private int selectedIndex = 0;
    private GameObject selectedSetSlot = null;
    /// <summary>
    /// ID of the ThemeShop whose exchange items are listed. It is set by OnClickPickSetSlot,
    /// SetSelectSetID and the arrow handlers.
    /// </summary>
    private int selectedSetID = 0;
    /// <summary>
    /// Sent with the ticket purchase in OnClickPickByTicket. Only SetSelectSetID changes it.
    /// </summary>
    private int themeShopPickID = 0;
    /// <summary>
    /// Passed to the pick effect in ShowRewardEffect. Only SetSelectSetID changes it.
    /// </summary>
    private int pickGrade = 1;
    /// <summary>
    /// Horizontal clip offset of the item grid's panel. It is restored when FetchDataToGrids runs
    /// with isRemain true.
    /// </summary>
    private float remainScrollX;

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));

        // Restores the state saved by SaveUIData. With no saved data, both fields keep their
        // defaults.
        StoreUIData storeUIData = ManagerBase<UIManager>.Instance.GetStoreUIData();
        if (storeUIData != null)
        {
            selectedIndex = storeUIData.selectedIndex;
            remainScrollX = storeUIData.scrollX;
        }
    }

    protected override void OnBeginShrink()
    {
        // Saves the selection and scroll first so a later Start can restore them, then clears the
        // 3D preview and its texture.
        SaveUIData();

        maskStore3D.transform.parent.GetComponent<PropStoreLookView>().HidePropView();
        maskStore3D.transform.GetComponent<UITexture>().mainTexture = null;
    }

    protected override void OnUpdateView()
    {
        // isRemain true keeps the saved horizontal scroll of the item grid.
        ChangeTabIndex(true);
    }

    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    private void ChangeTabIndex(bool isRemain = false)
    {
        // Each tab change starts from the first item, even when isRemain keeps the scroll
        // position.
        selectedIndex = 0;
        // The L and R groups show only in item mode, while the set list's parent shows only in set
        // mode.
        viewTransform.Find("L").gameObject.SetActive(tabPickItemView);
        viewTransform.Find("R").gameObject.SetActive(tabPickItemView);
        pickSetGrid.transform.parent.gameObject.SetActive(!tabPickItemView);
        viewTransform.Find("C/Ticket").gameObject.SetActive(true);

        // The data source must be rebuilt first, because FetchDataToGrids reads the list for the
        // current mode.
        UpdateDataSource();
        FetchDataToGrids(isRemain);
    }

    private void UpdateDataSource()
    {
        if (tabPickItemView == false)
        {
            // Cleared first so that repeated calls do not add duplicate entries.
            themeShopList.Clear();
            foreach (KeyValuePair<int, ThemeShop> pair in BlueprintStorage.Instance.Tables.ThemeShop.Records)
            {
                if (pair.Value.Activation == true)
                {
                    themeShopList.Add(pair.Value);
                }
            }
        }
        else
        {
            themeExchangeList.Clear();
            foreach (KeyValuePair<int, ThemeShopExchange> pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
            {
                if (selectedSetID == pair.Value.ThemeShop)
                {
                    themeExchangeList.Add(pair.Value);
                }
            }
            // The subtraction comparer orders rows by ascending ID. For example, IDs 12, 5, 9
            // become 5, 9, 12, so grid slots follow table ID order.
            themeExchangeList.Sort(delegate (ThemeShopExchange obj1, ThemeShopExchange obj2)
            {
                return obj1.ID - obj2.ID;
            });
        }
    }

    private void FetchDataToGrids(bool isRemain = false)
    {
        // Every refresh clears the request lock, so the handlers accept clicks again after a
        // response triggers a refetch.
        isRequetLock = false;
        if (tabPickItemView == false)
        {
            pickSetGrid.transform.parent.gameObject.SetActive(true);
            itemGrid.transform.parent.gameObject.SetActive(false);

            // The set list has no preview, so the 3D view and its texture are cleared.
            maskStore3D.transform.parent.GetComponent<PropStoreLookView>().HidePropView();
            maskStore3D.transform.GetComponent<UITexture>().mainTexture = null;

            pickSetGrid.ResetPosition();
            // The grid is emptied and refilled from scratch. UpdateAll after the loop renders the
            // added items.
            pickSetGrid.ClearItem(false);

            int index = 0;
            foreach (ThemeShop row in themeShopList)
            {
                // Each set slot carries its list position and whether the player already holds
                // enough of at least one of the set's exchange items.
                StoreThemeSetData setData = new StoreThemeSetData(index, row, IsCompletePieceCheck(row));
                pickSetGrid.AddItem(setData, false);
                index++;
            }

            pickSetGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
            pickSetGrid.UpdateAll();
        }
        else
        {
            pickSetGrid.transform.parent.gameObject.SetActive(false);
            itemGrid.transform.parent.gameObject.SetActive(true);
            itemGrid.transform.gameObject.SetActive(true);

            itemGrid.ResetPosition();
            itemGrid.ClearItem(false);

            // Rows whose Type is not Artifact, Ticket or Specialty get no slot. Each added slot
            // stores i as its index and is marked selected when i equals selectedIndex.
            for (int i = 0; i < themeExchangeList.Count; ++i)
            {
                if (themeExchangeList[i].Type == ThemeShopItemType.Artifact)
                {
                    itemGrid.AddItem(new StoreItemData(i, StoreItemType.ARTIFACT, themeExchangeList[i].ItemID, themeExchangeList[i].RewardItemID, selectedIndex == i), false);
                }
                else if (themeExchangeList[i].Type == ThemeShopItemType.Ticket)
                {
                    itemGrid.AddItem(new StoreItemData(i, StoreItemType.TICKET, themeExchangeList[i].ItemID, themeExchangeList[i].RewardItemID, selectedIndex == i), false);
                }
                else if (themeExchangeList[i].Type == ThemeShopItemType.Specialty)
                {
                    itemGrid.AddItem(new StoreItemData(i, StoreItemType.SPECIALTY, themeExchangeList[i].ItemID, themeExchangeList[i].RewardItemID, selectedIndex == i), false);
                }
            }

            if (isRemain == true)
            {
                // Restores the saved scroll by moving the panel left and its clipOffset right by
                // the same amount. For example, 240 gives localPosition x -240 and clipOffset x
                // 240, which keeps the content aligned with the clip area.
                itemGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(-remainScrollX, 0f);
                itemGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(remainScrollX, 0f);
            }

            itemGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
            itemGrid.UpdateAll();

            // With items, the preview shows the selected item and the Buttons group is turned on.
            // With none, the index falls back to 0 and EmptySotreView hides the buttons.
            if (itemGrid.Items.Count != 0)
            {
                StoreItemData data = itemGrid.GetItem(selectedIndex) as StoreItemData;
                StoreItemView(data.StoreItemType, data.ItemRefId);
                viewTransform.Find("R/Buttons").gameObject.SetActive(true);
            }
            else
            {
                selectedIndex = 0;
                EmptySotreView();
            }
        }

        // Runs in both modes, so the ticket counter reflects the latest avatar data after each
        // refresh.
        UpdateTicketCount();
    }

    /// <summary>
    /// Scans the whole exchange table for this set's rows and returns true at the first Artifact or
    /// Specialty row whose ItemQty the player's unused count meets. Ticket rows are not checked,
    /// and a set with no qualifying row returns false.
    /// </summary>
    private bool IsCompletePieceCheck(ThemeShop themeShop) {
        foreach (KeyValuePair<int, ThemeShopExchange> pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
        {
            if (themeShop.ID == pair.Value.ThemeShop)
            {
                if (pair.Value.Type == ThemeShopItemType.Artifact)
                {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(pair.Value.ItemID) >= pair.Value.ItemQty) {
                        return true;
                    }
                }
                else if (pair.Value.Type == ThemeShopItemType.Specialty)
                {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(pair.Value.ItemID) >= pair.Value.ItemQty)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

	public void OnClickStoreItemSlot(StoreItemData slotData)
	{
        // Deselects the previous slot before moving selectedIndex, then redraws both slots. If the
        // same slot is clicked again, both updates hit one index and it ends up selected.
        StoreItemData data = itemGrid.GetItem(selectedIndex) as StoreItemData;
        data.Selected = false;

        selectedIndex = slotData.Index;
        slotData.Selected = true;

        itemGrid.UpdateItem(data.Index);
        itemGrid.UpdateItem(selectedIndex);

        StoreItemView(slotData.StoreItemType, slotData.ItemRefId);
	}

    public void OnClickExchange(int exchangeID, GameObject slot)
    {
        if (isRequetLock == true)
        {
            return;
        }

        // Saves first so the stored selection and scroll match the screen when the request is
        // sent.
        SaveUIData();

        // Sends the screen point of the clicked slot with the request. On success the lock is
        // cleared and the grids are refetched keeping the scroll. On failure only the lock is
        // cleared.
        NetworkHelper.SendThemeShopExchange(
            exchangeID,
            GUIUtil.UIWorldToUIScreenPoint(slot.transform.position),
            GOAction.New(gameObject)
            .OnLive(() =>
            {
                isRequetLock = false;
                this.FetchDataToGrids(true);
            }),
             GOAction.New(gameObject)
            .OnLive(() =>
            {
                isRequetLock = false;
            }));

        isRequetLock = true;
    }

    /// <summary>
    /// Hides any previous prop first. Artifacts and specialties are then shown in the 3D view
    /// through UIManager's propStoreViewRT with their localized name. Tickets and other types clear
    /// the preview and show the LabelNo3D group instead.
    /// </summary>
    private void StoreItemView(StoreItemType itemType, int itemRefId)
    {
        maskStore3D.transform.parent.GetComponent<PropStoreLookView>().HidePropView();

        if (itemType == StoreItemType.ARTIFACT)
        {
            Artifact artifactRef = BlueprintStorage.Instance.Tables.Artifact[itemRefId];
            maskStore3D.transform.parent.GetComponent<PropStoreLookView>().ShowPropView(artifactRef);
            maskStore3D.transform.GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.propStoreViewRT;
            viewTransform.Find("R/Label").GetComponent<UILabel>().text = artifactRef.L10N().ExtName;
            viewTransform.Find("R/LabelNo3D").gameObject.SetActive(false);

            viewTransform.Find("R/LabelNo3D").gameObject.SetActive(false);
            maskStore3D.transform.parent.Find("Specialty").gameObject.SetActive(false);
        }
        else if (itemType == StoreItemType.SPECIALTY)
        {
            Specialty specialtyRef = BlueprintStorage.Instance.Tables.Specialty[itemRefId];
            // A missing specialty leaves the preview hidden by the first step and the name label
            // unchanged.
            if (specialtyRef == null)
            {
                return;
            }

            maskStore3D.transform.parent.GetComponent<PropStoreLookView>().ShowSpecialtyView(specialtyRef);
            maskStore3D.transform.GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.propStoreViewRT;
            viewTransform.Find("R/Label").GetComponent<UILabel>().text = specialtyRef.L10N().ExtName;
            viewTransform.Find("R/LabelNo3D").gameObject.SetActive(false);

            maskStore3D.transform.parent.Find("Specialty").gameObject.SetActive(true);
            // The Specialty group also shows the icon of the specialty's Stuff item.
            maskStore3D.transform.parent.Find("Specialty/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(specialtyRef.Stuff.ItemRef);
        }
        else
        {
            maskStore3D.transform.parent.GetComponent<PropStoreLookView>().HidePropView();
            maskStore3D.transform.GetComponent<UITexture>().mainTexture = null;
            viewTransform.Find("R/Label").GetComponent<UILabel>().text = string.Empty;
            viewTransform.Find("R/LabelNo3D").gameObject.SetActive(true);

            maskStore3D.transform.parent.Find("Specialty").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the Buttons group. FetchDataToGrids shows it again when the grid has items.
    /// </summary>
    private void EmptySotreView()
    {
        maskStore3D.transform.parent.GetComponent<PropStoreLookView>().HidePropView();
        maskStore3D.transform.GetComponent<UITexture>().mainTexture = null;
        viewTransform.Find("R/Label").GetComponent<UILabel>().text = string.Empty;
        viewTransform.Find("R/Buttons").gameObject.SetActive(false);
    }
    
    public void OnClickBuyNow()
    {
        StoreItemData data = itemGrid.GetItem(selectedIndex) as StoreItemData;
        // Looks up the selected item in the Artifact table, so it expects the selected slot to
        // hold an artifact.
        Artifact artifactRef = BlueprintStorage.Instance.Tables.Artifact[data.ItemRefId];

        // Placement starts at the screen center. For example, a 1280 by 720 screen gives (640,
        // 360, 0).
        Vector3 origin = new Vector3(ManagerBase<WidgetManager>.Instance.GetWidth() / 2, ManagerBase<WidgetManager>.Instance.GetHeight() / 2);

        // Name plates use their own identifier type. Every other artifact is placed as a field deco.
        IdentifierType type = (artifactRef.Type == ArtifactType.NamePlate) ? IdentifierType.NamePlate : IdentifierType.FieldDeco;
        // Switches to outdoor placement in store mode, passing the artifact's coin, crystal and
        // heart prices.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoor(artifactRef.ID,
                                                                            type,
                                                                            origin,
                                                                            artifactRef.PriceCoin,
                                                                            artifactRef.PriceCrystal,
                                                                            artifactRef.PriceHeart,
                                                                            isStoreMode: true));
    }

    public void OnClickSpecialtyOrder()
    {
        // Opens the dweller widget and sets its currentTab to 2 in the setup callback.
        ManagerBase<UIManager>.Instance.ChangeToGUIView<DwellerWidget>("Dweller Widget", GUIViewOption.Default, a =>
        {
            a.currentTab = 2;
        });
    }

    public void OnClickBuy(GameObject btn)
    {
        if (isRequetLock == true)
        {
            return;
        }

        StoreItemData itemData = itemGrid.GetItem(selectedIndex) as StoreItemData;

        MyAvatarData simpleData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        Artifact artifactRef = BlueprintStorage.Instance.Tables.Artifact[itemData.ItemRefId];
        // The first non-zero price decides the currency: coin first, then crystal. An artifact
        // with both prices at zero is bought directly.
        if (artifactRef.PriceCoin != 0)
        {
            if (simpleData.Money.Coin >= artifactRef.PriceCoin)
            {
                SendBuy(btn);
            }
            else
            {
                // When coins fall short, a crystal payment dialog covers the coin price, and its
                // confirm action calls SendBuy.
                ManagerBase<WidgetManager>.Instance.CrystalPayment(
                    "CrystalPayment_LackGoods",
                    (QuavaRix.MaterialItem)null,
                    artifactRef.PriceCoin,
                    0,
                   GOAction.New(gameObject)
                   .OnLive(() =>
                       {
                           SendBuy(btn);
                       }),
                    null);
            }
        }
        else if (artifactRef.PriceCrystal != 0)
        {
            if (simpleData.Money.Crystal >= artifactRef.PriceCrystal)
            {
                SendBuy(btn);
            }
            else
            {
                //to shop
                DiamondShopWidget diamondShopWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
                // When crystals fall short, only the diamond shop opens, with empty handlers, and
                // no buy is sent.
                if (diamondShopWidget != null)
                {
                    diamondShopWidget.ackHandler = () =>
                    {
                    };
                    diamondShopWidget.cancelHandler = () =>
                    {
                    };
                }
            }
        }
        else
        {
            SendBuy(btn);
        }
    }

    private void SendBuy(GameObject slot)
    {
        // Locks before sending; both callbacks clear the lock.
        isRequetLock = true;
        SaveUIData();

        // The selected item is read once and captured by the success callback, so the reward
        // effect uses this item even if the selection changes before the reply.
        var selectedData = itemGrid.GetItem(selectedIndex) as StoreItemData;
        NetworkHelper.SendArtifactItemBuy(
            artifactRefId: selectedData.ItemRefId,
            nextFun: GOAction.New(gameObject)
            .OnLive(delegate
            {                
                // On success, an effect for one unit of the item plays at the clicked button, then
                // the grids are refetched keeping the scroll.
                ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectArtifact(
                    view: slot.transform,
                    reward: new RewardItem() { ItemRef = selectedData.ItemRefId, Count = 1 },
                    stroageFxID: 0);

                isRequetLock = false;
                FetchDataToGrids(true);
            }),
            failFun: GOAction.New(gameObject)
            .OnLive(() =>
            {
                isRequetLock = false;
            }));
    }

    private void SaveUIData()
    {
        // Reads the scroll from the item grid's panel even in set mode, and stores it with
        // selectedIndex in a new StoreUIData that Start reads back.
        this.remainScrollX = itemGrid.transform.parent.GetComponent<UIPanel>().clipOffset.x;
        StoreUIData storeUIData = new StoreUIData();
        storeUIData.selectedIndex = this.selectedIndex;
        storeUIData.scrollX = this.remainScrollX;
        ManagerBase<UIManager>.Instance.SetStoreUIData(storeUIData);
    }

    private void UpdateTicketCount()
    {
        // Counts the player's ThemeShop-type tickets and writes the count into C/Ticket/Number.
        int ticketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.ThemeShop);
        viewTransform.Find("C/Ticket/Number").GetComponent<UILabel>().text = ticketCount.ToString();
    }

    public void SetSelectSetID(int setId, int themePickID, int grade)
    {
        // Stores the values used by OnClickPickByTicket and ShowRewardEffect; it does not refresh
        // the view.
        selectedSetID = setId;
        themeShopPickID = themePickID;
        pickGrade = grade;
    }

    public void OnClickPickSetSlot(GameObject slot)
    {
        tabPickItemView = true;
        // Switches to item mode for the set of the clicked slot.
        selectedSetID = slot.GetComponent<PropPickSetSlot>().pickData.ThemeShop.ID;

        ChangeTabIndex(true);
    }

    public void OnChangePickSetView()
    {
        // Switches to item mode for the current selectedSetID without changing it.
        tabPickItemView = true;
        ChangeTabIndex(true);
    }

    public void OnClickPickByTicket()
    {
        if (isRequetLock == true)
        {
            return;
        }

        // Sends a ticket purchase for themeShopPickID in selectedSetID. Both callbacks only clear
        // the lock.
        NetworkHelper.SendThemeShopBuy(themeShopPickID, selectedSetID,
            GOAction.New(gameObject)
            .OnLive(() =>
            {
                isRequetLock = false;
            }),
             GOAction.New(gameObject)
            .OnLive(() =>
            {
                isRequetLock = false;
            })
        );

        isRequetLock = true;
    }

    public void OnClickBackPickSetList()
    {
        // Blocked while a request is pending.
        if (isRequetLock == true)
        {
            return;
        }

        tabPickItemView = false;
        ChangeTabIndex(true);
    }

    public void OnClickArrowLeft() {
        // Finds the current set's position in themeShopList. If the set is absent from the list,
        // the position stays 0 and this method does nothing.
        ThemeShop selectedTheme = BlueprintStorage.Instance.Tables.ThemeShop[selectedSetID];
        if (selectedTheme == null)
        {
            return;
        }

        // This local shadows the field; the field itself is reset below through
        // this.selectedIndex.
        int selectedIndex = 0;
        for (int i = 0; i < this.themeShopList.Count; i++) {
            if (this.themeShopList[i].ID == selectedTheme.ID) {
                selectedIndex = i;
            }
        }

        // Already at the first set; there is no wrap-around.
        if (selectedIndex == 0)
        {
            return;
        }

        ThemeShop nextTheme = this.themeShopList[selectedIndex - 1];
        if (nextTheme == null)
        {
            return;
        }

        selectedSetID = nextTheme.ID;
        // Item selection restarts at 0, and isRemain false leaves the grid at its reset scroll
        // position.
        this.selectedIndex = 0;
        UpdateDataSource();
        FetchDataToGrids(isRemain: false);
    }

    public void OnClickArrowRight() {
        ThemeShop selectedTheme = BlueprintStorage.Instance.Tables.ThemeShop[selectedSetID];
        if (selectedTheme == null)
        {
            return;
        }

        // If the current set is absent from themeShopList, the position stays 0, so with two or
        // more sets this moves to the second entry.
        int selectedIndex = 0;
        for (int i = 0; i < this.themeShopList.Count; i++)
        {
            if (this.themeShopList[i].ID == selectedTheme.ID)
            {
                selectedIndex = i;
            }
        }

        // Already at the last set; there is no wrap-around. For example, with 4 sets, position 3
        // returns here.
        if (selectedIndex == themeShopList.Count - 1)
        {
            return;
        }

        ThemeShop nextTheme = this.themeShopList[selectedIndex + 1];
        if (nextTheme == null)
        {
            return;
        }

        selectedSetID = nextTheme.ID;
        this.selectedIndex = 0;
        UpdateDataSource();
        FetchDataToGrids(isRemain: false);
    }

    public void OnClickStorageBtn()
    {
        // Resets the Props and FieldProps tabs to 0 before entering the placement-ready state.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 0);
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.FieldProps, 0);
        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
    }

    public void OnPressBlockTicket(GameObject target)
    {
        // do nothing. 절대 지우지 마시오.
    }

    public void OnPickThemeShop(ThemeShopBuyAck payloadObj, List<int> pickedSetItemRefList)
    {
        // Resolves the picked IDs to ThemeShopPickSet rows and drops IDs that have no row.
        List<ThemeShopPickSet> pickSerRefList = new List<ThemeShopPickSet>();

        for (int i = 0; i < pickedSetItemRefList.Count; i++)
        {
            ThemeShopPickSet pickSetRef =
                BlueprintStorage.Instance.Tables.ThemeShopPickSet[pickedSetItemRefList[i]];

            if (pickSetRef == null)
            {
                continue;
            }

            pickSerRefList.Add(pickSetRef);
        }

        // Sums change counts per pick set. Each ticket, artifact and specialty change goes to the
        // first pick set whose RewardID equals the changed ref, and changes with no match are
        // ignored. For example, two artifact changes of 1 for the same ref give that set a total
        // of 2.
        Dictionary<ThemeShopPickSet, int> rewardList = new Dictionary<ThemeShopPickSet, int>();

        if (payloadObj.TicketChangeList != null)
        {
            for (int i = 0; i < payloadObj.TicketChangeList.Count; i++)
            {
                TicketChangeBase change = payloadObj.TicketChangeList[i];
                if (change.TicketItemChangeCount != null)
                {
                    ThemeShopPickSet pickSet = pickSerRefList.Find((obj) => { return obj.RewardID == change.TicketItemChangeCount.TicketRef; });
                    if (pickSet != null)
                    {
                        if (rewardList.ContainsKey(pickSet))
                        {
                            rewardList[pickSet] += change.TicketItemChangeCount.DeltaCount;
                        }
                        else
                        {
                            rewardList.Add(pickSet, change.TicketItemChangeCount.DeltaCount);
                        }
                    }
                }
            }
        }

        if (payloadObj.ArtifactChangeList != null)
        {
            for (int i = 0; i < payloadObj.ArtifactChangeList.Count; i++)
            {
                ArtifactChangeBase change = payloadObj.ArtifactChangeList[i];
                if (change.ArtifactItemChangeCount != null)
                {
                    ThemeShopPickSet pickSet = pickSerRefList.Find((obj) => { return obj.RewardID == change.ArtifactItemChangeCount.ArtifactRef; });
                    if (pickSet != null)
                    {
                        if (rewardList.ContainsKey(pickSet))
                        {
                            rewardList[pickSet] += change.ArtifactItemChangeCount.DeltaItemCount;
                        }
                        else
                        {
                            rewardList.Add(pickSet, (int)change.ArtifactItemChangeCount.DeltaItemCount);
                        }                       
                    }
                }
            }
        }

        if (payloadObj.SpecialtyChangeList != null)
        {
            for (int i = 0; i < payloadObj.SpecialtyChangeList.Count; i++)
            {
                SpecialtyChangeBase change = payloadObj.SpecialtyChangeList[i];
                if (change.SpecialtyItemChangeCount != null)
                {
                    ThemeShopPickSet pickSet = pickSerRefList.Find((obj) => { return obj.RewardID == change.SpecialtyItemChangeCount.SpecialtyRef; });
                    if (pickSet != null)
                    {
                        if (rewardList.ContainsKey(pickSet))
                        {
                            rewardList[pickSet] += change.SpecialtyItemChangeCount.DeltaItemCount;
                        }
                        else
                        {
                            rewardList.Add(pickSet, (int)change.SpecialtyItemChangeCount.DeltaItemCount);
                        }
                    }
                }
            }
        }

        // Each list in the payload may be null and is then skipped, so an empty dictionary can
        // reach the effect.
        ShowRewardEffect(rewardList);
    }

    public void ShowRewardEffect(Dictionary<ThemeShopPickSet, int> rewardList)
    {
        // Spawns the pick effect scene and gives it pickGrade and the rewards. It then opens the
        // theme pick widget with the set ID and the effect object.
        GameObject effectObj = ResourceHelper.SpawnPrefab(
                E_BUNDLE_TYPE.FX,
                "GachaB01_SceneCamera",
                null);

        effectObj.GetComponent<PropStoreThemePick>().SetRewardItemList(pickGrade, rewardList);

        PropThemePickWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Prop Theme Pick Widget") as PropThemePickWidget;
        widget.SetThemePickID(selectedSetID);
        // When the widget finishes, DestroyEffectObj removes the effect, hides the widget and
        // refetches the grids with the scroll kept.
        widget.SetFinishAction(() =>
        {
            DestroyEffectObj(effectObj);
        });
        widget.SetPickSceneObject(effectObj);
    }

    private void DestroyEffectObj(GameObject effectObj)
    {
        Destroy(effectObj);
        ManagerBase<WidgetManager>.Instance.HideWidget("Prop Theme Pick Widget");
        FetchDataToGrids(true);
    }
}

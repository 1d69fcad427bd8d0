/*
 * Shows a town's road shop as a horizontal grid of numbered slots, either a player town's shop or
 * an NPC town's shop, depending on whether the current town's ID is -1. Start reads the town data,
 * stores the capacity, and fills one of two dictionaries keyed by slot number, then builds the
 * grid. Every later change (an item added, removed, sold or advertised, or a capacity upgrade)
 * edits that dictionary and rebuilds the whole grid through ResetLayout. Click handlers act only
 * once the popup is expanded and mostly only in the viewer's own town, where they open the sell or
 * notice-edit widgets or send a capacity request.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class RoadShopWidget :PopupBaseType1 
{
    public GameObject itemSlot;
    public UIGrid uiGrid;
    public short shopSlotCapacity;
    public bool isLock = false;
    public bool isRequestLock = false;
    private bool isNpcRoadShop = false;
    private bool isMyTown = false;
    /// <summary>
    /// Keyed by SlotNo; ResetLayout looks slots up from 1 upward, so items whose SlotNo lies
    /// outside 1..capacity are stored but never shown.
    /// </summary>
    private Dictionary<short, RoadShopItem> roadShopItems = new Dictionary<short, RoadShopItem>();
    private Dictionary<short, NpcTownRoadShopItem> npcRoadShopItems = new Dictionary<short, NpcTownRoadShopItem>();
    
    #region Unity Callback
    protected override void Start()
    {
        base.Start();
        isMyTown = ManagerBase<DataManager>.Instance.IsInMyTown();
        SetupViewTransform(this.transform.Find("Child"));

        // A town ID of -1 marks an NPC town, whose shop data comes from NpcRoadShopItems instead
        // of RoadShop.
        if (ManagerBase<DataManager>.Instance.GetTown().ID != -1)
        {
            isNpcRoadShop = false;
            var roadShop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
            SetCapacity(roadShop.Capacity);
            StartRoadShopWidget(roadShop.RoadShopItemList);
        }
        else
        {
            isNpcRoadShop = true;
            var shopItems = ManagerBase<DataManager>.Instance.GetTown().NpcRoadShopItems;
            // The list's item count is used as the slot count and cast down to short.
            SetCapacity((short)shopItems.Count);
            StartNpcRoadShopWidget(shopItems);
        }
        UpdateNotice();
    }

    protected override void OnEndExpand()
    {
        base.OnEndExpand();
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        foreach (Transform item in uiGrid.transform)
        {
            item.GetComponent<RoadShopSlot>().SetScrollView(scrollView);
        }
    }

    protected override void OnUpdateView()
    {

    }
    #endregion

    public void SetCapacity(short capacity)
    {
        shopSlotCapacity = capacity;
    }

    public void StartNpcRoadShopWidget(List<NpcTownRoadShopItem> npcShopItems)
    {
        isRequestLock = false;
        if (npcShopItems != null)
        {
            foreach (NpcTownRoadShopItem item in npcShopItems)
            {
                // Dictionary.Add throws on a repeated SlotNo, so calling a start method twice
                // without clearing the dictionary fails on the first slot already present.
                npcRoadShopItems.Add(item.SlotNo, item);
            }
        }
        ResetLayout();
    }

    public void StartRoadShopWidget( List<RoadShopItem> shopItems)
    {
        isRequestLock = false;
        if (shopItems != null)
        {
            foreach (RoadShopItem item in shopItems)
            {
                roadShopItems.Add(item.SlotNo, item);
            }
        }
        ResetLayout();
    }

    private void ResetLayout()
    {
        // Children are copied into a list first because detaching them while enumerating
        // uiGrid.transform would change the collection being enumerated.
        List<Transform> children = new List<Transform>();
        foreach (Transform child in uiGrid.transform)
            children.Add(child);
        for (int i = 0; i < children.Count; i++)
        {
            // Destroy only takes effect at the end of the frame, so unparenting first removes the
            // old slots from the grid before Reposition runs below.
            children[i].parent = null;
            Destroy(children[i].gameObject);
            children[i] = null;
        }

        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        // A player shop is capped by RoadShopCapacityMax, while an NPC shop's cap is the sum of
        // its coin and crystal default capacities.
        int roadShopCapacityMax = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopCapacityMax);
        if (isNpcRoadShop)
        {
            roadShopCapacityMax = BlueprintStorage.Instance.GetConstantInt(ConstantType.NpcTownRoadShopCoinCapacityDefault) + BlueprintStorage.Instance.GetConstantInt(ConstantType.NpcTownRoadShopCrystalCapacityDefault);
        }
        // Capacity above the cap is clipped: with shopSlotCapacity 12 and a cap of 10, slots 1..10
        // are built.
        int slotCapacity = Mathf.Min(shopSlotCapacity, roadShopCapacityMax);
        for (short slotNo = 1; slotNo <= slotCapacity; slotNo++)
        {
            var obj = NGUITools.AddChild(uiGrid.gameObject, itemSlot);
            // Names are zero-padded to three digits, so slot 7 becomes "007".
            obj.name = slotNo.ToString("D3");
            obj.GetComponent<RoadShopSlot>().UpdateView(this);
            if (isNpcRoadShop)
            {
                // A slot holding an item shows it; any other slot in range is shown in its empty
                // add-item state.
                if (npcRoadShopItems.ContainsKey(slotNo))
                {
                    obj.GetComponent<RoadShopSlot>().SetNpcShopItem(npcRoadShopItems[slotNo]);
                }
                else if(slotNo <= slotCapacity)
                {
                    obj.GetComponent<RoadShopSlot>().SetAddItem();
                }
            }
            else
            {
                if (roadShopItems.ContainsKey(slotNo))
                {
                    obj.GetComponent<RoadShopSlot>().SetShopItem(roadShopItems[slotNo]);
                }
                else if (slotNo <= slotCapacity)
                {
                    obj.GetComponent<RoadShopSlot>().SetAddItem();
                }
            }
            obj.GetComponent<RoadShopSlot>().SetScrollView(scrollView);
        }

        // Only the owner sees an extra add-slot tile, and only while below the cap; with capacity
        // 10 and cap 20 it is appended after slot 010 and named "020".
        if(isMyTown && slotCapacity < roadShopCapacityMax)
        {
            var obj = NGUITools.AddChild(uiGrid.gameObject, itemSlot);
            obj.name = roadShopCapacityMax.ToString("D3");
            obj.GetComponent<RoadShopSlot>().UpdateView(this);
            obj.GetComponent<RoadShopSlot>().SetAddSlot();
            obj.GetComponent<RoadShopSlot>().SetScrollView(scrollView);
        }

        // Reposition lays out only the newly added slots, since the old ones were already
        // detached.
        uiGrid.Reposition();
    }

    #region Passive Evnet
    public void OnClickClose()
    {
        // Clicks before the popup finishes expanding are ignored.
        if (!IsExpanded())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        // Back navigation closes the popup the same way as the close button.
        OnClickClose();
    }

    public void AddRoadShopItem(RoadShopItem roadShopItem)
    {
        // Throws if the slot already holds an item.
        roadShopItems.Add(roadShopItem.SlotNo, roadShopItem);
        ResetLayout();
    }

    public void DelRoadShopItem(short slotNo)
    {
        // Removing an empty slot changes nothing but still rebuilds the grid.
        roadShopItems.Remove(slotNo);
        ResetLayout();
    }

    public void StatusNpcRoadShopItem(short slotNo, NpcTownRoadShopItemState status)
    {

        // Updates for a slot not in the dictionary are ignored and cause no rebuild.
        if (npcRoadShopItems.ContainsKey(slotNo))
        {
            npcRoadShopItems[slotNo].SellingState = status;
            ResetLayout();
        }
    }

    public void StatusRoadShopItem(short slotNo, RoadShopItemState status,long buyerId, string buyerNick)
    {
        // Buyer ID and nickname are written together with the selling state, so each status update
        // replaces any earlier buyer.
        if (roadShopItems.ContainsKey(slotNo))
        {
            roadShopItems[slotNo].SellingState = status;
            roadShopItems[slotNo].BuyerId = buyerId;
            roadShopItems[slotNo].Nickname = buyerNick;
            ResetLayout();
        }
    }

    public void AdStatusRoadShopItem(short slotNo, RoadShopItemAdvertState status)
    {
        if (roadShopItems.ContainsKey(slotNo))
        {
            roadShopItems[slotNo].AdvertState = status;
            ResetLayout();
        }
    }


    /// <summary>
    /// Opening the sell widget needs three things: an expanded popup, the viewer's own town, and
    /// isLock not set.
    /// </summary>
    public void AddItemClicked(short slotNo)
    {
        if (!IsExpanded())
            return;

        if (!isMyTown)
        {
            return;
        }

        if (isLock)
            return;

        RoadShopSellWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("RoadShopSell Widget") as RoadShopSellWidget;
        // The clicked slot number is handed to the sell widget so it knows which slot to fill.
        widget.slotNo = slotNo;
    }

    public void AddSlotClicked()
    {
        if (!IsExpanded())
            return;
        
        if (!isMyTown)
        {
            return;
        }

        // The callback passed with the capacity request opens the diamond shop widget.
        NetworkHelper.SendRoadShopCapacityIncrease(() => {
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
        });

    }

    public void UpgradeCapacity()
    {
        // ResetLayout reads shopSlotCapacity, so SetCapacity must be called with the new value
        // before this for the extra slot to appear.
        ResetLayout();
        ScrollToAddSlot();
    }

    private void ScrollToAddSlot()
    {
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        UIPanel panel = scrollView.GetComponent<UIPanel>();

        // Takes the last grid child, which is the add-slot tile whenever one was created.
        Transform addSlotTransform = uiGrid.GetChild(uiGrid.GetChildList().Count - 1);
        // No scroll is needed when the tile's right edge already fits: x 500 plus cellWidth 100
        // against a panel width of 800 stays put.
        if (addSlotTransform.localPosition.x + uiGrid.cellWidth < panel.width)
            return;

        
        // With x 900, cellWidth 100 and width 800, toPos is 200, so the scroll view moves to -200
        // while the clip offset moves to 200, keeping the content in view over 0.4 seconds.
        float toPos = addSlotTransform.localPosition.x - panel.width + uiGrid.cellWidth;
        LeanTween.moveLocalX(scrollView.gameObject, -toPos, 0.4f).setEase(LeanTweenType.easeInCubic);
        LeanTween.value(panel.gameObject,
            (float v) =>{
                panel.clipOffset = new Vector2(v, 0);
            },
           panel.clipOffset.x, toPos, 0.4f).setEase(LeanTweenType.easeInCubic);
    }

    // 공지 갱신
    public void UpdateNotice()
    {
        QuavaRix.RoadShop roadShop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
        if (roadShop != null)
        {
            // An empty notice is replaced by a default built from the resident's nickname and
            // written back into the shop data, so later reads also see the default.
            if (string.IsNullOrEmpty(roadShop.Notice))
            {
                ResidentData residentData = ManagerBase<DataManager>.Instance.GetResident();
                roadShop.Notice = StringUtil.GetUIString("RoadShop_DefaultNotice", residentData.Nickname);
            }
            transform.Find("Child/Notice/Label").GetComponent<UILabel>().text = roadShop.Notice;
            // The pen icon marking the notice as editable is shown only in the viewer's own town.
            transform.Find("Child/Notice/Pen").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
        }
        else
        {
            // With no RoadShop data, the default notice is displayed but not stored anywhere.
            ResidentData residentData = ManagerBase<DataManager>.Instance.GetResident();
            transform.Find("Child/Notice/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("RoadShop_DefaultNotice", residentData.Nickname);
            transform.Find("Child/Notice/Pen").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
        }
        
    }

    // 공지 입력
    public void OnClickNotice() 
    {
        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return;
        }
        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("String Input Widget") as StringInputWidget;
        widget.title = StringUtil.GetUIString("RoadShop_EditNoticeTitle");
        widget.questionText = StringUtil.GetUIString("RoadShop_EditNotice");
        // Editing always starts from the viewer's own town's notice.
        widget.defaultText = ManagerBase<DataManager>.Instance.GetMyTown().RoadShop.Notice;
        widget.maxLength = BlueprintStorage.Instance.GetConstantInt(ConstantType.RoadShopNoticeLengthMax);
        widget.resultCallback = delegate (StringInputWidget.Result result, object userData, string inputString)
        {
            if (result == StringInputWidget.Result.Yes)
            {
                List<string> chatFilter = ManagerBase<DataManager>.Instance.GetChatFilter();
                // The input is run through the chat filter; if nothing remains, no request is
                // sent.
                string input = DataHelper.ApplyFilter(inputString, chatFilter);
                if (string.IsNullOrEmpty(input))
                    return;
                NetworkHelper.SendRoadShopNoticeModify(input, null);
            }
        };
    }

    // 툴팁 공지 출력
    public void OnPressNotice()
    {
        // NPC towns show no notice tooltip.
        if(ManagerBase<DataManager>.Instance.GetTown().ID == -1)
        {
            return;
        }

        // The owner edits the notice rather than viewing it as a tooltip, so no tooltip is shown
        // in the viewer's own town.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return;
        }
        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage;
        widget.UpdateViewByText(ManagerBase<DataManager>.Instance.GetTown().RoadShop.Notice, transform.Find("Child/Notice/Label"), 2f);
    }

    // 툴팁 공지 숨김
    public void OnReleaseNotice()
    {
        // These guards mirror OnPressNotice, so the tooltip is hidden only in cases where it could
        // have been shown.
        if (ManagerBase<DataManager>.Instance.GetTown().ID == -1)
        {
            return;
        }
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return;
        }
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
    }
    #endregion
}

/*
 * Shows a popup that lists clothing collections, a banner strip of timed offers, and a ticket
 * shop, along with a drag-to-rotate viewer and a localized exit button. EquipmentCategoryWidget
 * adds one EquipmentCategoryCellData per ClothCollection record to a reusable grid, and the grid
 * hands each one to EquipmentCategorySlot.UpdateData. That slot builds one item cell per
 * owned-or-missing equipment and then picks the reward button state. EventBannerWidget gathers
 * unexpired offers into a list that maps one-to-one onto existing grid children, and a
 * once-per-second coroutine prunes expired entries. EventShopWidget recreates one EventShopSlot
 * per TicketShopItem of its ShopType and fills up to four ticket counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// A reusable grid cell for one clothing collection: its title, a nested grid of up to twelve
/// equipment items, and a reward button whose state depends on ownership.
/// </summary>
public class EquipmentCategorySlot : UIReuseScrollViewCell
{
    /// <summary>
    /// Set by UpdateData; the preview and reward handlers read it later, so they assume UpdateData
    /// has already run.
    /// </summary>
    public EquipmentCategoryCellData data;
    /// <summary>
    /// True only when every non-zero item in the collection is owned; the reward button reads it.
    /// </summary>
    private bool isCompleted = false;

    public override void UpdateData(IReuseCellData cellData)
    {
        data = cellData as EquipmentCategoryCellData;
        transform.Find("Title/Label").GetComponent<UILabel>().text = data.Data.L10N().ExtName;
        UIReuseGrid grid = transform.Find("Panel/Grid").GetComponent<UIReuseGrid>();
        // The cell is reused for different rows, so the nested grid is reset and emptied before
        // this row's items are added.
        grid.ResetPosition();
        grid.ClearItem();
        int i = 0;

        // Starts true, and each AddItemSlot can only clear it. Example: Item1..Item3 set and only
        // Item1 and Item3 owned leaves it false. A row with all twelve items zero keeps it true.
        isCompleted = true;
        // A zero item ID means an empty column. The index counter advances only for added items,
        // so indices stay contiguous: with Item1 = 0 and Item2 set, Item2 gets index 0.
        if (data.Data.Item1 != 0) AddItemSlot(grid, i++, data.Data.Item1);
        if (data.Data.Item2 != 0) AddItemSlot(grid, i++, data.Data.Item2);
        if (data.Data.Item3 != 0) AddItemSlot(grid, i++, data.Data.Item3);
        if (data.Data.Item4 != 0) AddItemSlot(grid, i++, data.Data.Item4);
        if (data.Data.Item5 != 0) AddItemSlot(grid, i++, data.Data.Item5);
        if (data.Data.Item6 != 0) AddItemSlot(grid, i++, data.Data.Item6);
        if (data.Data.Item7 != 0) AddItemSlot(grid, i++, data.Data.Item7);
        if (data.Data.Item8 != 0) AddItemSlot(grid, i++, data.Data.Item8);
        if (data.Data.Item9 != 0) AddItemSlot(grid, i++, data.Data.Item9);
        if (data.Data.Item10 != 0) AddItemSlot(grid, i++, data.Data.Item10);
        if (data.Data.Item11 != 0) AddItemSlot(grid, i++, data.Data.Item11);
        if (data.Data.Item12 != 0) AddItemSlot(grid, i++, data.Data.Item12);
        
        grid.UpdateAll();
        // Must follow every AddItemSlot call, because it reads the isCompleted value they produce.
        UpdateRewardBtn();
    }

    /// <summary>
    /// Chooses one of three mutually exclusive states: Complete when already rewarded, On with the
    /// crystal amount when every item is owned, otherwise Off with the same amount.
    /// </summary>
    private void UpdateRewardBtn()
    {
        if (data.IsRewarded)
        {
            transform.Find("Reward/Complete").gameObject.SetActive(true);
            transform.Find("Reward/Off").gameObject.SetActive(false);
            transform.Find("Reward/On").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Reward/Complete").gameObject.SetActive(false);

            //Do not have reward but yet have all item
            if (isCompleted)
            {
                transform.Find("Reward/Off").gameObject.SetActive(false);
                transform.Find("Reward/On").gameObject.SetActive(true);
                transform.Find("Reward/On/Label").GetComponent<UILabel>().text = data.Data.RewardCrystal.ToNumberString();
            }
            else
            {
                transform.Find("Reward/Off").gameObject.SetActive(true);
                transform.Find("Reward/On").gameObject.SetActive(false);
                transform.Find("Reward/Off/Label").GetComponent<UILabel>().text = data.Data.RewardCrystal.ToNumberString();
            }
        }
    }

    private void AddItemSlot(UIReuseGrid grid, int index, int equipmentGroupID)
    {
        // Looks up the equipment table row for the ID stored in the collection column.
        Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[equipmentGroupID];

        bool hasEquipment = false;
        // With no cloth record the item counts as not owned, which also marks the collection
        // incomplete.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().ClothRecord != null)
        {
            hasEquipment = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothRecord.ClothList.Contains(equipment.ID);
        }
        if (!hasEquipment)
        {
            isCompleted = false;
        }

    	EquipmentCategoryItemCellData cellData = new EquipmentCategoryItemCellData(index++, equipment, hasEquipment);
        grid.AddItem(cellData);
    }

    /// <summary>
    /// Opens the preview only if it isn't already active, then hands it this row's collection.
    /// </summary>
    public void OnClickPreview()
    {
        if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Equipment Preview Widget"))
        {
            EquipmentPreviewWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Equipment Preview Widget") as EquipmentPreviewWidget;
            widget.equipmentCategoryRef = data.Data;
        }
    }

    /// <summary>
    /// The row is marked rewarded and the buttons are redrawn only inside the callback passed with
    /// the network request, not at click time.
    /// </summary>
    public void OnClickReward()
    {
        NetworkHelper.SendClothCollectionReward(
            data.Data.ID,
            GOAction.New(gameObject).OnLive(new Core.Action(()=>
            {
                data.IsRewarded = true;
                UpdateRewardBtn();
            })));
    }

    public void ShowBoostTooltip(GameObject slot)
    {

    }

    public void HideBoostTooltip()
    {

    }
}
/// <summary>
/// Row data for one collection; IsRewarded is mutable so the reward callback can update it in
/// place.
/// </summary>
public class EquipmentCategoryCellData : IReuseCellData
{
    public EquipmentCategoryCellData(int index, QuavaRix.Blueprint.ClothCollection data, bool isRewarded)
    {
        Index = index;
        Data = data;
        IsRewarded = isRewarded;
    }

    public int Index
    {
        get; set;
    }

    public bool IsRewarded
    {
        get; set;
    }

    public QuavaRix.Blueprint.ClothCollection Data
    {
        get; set;
    }
}

/// <summary>
/// Data for one equipment icon inside a collection row; Has records whether the avatar's cloth list
/// contains it.
/// </summary>
public class EquipmentCategoryItemCellData : IReuseCellData
{
    public EquipmentCategoryItemCellData(int index, Equipment equipmentRef, bool has)
    {
        Index = index;
        EquipmentRef = equipmentRef;
        Has = has;
    }

    public int Index
    {
        get; set;
    }

    public Equipment EquipmentRef
    {
        get; set;
    }
    public bool Has
    {
        get; set;
    }

    public int GetBoostPml()
    {
        int boostPml = 0;
        return boostPml;
    }
}
/// <summary>
/// The collection popup; it rebuilds its whole list each time the view updates.
/// </summary>
public class EquipmentCategoryWidget : PopupBaseType1
{
    protected override void Start()
    {
        base.Start();

        // Sets the view root that OnUpdateView later searches for "Slots/Grid".
        SetupViewTransform(transform.Find("DRT"));
    }

    protected override void OnUpdateView()
    {
        // Rebuilds the list with one cell per ClothCollection record, in the table's iteration
        // order, with indices counting up from 0.
        UIReuseGrid grid = viewTransform.Find("Slots/Grid").GetComponent<UIReuseGrid>();
        grid.ResetPosition();
        grid.ClearItem();

        int index = 0;
        // The scroll jump at the end runs only when this is zero or more; left at -1, the grid
        // keeps the position set by ResetPosition.
        int top = -1;
        foreach (var kv in BlueprintStorage.Instance.Tables.ClothCollection.Records)
        {
            bool isRewarded = false;
            // If the avatar has no ClothCollection data, every row is shown as not rewarded.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().ClothCollection != null)
                isRewarded = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothCollection.RewardedList.Contains(kv.Value.ID);

            grid.AddItem(new EquipmentCategoryCellData(index++, kv.Value, isRewarded));
        }

        grid.UpdateAll();
        if (top >= 0) grid.MoveToPosition(top);
    }

    /// <summary>
    /// Runs as the popup finishes closing, so the HUD's new-item marker is refreshed.
    /// </summary>
    protected override void OnEndShrink()
    {
        MainHUDWidget.SetDirtyNewIcon();
    }

    /// <summary>
    /// Close requests are ignored unless the popup is expanded; otherwise the UI returns to its
    /// basic state.
    /// </summary>
    public void OnClickClose()
    {
        if (!this.IsExpanded())
            return;
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// The back navigation uses the same guarded close path.
    /// </summary>
    void OnNavigateBack()
    {
        OnClickClose();
    }

    
}
public class EquipmentLookView : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// The horizontal drag delta is used as degrees around the target's negative Y axis; for
    /// example, a delta of 10 turns it -10 degrees about local Y.
    /// </summary>
    void OnDrag()
    {
        var offset = UICamera.currentTouch.delta.x;
        if (target != null)
        {
            target.Rotate(Vector3.down * offset);
        }
    }
}
/// <summary>
/// A strip of timed offer banners that removes each one as it expires and closes itself when none
/// are left.
/// </summary>
public class EventBannerWidget : PopupBaseSlideH
{
    public Transform uiGrid;
    /// <summary>
    /// The entry at index i is drawn on uiGrid child i and is also the target of clicks on that
    /// child.
    /// </summary>
    private List<EventBannerSlot> slots = new List<EventBannerSlot>();

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));

        UpdateSlotData();
    }

    /// <summary>
    /// Rebuilds the list in a fixed order (level chance shop, one chance shop, ribbon event), so
    /// there are at most three entries.
    /// </summary>
    private void UpdateSlotData()
    {
        slots.Clear();

        AvatarLevelChanceShop avatarLevelChanceShop = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarLevelChanceShop;
        // Included only while its expiry is later than the server's current time.
        if (avatarLevelChanceShop != null && avatarLevelChanceShop.ExpireAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            LevelChanceShop chanceShop = BlueprintStorage.Instance.Tables.LevelChanceShop[avatarLevelChanceShop.SaleItemRef];
            slots.Add(new EventBannerSlot
            {
                title = chanceShop.L10N().Title + "\n" + chanceShop.L10N().Desc,
                endTime = avatarLevelChanceShop.ExpireAt,
                onClick = () =>
                {
                    ManagerBase<UIManager>.Instance.ChangeToGUIView<LevelChanceShopWidget>("LevelChanceShop Widget", GUIViewOption.Default, a =>
                    {
                        // The lambda captures this chanceShop, so each banner opens the shop it
                        // was built for.
                        a.chanceShopRef = chanceShop.LevelChanceShopLv;
                    });
                },
            });
        }

        List<AvatarChanceShop> avatarChanceShop = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarChanceShopList;
        if (avatarChanceShop != null)
        {
            foreach (AvatarChanceShop s in avatarChanceShop)
            {
                if (s != null && s.ExpireAt > ManagerBase<NetworkManager>.Instance.Now)
                {
                    ChanceShop chanceShop = BlueprintStorage.Instance.Tables.ChanceShop[s.SaleItemRef];
                    slots.Add(new EventBannerSlot
                    {
                        title = chanceShop.L10N().Title + "\n" + chanceShop.L10N().Desc,
                        endTime = s.ExpireAt,
                        onClick = () =>
                        {
                            ManagerBase<UIManager>.Instance.ChangeToGUIView<ChanceShopWidget>("ChanceShop Widget", GUIViewOption.Default, a =>
                            {
                                a.chanceShopRef = chanceShop.ChanceShopID;
                            });
                        },
                    });
                    // Stops after the first unexpired chance shop, so later entries in the list
                    // never get a banner.
                    break;
                }
            }
        }

        // A positive RibbonEventId selects the matching SpecialItemEvent, which is shown only
        // strictly between its start and end times.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().EventData.RibbonEventId > 0)
        {
            SpecialItemEvent itemEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().SpecialItemEventList.Find(obj => obj.SpecialItemEventRef == ManagerBase<DataManager>.Instance.GetMyAvatar().EventData.RibbonEventId);
            if (itemEvent != null && itemEvent.StartAt < ManagerBase<NetworkManager>.Instance.Now && itemEvent.EndAt > ManagerBase<NetworkManager>.Instance.Now)
            {
                slots.Add(new EventBannerSlot
                {
                    title = itemEvent.Title,
                    endTime = itemEvent.EndAt,
                    onClick = () =>
                    {
                        ManagerBase<UIManager>.Instance.ChangeToGUIView<LoginEventWidget>("Login Event Widget", GUIViewOption.Default, (a) =>
                        {
                            a.SetForceActivateTab(PayEventType.LuxuryItemEvent, true, itemEvent.SpecialItemEventRef);
                        });
                    },
                });
            }
        }

        // With nothing to show, the widget shrinks. Otherwise any earlier expiry loop is stopped
        // first, so repeated RefreshView calls never run two loops at once.
        if (slots.Count == 0)
        {
            Shrink();
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(CheckEndTime());
        }
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    public void RefreshView()
    {
        UpdateSlotData();
        ResetLayout();
    }

    /// <summary>
    /// Child i shows slots[i] while i is below the slot count and is hidden otherwise. For example,
    /// 3 children and 2 slots hide child 2; slots beyond the child count are never drawn.
    /// </summary>
    private void ResetLayout()
    {
        for (int i = 0; i < uiGrid.childCount; ++i)
        {
            if (slots.Count > i)
            {
                // Children within the slot count are re-activated here; ResetSlot only fills
                // their contents.
                uiGrid.GetChild(i).gameObject.SetActive(true);
                ResetSlot(uiGrid.GetChild(i), slots[i]);
            }
            else
            {
                uiGrid.GetChild(i).gameObject.SetActive(false);
            }
        }

        // Tells the flick panel that the set of visible children has changed.
        uiGrid.parent.GetComponent<TFlickPanel>().SetUpdate();
    }

    private void ResetSlot(Transform view, EventBannerSlot slot)
    {
        // The countdown appears only when the end is less than 500 hours away; the label text is
        // set either way.
        view.FindChild("Time").gameObject.SetActive(slot.endTime < ManagerBase<NetworkManager>.Instance.Now.AddHours(500));
        view.FindChild("Time/Label").GetComponent<UILabel>().text = StringUtil.GetColonTimeSpanString(slot.endTime - ManagerBase<NetworkManager>.Instance.Now);
        view.FindChild("Label").GetComponent<UILabel>().text = slot.title;
    }

    /// <summary>
    /// Clicked children must be named by their index ("0", "1", ...). An unparsable name makes
    /// TryParse yield 0, which selects the first slot.
    /// </summary>
    public void OnClickWidget(GameObject slot)
    {
        int index = 0;
        int.TryParse(slot.name, out index);
        slots[index].onClick();
    }

    /// <summary>
    /// Once per second it drops entries whose end is unset or already past. Removal shifts the
    /// indices, so the layout is redrawn to keep child i matched to slots[i]. When the list
    /// empties, the loop ends and the widget shrinks.
    /// </summary>
    IEnumerator CheckEndTime()
    {
        while (slots.Count > 0)
        {
            int removeCount = slots.RemoveAll(a => a.endTime == DateTime.MinValue || a.endTime <= ManagerBase<NetworkManager>.Instance.Now);
            if (removeCount > 0)
            {
                ResetLayout();
                uiGrid.parent.GetComponent<UIScrollView>().ResetPosition();
            }
            yield return new WaitForSeconds(1);
        }
        Shrink();
    }


    private class EventBannerSlot
    {
        public string title;
        public DateTime endTime;
        public Core.Action onClick;
    }
}
/// <summary>
/// One shop item row: it shows the reward and price, and enables the buy button according to the
/// avatar's balance.
/// </summary>
public class EventShopSlot : MonoBehaviour
{

    private QuavaRix.Blueprint.TicketShopItem slot;
    public void UpdateSlot(QuavaRix.Blueprint.TicketShopItem slot)
    {
        this.slot = slot;

        transform.Find("Child/Item/Icon").GetComponent<TItemView>().SetItem(slot.Coin, slot.Crystal, slot.Heart, slot.Stuff, slot.Equipment, slot.Furniture, slot.Artifact, slot.Ticket);

        // A ticket price takes precedence: when both the ticket ID and quantity are positive, the
        // crystal branch is skipped.
        if (slot.CostTicket > 0 && slot.CostTicketQty > 0)
        {
            Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[slot.CostTicket];
            Texture icon = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
            transform.Find("Child/Button/Icon").GetComponent<UITexture>().mainTexture = icon;
            transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().text = slot.CostTicketQty.ToString();

            TicketData ticketData = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket;
            // Missing ticket data or no entry counts as 0. Example: a cost of 5 with 3 held paints
            // the price red and disables the button.
            int tiCount = ticketData == null || ticketData.GetItem(ticket.ID) == null ? 0 : ticketData.GetItem(ticket.ID).Count;
            if (slot.CostTicketQty > tiCount)
            {
                transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.red;
                transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
            }
            else
            {
                transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.white;
                transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
            }
        }
        else if (slot.CostCrystal > 0)
        {
            transform.Find("Child/Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
            transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().text = slot.CostCrystal.ToString();

            int currCrystal = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal;
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
            GOHelper.GetComponent<TDoubleClickButton>(transform.Find("Child/Button").gameObject);
            if (slot.CostCrystal > currCrystal)
            {
                transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.red;
            }
            else
            {
                transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.white;
            }
        }

        // Season items also get a watcher that disables the button once the season shop closes.
        if (slot.ShopType == TicketShopType.Season)
        {
            StartCoroutine(CheckEventTime());
        }
    }

    /// <summary>
    /// Checks every frame until the server time reaches the close time. If that time has already
    /// passed, the button is disabled on the first run.
    /// </summary>
    IEnumerator CheckEventTime()
    {
        DateTime closeTime = BlueprintStorage.Instance.GetConstantDateTime(ConstantType.SeasonShopCloseDateTime);
        while (ManagerBase<NetworkManager>.Instance.Now < closeTime)
        {
            yield return null;
        }
        transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
    }

    /// <summary>
    /// Only the crystal balance is rechecked here; a ticket shortfall is handled by the disabled
    /// button set in UpdateSlot.
    /// </summary>
    public void OnClickBuy()
    {
        if (slot.CostCrystal > 0 &&
            ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < slot.CostCrystal)
        {
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            return;
        }

        // Disabled before sending so repeated clicks cannot send again; only a later UpdateSlot
        // call enables it.
        transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
        Vector2 worldPosition = GUIUtil.UIWorldToUIScreenPoint(this.transform.position);
        NetworkHelper.SendTicketShopItemBuy(worldPosition, slot.ID);
    }

}

/// <summary>
/// The ticket shop popup; ShopType must be set before it updates, since it chooses both the title
/// and the items listed.
/// </summary>
public class EventShopWidget : PopupBaseType1
{
    public GameObject slotPrefab;
    public UIGrid slotGrid;
    public UIGrid eventItemGrid;

    public TicketShopType ShopType { get; set; }

    public Transform remainTime;
    /// <summary>
    /// Set to true to make a running CheckExpireTime exit at its next one-second check.
    /// </summary>
    bool isResetExpiredTime;

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout(); 
    }

    /// <summary>
    /// Refreshes the remaining-time label each second. It exits when the flag is raised or when the
    /// time passes, and in the second case it hides the timer. It clears the flag at start, so only
    /// a later raise ends it.
    /// </summary>
    IEnumerator CheckExpireTime(UILabel label, DateTime time)
    {
        isResetExpiredTime = false;
        while (true)
        {
            label.text = StringUtil.GetStringRemainTime(time, false);
            yield return new WaitForSeconds(1f);
            if (isResetExpiredTime)
                yield break;
            if (ManagerBase<NetworkManager>.Instance.Now > time)
            {
                remainTime.gameObject.SetActive(false);
                yield break;
            }
        }
    }

    private void ResetLayout()
    {
        // set title label
        UILabel label = viewTransform.Find("Title/Label").GetComponent<UILabel>();
        // The key combines the enum name, so ShopType Season reads "Title_TicketShop_Season".
        label.text = StringUtil.GetUIString("Title_TicketShop_" + ShopType.ToString());

        // reset ticket shop item list
        List<int> ticketIDList = new List<int>();
        // Children are collected first, because changing their parent while looping over the
        // transform would change the enumeration. Unparenting removes them at once, since Destroy
        // takes effect only at the end of the frame, and the Reposition below would otherwise
        // still see them.
        List<Transform> childs = new List<Transform>();
        foreach (Transform slot in slotGrid.transform)
        {
            childs.Add(slot);
        }
        for (int j = 0; j < childs.Count; j++)
        {
            childs[j].parent = null;
            GameObject.Destroy(childs[j].gameObject);
            childs[j] = null;
        }

        DateTime seasonTime =  BlueprintStorage.Instance.GetConstantDateTime(ConstantType.SeasonShopCloseDateTime);
        // Only the Season shop shows a countdown; the old timer is stopped before a new one starts
        // against the season close time.
        if (ShopType == TicketShopType.Season)
        {
            StopAllCoroutines();
            isResetExpiredTime = true;
            remainTime.gameObject.SetActive(true);
            UILabel timeLabel = remainTime.Find("Label").GetComponent<UILabel>();
            StartCoroutine(CheckExpireTime(timeLabel, seasonTime));
        }
        else
        {
            remainTime.gameObject.SetActive(false);
        }

        // Makes one slot per record of this shop type, named by the record ID, and collects the
        // distinct cost ticket IDs in first-seen order.
        foreach (KeyValuePair<int, QuavaRix.Blueprint.TicketShopItem> keyVal in BlueprintStorage.Instance.Tables.TicketShopItem.Records)
        {
            if (ShopType != keyVal.Value.ShopType)
                continue;

            GameObject slot = NGUITools.AddChild(slotGrid.gameObject, slotPrefab);
            slot.name = keyVal.Value.ID.ToString();
            EventShopSlot ss = slot.GetComponent<EventShopSlot>();
            ss.UpdateSlot(keyVal.Value);

            if (keyVal.Value.CostTicket > 0 && !ticketIDList.Contains(keyVal.Value.CostTicket))
            {
                ticketIDList.Add(keyVal.Value.CostTicket);
            }
        }

        slotGrid.Reposition();

        // set event item ticket 
        TicketData ticketData = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket;
        // Four fixed holders, Ticket1..Ticket4, each take the next collected ID in turn. For
        // example, IDs [7, 9] fill Ticket1 and Ticket2 and hide the other two; any IDs past four
        // are not shown.
        for (int i = 1;i <= 4; i++)
        {
            Transform tfTicket = eventItemGrid.transform.Find("Ticket" + i.ToString());
            tfTicket.gameObject.SetActive(ticketIDList.Count != 0);
            if (tfTicket.gameObject.activeSelf)
            {
                int ticketRef = ticketIDList[0];
                ticketIDList.Remove(ticketRef);

                  // Shows the FindItemByRefID result as the held count, or 0 when the avatar has
                  // no ticket data.
                  tfTicket.Find("Number").GetComponent<UILabel>().text = (ticketData != null ? ticketData.FindItemByRefID(ticketRef)  : 0).ToString();
                   tfTicket.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(BlueprintStorage.Instance.Tables.Ticket[ticketRef]);
                 
                
            }
        }
    }

    /// <summary>
    /// Stops the countdown and raises the flag before returning to the basic state; like the
    /// collection popup, it ignores the request unless expanded.
    /// </summary>
    public void OnClickClose()
    {
        if (!this.IsExpanded())
            return;
        StopAllCoroutines();
        isResetExpiredTime = true;
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// Lets other code rebuild the list, which also recomputes every slot's price color and button
    /// state.
    /// </summary>
    public void UpdateView()
    {
        ResetLayout();
    }
}
/// <summary>
/// A button that sets its label from the "BTN_ExitAllRemove" UI string when it starts.
/// </summary>
public class ExitAllRemoveButton : WidgetBase
{
    public Core.Action onClick = null;

    protected override void Start()
    {
        transform.Find("Label").GetComponent<UILabel>().text = StringUtil.GetUIString("BTN_ExitAllRemove");
    }

    public void OnClickButton()
    {
    }
}

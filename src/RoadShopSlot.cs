/*
 * Drives one slot of the road shop grid. It picks which child view under "Child" is shown (SALE,
 * ADDITEM, ADDSLOT or Empty), fills the sale view from either a player road-shop item or an NPC
 * town item, and routes clicks to buying, collecting, managing or expanding the shop. UpdateView
 * must run first, because it caches the child root and the parent widget that later calls read.
 * Each Set method stores slotState and calls SetView before filling fields. Buy and collect
 * requests set the RoadShop Widget's isRequestLock before sending and clear it in the completion
 * callback, so repeated clicks are dropped while a request is pending.
 */
using System;
using Core;
using UnityEngine;

/// <summary>
/// One instance per slot, fed by RoadShopWidget, which passes itself in through UpdateView and
/// receives slot clicks back through AddItemClicked and AddSlotClicked.
/// </summary>
public class RoadShopSlot : MonoBehaviour
{
    /// <summary>
    /// The member names double as child object names: SetView, SetAddItem and SetAddSlot find child
    /// transforms with ToString() on these values, so renaming a member means renaming the matching
    /// child under "Child".
    /// </summary>
    public enum SlotState
    {
        SALE,
        ADDITEM,
        ADDSLOT
    }

    /// <summary>
    /// Current mode. OnClickSlot branches on it, and SetView uses its name to choose which child to
    /// show.
    /// </summary>
    public SlotState slotState;

    /// <summary>
    /// Supplies shopSlotCapacity for the add-slot price and receives the add-item and add-slot
    /// clicks.
    /// </summary>
    private RoadShopWidget parent;

    /// <summary>
    /// Cached by UpdateView. Every other method dereferences it, so UpdateView has to come first.
    /// </summary>
    private Transform childView;

    public UITexture itemTexture;
    public UILabel itemCount;
    public UILabel itemPrice;
    public UISprite itemGrade;
    public GameObject tradeView;

    public GameObject soldOut;
    public GameObject itemInfo;
    public GameObject priceButton;
    public GameObject lockView;
    public GameObject buyButton;
    public GameObject onSaleButton;

    /// <summary>
    /// Player item shown by SetShopItem. OnClickBuy takes the NPC path only when this is null and
    /// npcShopItem is set.
    /// </summary>
    private QuavaRix.RoadShopItem shopItem;
    private QuavaRix.NpcTownRoadShopItem npcShopItem;
    /// <summary>
    /// Minimum avatar level taken from the item's blueprint row and compared in SetLock. If the
    /// blueprint lookup returns null, the value from an earlier item stays.
    /// </summary>
    private int itemLevel;

    /// <summary>
    /// Activates the slot and caches the "Child" transform and the owning widget for all later
    /// calls.
    /// </summary>
    public void UpdateView(RoadShopWidget parent)
    {
        gameObject.SetActive(true);

        childView = transform.FindChild("Child");
        this.parent = parent;
    }

    /// <summary>
    /// Hooks every UIDragScrollView found on BoxCollider2D objects under the child root to the
    /// given scroll view, so a drag that starts on the slot scrolls the list.
    /// </summary>
    public void SetScrollView(UIScrollView scrollView)
    {
        var dragToScrolls = childView.GetComponentsInChildren<BoxCollider2D>();
        foreach (var dragToScroll in dragToScrolls) {
            var component = GOHelper.GetComponent<UIDragScrollView>(dragToScroll.gameObject);
            component.scrollView = scrollView;
        }
    }

    /// <summary>
    /// Fills the sale view for an NPC item. The price icon depends only on whether MoneyType is
    /// Coin, the trade view is hidden, and the grade sprite starts hidden, so only the Equipment
    /// branch passes a grade to GUIUtil.SetEquipmentGrade.
    /// </summary>
    public void SetNpcShopItem(QuavaRix.NpcTownRoadShopItem npcShopItem)
    {
        slotState = SlotState.SALE;
        SetView();

        this.npcShopItem = npcShopItem;

        priceButton.gameObject.SetActive(true);
        var iconSprite = priceButton.transform.Find("Icon").GetComponent<UISprite>();
        iconSprite.spriteName = (npcShopItem.MoneyType == QuavaRix.NpcTownRoadShopItemMoneyType.Coin) ? "Main_BgWealth_IcGoldB" : "Main_BgWealth_IcDiaB";
        tradeView.SetActive(false);
        itemPrice.text = npcShopItem.Price.ToString();
        itemCount.text = npcShopItem.ItemCount.ToString();
        itemGrade.gameObject.SetActive(false);

        // Each item type looks up its own blueprint table by ItemRef to get the icon and LevLimit.
        // For a type outside these six, both the texture and itemLevel keep their earlier values.
        if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Artifact)
        {
            var artifact = BlueprintStorage.Instance.Tables.Artifact[npcShopItem.ItemRef];
            if (artifact != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artifact.BundleNumber, artifact.Exterior);
                itemLevel = artifact.LevLimit;
            }
        }
        else if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Equipment)
        {
            var equipment = BlueprintStorage.Instance.Tables.Equipment[npcShopItem.ItemRef];
            if (equipment != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureByName(equipment.BundleNumber, equipment.Name);
                itemLevel = equipment.LevLimit;
                GUIUtil.SetEquipmentGrade(itemGrade, equipment.Grade);
            }
        }
        else if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Furniture)
        {
            var furniture = BlueprintStorage.Instance.Tables.Furniture[npcShopItem.ItemRef];
            if (furniture != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetFurnitureIconTextureByName(furniture.BundleNumber, furniture.Name);
                itemLevel = furniture.LevLimit;
            }
        }
        else if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Specialty)
        {
            var specialty = BlueprintStorage.Instance.Tables.Specialty[npcShopItem.ItemRef];
            if (specialty != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(specialty.BundleNumber, specialty.Exterior);
                itemLevel = specialty.LevLimit;
            }
        }
        else if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Stuff)
        {
            var stuff = BlueprintStorage.Instance.Tables.Stuff[npcShopItem.ItemRef];
            if (stuff != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
                itemLevel = stuff.LevLimit;
            }
        }
        else if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Ticket)
        {
            var ticket = BlueprintStorage.Instance.Tables.Ticket[npcShopItem.ItemRef];
            if (ticket != null)
            {
                itemTexture.mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
                itemLevel = ticket.LevLimit;
            }
        }
        
        // A sold-out item hides the buy button and the item visuals and shows the sold-out panel.
        // Otherwise the buy button is shown, and SetLock decides between the lock view and the
        // price button.
        if (npcShopItem.SellingState == QuavaRix.NpcTownRoadShopItemState.SoldOut)
        {
            lockView.SetActive(false);
            soldOut.SetActive(true);
            buyButton.SetActive(false);
            onSaleButton.SetActive(false);
            itemTexture.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);

            SetNpcSoldOutInfo(npcShopItem);
        }
        else
        {
            soldOut.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemCount.gameObject.SetActive(true);
            buyButton.SetActive(true);
            onSaleButton.SetActive(false);

            // Has to follow the item-type branches above, because SetLock reads the itemLevel they
            // store.
            SetLock();
        }
        // NPC items never show the ad marker. SetAdState is not used here because it reads
        // shopItem, not npcShopItem.
        this.childView.Find("SALE/Ad").gameObject.SetActive(false);

        // 다이아 가격이 0원 일경우 버튼막기
        if (npcShopItem.MoneyType == QuavaRix.NpcTownRoadShopItemMoneyType.Crystal)
        {
            // Only Crystal items are checked. For example, Crystal with Price 0 sets enabled to
            // false and then calls ForceDisable, while a Coin item with Price 0 leaves the button
            // as it was.
            GOHelper.GetComponent<TDoubleClickButton>(buyButton).enabled = (npcShopItem.Price != 0);
            if (GOHelper.GetComponent<TDoubleClickButton>(buyButton).enabled == false) {
                TDoubleClickButton.ForceDisable(buyButton);
            }
        }
    }

    /// <summary>
    /// Fills the sale view for a player item. TraderId 0 shows the price button, and a positive
    /// TraderId shows the trade view with the trader's nickname instead.
    /// </summary>
    public void SetShopItem(QuavaRix.RoadShopItem shopItem)
    {
        slotState = SlotState.SALE;
        SetView();

        this.shopItem = shopItem;

        priceButton.gameObject.SetActive(shopItem.TraderId == 0);
        tradeView.SetActive(shopItem.TraderId > 0);
        itemGrade.gameObject.SetActive(false);
        itemPrice.text = shopItem.Price.ToString();
        itemCount.text = shopItem.Count.ToString();
        
        // Reads activeSelf right after the SetActive call above, so the nickname is written only
        // when TraderId > 0.
        if (tradeView.activeSelf)
            tradeView.transform.Find("Label").GetComponent<UILabel>().text = shopItem.Nickname;

        var stuff = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef];
        if (stuff != null)
        {
            itemTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
            itemLevel = stuff.LevLimit;
        }

        if (shopItem.SellingState == QuavaRix.RoadShopItemState.SoldOut)
        {
            lockView.SetActive(false);
            soldOut.SetActive(true);

            buyButton.SetActive(false);
            onSaleButton.SetActive(false);
            itemTexture.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);

            SetSoldOutInfo(shopItem);
        }
        else
        {
            // Compares the trader with the local avatar so that the buyer can tell its own trade
            // listings apart from other players' listings.
            var isMyTradeItem = (shopItem.TraderId == DataManager.Instance.GetMyAvatarID());
            soldOut.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemCount.gameObject.SetActive(true);

            //판매중일때 체크
            buyButton.SetActive((DataManager.Instance.IsInMyTown() == false) && ((shopItem.TraderId == 0) || isMyTradeItem));
            // Worked cases: visiting another town with TraderId 0 shows buy and hides on-sale.
            // Visiting with another avatar's TraderId hides buy and shows on-sale. Visiting with
            // your own TraderId shows buy. In your own town, buy is always hidden and on-sale is
            // shown.
            onSaleButton.SetActive(DataManager.Instance.IsInMyTown() || ((shopItem.TraderId > 0) && isMyTradeItem == false));
            SetLock();

            // Only listings traded by another avatar relabel the on-sale button with the
            // RoadShop_Trade string.
            if (shopItem.TraderId != 0 && isMyTradeItem == false)
            {
                onSaleButton.transform.Find("Label").GetComponent<TLocalizedString>().stringID = "RoadShop_Trade";
            }
        }
        
        // Runs after shopItem is assigned above, because SetAdState reads it.
        SetAdState();
        
    }
    
    private void SetRoadShopInfoStuff(QuavaRix.RoadShopItem shopItem)
    {
    }

    /// <summary>
    /// For a sold-out NPC item, the name label is cleared and the local avatar's own thumbnail is
    /// downloaded into the profile texture. It starts as the BlankProfile texture, and a null
    /// download result keeps that placeholder.
    /// </summary>
    private void SetNpcSoldOutInfo(QuavaRix.NpcTownRoadShopItem shopItem)
    {
        var image = soldOut.transform.FindChild("Sprite");
        var userImg = soldOut.transform.FindChild("Texture");

        image.gameObject.SetActive(false);
        userImg.gameObject.SetActive(true);
        soldOut.transform.FindChild("ActorName").GetComponent<UILabel>().text = string.Empty;
        userImg.GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(DataManager.Instance.GetMyAvatarID(), GOAction<Texture2D>.New(userImg.gameObject).OnLive(a =>
        {
            if (a != null)
            {
                userImg.GetComponent<UITexture>().mainTexture = a;
            }
        }));
    }
    /// <summary>
    /// For a sold-out player item, the panel shows the buyer's picture and name. With BuyerId 0,
    /// the NPC table entry supplies the name and icon, and the method returns before any download
    /// starts.
    /// </summary>
    private void SetSoldOutInfo(QuavaRix.RoadShopItem shopItem)
    {
        var image = soldOut.transform.FindChild("Sprite");
        var userImg = soldOut.transform.FindChild("Texture");

        if (DataManager.Instance.IsInMyTown())
        {
            // In the owner's town, the collider on the picture's BG is disabled.
            userImg.Find("BG").GetComponent<BoxCollider2D>().enabled = false;
        }

        // 유저정보가 없으면 기본이미지.
        image.gameObject.SetActive(shopItem.BuyerId == 0);
        userImg.gameObject.SetActive(shopItem.BuyerId != 0);

        if (shopItem.BuyerId == 0)
        {
            var npcTableItem = BlueprintStorage.Instance.Tables.Npc[2004]; //판매상 id 하드코딩...
            soldOut.transform.FindChild("ActorName").GetComponent<UILabel>().text = npcTableItem.L10N().ExtName;
            image.GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npcTableItem.Name);
            return;
        }

        // For a real buyer, shopItem.Nickname is shown, and the thumbnail download replaces the
        // BlankProfile placeholder only when it returns a non-null texture.
        soldOut.transform.FindChild("ActorName").GetComponent<UILabel>().text = shopItem.Nickname;
        userImg.GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(shopItem.BuyerId, GOAction<Texture2D>.New(userImg.gameObject).OnLive(a =>
        {
            if (a != null)
            {
                userImg.GetComponent<UITexture>().mainTexture = a;
            }
        }));
    }

    /// <summary>
    /// Locks the slot when the avatar's level is strictly below itemLevel. For example, level 10
    /// with itemLevel 15 hides the price button and shows the lock text from
    /// StringUtil.GetLevel(15). Level 15 unlocks it. When unlocked, an NPC item (shopItem null)
    /// always shows the price button, and a player item shows it only if TraderId is 0.
    /// </summary>
    private void SetLock()
    {
        if (DataManager.Instance.GetMyAvatar().Level < itemLevel)
        {
            priceButton.SetActive(false);
            lockView.SetActive(true);

            lockView.transform.FindChild("Desc").GetComponent<UILabel>().text = StringUtil.GetLevel(itemLevel);
        }
        else
        {
            if(shopItem == null)
            {
                priceButton.SetActive(true);
            }
            else
            {
                priceButton.SetActive(shopItem.TraderId == 0);
            }
            lockView.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the ad marker only when the player item's AdvertState is Advert. It is called from
    /// SetShopItem after shopItem is set.
    /// </summary>
    private void SetAdState()
    {
        this.childView.Find("SALE/Ad").gameObject.SetActive(shopItem.AdvertState == QuavaRix.RoadShopItemAdvertState.Advert);
    }

    /// <summary>
    /// In the owner's town this shows the ADDITEM child. Elsewhere all four state children are
    /// toggled by hand so that only Empty shows, but slotState stays ADDITEM, so a click still
    /// reaches OnClickSale, which acts only in the owner's town.
    /// </summary>
    public void SetAddItem()
    {
        slotState = SlotState.ADDITEM;
        if (DataManager.Instance.IsInMyTown())
        {
            SetView();
        }
        else
        {
            childView.FindChild(SlotState.ADDITEM.ToString()).gameObject.SetActive(false);
            childView.FindChild(SlotState.ADDSLOT.ToString()).gameObject.SetActive(false);
            childView.FindChild(SlotState.SALE.ToString()).gameObject.SetActive(false);
            childView.FindChild("Empty").gameObject.SetActive(true);
        }
    }

    public void SetAddSlot()
    {
        slotState = SlotState.ADDSLOT;
        SetView();

        // The price grows linearly with each slot already bought. For example, a first cost of
        // 100, an increment of 50, a default capacity of 4 and a current capacity of 6 give 100 +
        // 2 × 50 = 200. At the default capacity, the price is just the first cost.
        var initialPrice = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopCapacityIncrementFirstCostCrystal);
        var priceIncrement = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopCapacityIncrementCostCrystal);
        var startPrice = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopCapacityDefault);
        var price = initialPrice + (parent.shopSlotCapacity - startPrice) * priceIncrement;
        var slotView = childView.FindChild(slotState.ToString());
        slotView.Find("PriceButton/Label").GetComponent<UILabel>().text = price.ToNumberString();
        GOHelper.GetComponent<TDoubleClickButton>(childView.FindChild("Frame").gameObject);
    }

    /// <summary>
    /// Hides the three state children and Empty, then shows the one named by slotState. Empty is
    /// only turned on by SetAddItem.
    /// </summary>
    private void SetView()
    {
        childView.FindChild(SlotState.ADDITEM.ToString()).gameObject.SetActive(false);
        childView.FindChild(SlotState.ADDSLOT.ToString()).gameObject.SetActive(false);
        childView.FindChild(SlotState.SALE.ToString()).gameObject.SetActive(false);
        childView.FindChild("Empty").gameObject.SetActive(false);

        childView.FindChild(slotState.ToString()).gameObject.SetActive(true);
    }

    /// <summary>
    /// In SALE mode in the owner's town, a sold-out slot collects its proceeds: income when
    /// TraderId is 0, a trade collect otherwise. An unsold slot opens the RoadShopItem Widget for
    /// this item. Outside the owner's town, a click shows buyer info instead.
    /// </summary>
    public void OnClickSlot()
    {
        var roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
        if (slotState == SlotState.SALE)
        {
            if (DataManager.Instance.IsInMyTown())
            {
                if (shopItem.SellingState == QuavaRix.RoadShopItemState.SoldOut)
                {
                    // Drops the click while another request holds the lock. The lock is released
                    // only by the completion callback passed to the send, and if the widget is not
                    // found, no locking happens.
                    if (roadShopWidget != null && roadShopWidget.isRequestLock) return;
                    if (roadShopWidget != null) roadShopWidget.isRequestLock = true;

                    if (shopItem.TraderId == 0)
                    {
                        NetworkHelper.SendRoadShopItemIncomeCollect(shopItem.SlotNo, shopItem.StuffRef, shopItem.Count, shopItem.Price, shopItem.BuyerId, GUIUtil.UIWorldToUIScreenPoint(transform.position), () =>
                        {
                            if (roadShopWidget != null) roadShopWidget.isRequestLock = false;
                        });
                    }
                    else
                    {
                        NetworkHelper.SendRoadShopItemTradeCollect(shopItem.SlotNo, shopItem.StuffRef, shopItem.Count, shopItem.TraderId, GUIUtil.UIWorldToUIScreenPoint(transform.position), () =>
                        {
                            if (roadShopWidget != null) roadShopWidget.isRequestLock = false;
                        });
                    }
                }
                else
                {
                    // 관리중
                    var roadShopItemWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("RoadShopItem Widget") as RoadShopItemWidget;
                    roadShopItemWidget.shopItem = this.shopItem;
                }
            }
            else
            {
                OnClickInfo();
            }
        }
        else if (slotState == SlotState.ADDITEM)
        {
            OnClickSale();
        }
        else if (slotState == SlotState.ADDSLOT)
        {
            OnClickAddSlot();
        }
    }

    /// <summary>
    /// Opens the buyer's avatar info only when visiting another town and the slot has a buyer other
    /// than the local avatar.
    /// </summary>
    public void OnClickInfo()
    {
        // 관리중일때는 info window를 띄우지 않는다.
        if (this.shopItem == null) return;
        if (DataManager.Instance.IsInMyTown()) return;

        if (this.shopItem.BuyerId != 0 && this.shopItem.BuyerId != DataManager.Instance.GetMyAvatarID())
        {
            ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(this.shopItem.BuyerId, false, true);
        }
    }

    /// <summary>
    /// Routes by seller. An NPC item goes to BuyNpcItem. A player item with TraderId 0 is bought
    /// with coins, or with the CrystalPayment dialog covering the shortfall, which calls SendPacket
    /// on confirm. The avatar's own trade listing opens the management widget, and another trader's
    /// listing does nothing.
    /// </summary>
    public void OnClickBuy()
    {
        if (this.shopItem == null && this.npcShopItem != null)
        {
            // 일반 거래상 구매
            BuyNpcItem();
        }
        else if (this.shopItem.TraderId == 0)
        {
            if (DataManager.Instance.GetMyAvatar().Money.Coin >= this.shopItem.Price) SendPacket();
            else
            {
                ManagerBase<WidgetManager>.Instance.CrystalPayment(
                    "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null,
                    this.shopItem.Price, 0,
                    GOAction.New(gameObject).OnLive(() =>
                    {
                        SendPacket();
                    }), null
                );
            }
        }
        else if (this.shopItem.TraderId == DataManager.Instance.GetMyAvatarID())
        {
            var roadShopItemWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("RoadShopItem Widget") as RoadShopItemWidget;
            roadShopItemWidget.shopItem = this.shopItem;
        }
    }

    /// <summary>
    /// 상인에게 구매
    /// </summary>
    private void BuyNpcItem()
    {
        // Coin items fall back to the CrystalPayment dialog when coins are short. Crystal items
        // open the diamond shop instead. For example, a price of 300 against 250 crystals opens
        // the diamond shop and sends nothing.
        if (npcShopItem.MoneyType == QuavaRix.NpcTownRoadShopItemMoneyType.Coin)
        {
            if (DataManager.Instance.GetMyAvatar().Money.Coin >= this.npcShopItem.Price) SendNpcPacket();
            else
            {
                ManagerBase<WidgetManager>.Instance.CrystalPayment(
                    "CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null,
                    this.npcShopItem.Price, 0,
                    GOAction.New(gameObject).OnLive(() =>
                    {
                        SendNpcPacket();
                    }), null
                );
            }
        }
        else
        {
            if (DataManager.Instance.GetMyAvatar().Money.Crystal >= this.npcShopItem.Price)
            {
                SendNpcPacket();
            }
            else
            {
                ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
            }
        }
    }

    /// <summary>
    /// NPC 아이템 구매
    /// </summary>
    private void SendNpcPacket()
    {
        // Same lock guard as SendPacket. The check comes before the stuff lookup, and the lock is
        // set only just before the request goes out.
        var roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
        if (roadShopWidget != null && roadShopWidget.isRequestLock) return;

        // 포션 상품이면 type을 만들어 넘긴다.
        var type = QuavaRix.Blueprint.StuffType.Undefined;
        // For item types other than Stuff, the type stays Undefined.
        if (npcShopItem.ItemType == QuavaRix.NpcTownRoadShopItemType.Stuff)
        {
            var item = BlueprintStorage.Instance.Tables.Stuff[npcShopItem.ItemRef];
            type = item.Type;
        }

        if (roadShopWidget != null) roadShopWidget.isRequestLock = true;
        // The first callback opens the diamond shop. The last one is the only place the lock is
        // cleared.
        NetworkHelper.SendNpcRoadShopItemBuy(npcShopItem.SlotNo, GUIUtil.UIWorldToUIScreenPoint(transform.position), () =>
            {
                ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
            }, type, () =>
            {
                if (roadShopWidget != null) roadShopWidget.isRequestLock = false;
            });
    }

    /// <summary>
    /// Buys a player item. The blueprint lookup supplies the stuff type that the request carries.
    /// </summary>
    private void SendPacket()
    {
        var roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
        if (roadShopWidget != null && roadShopWidget.isRequestLock) return;

        var stuff = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef];
        // Returns before the lock is set, so a missing blueprint row does not leave the widget
        // locked.
        if (stuff == null) return;

        if (roadShopWidget != null) roadShopWidget.isRequestLock = true;
        // The currency-short callback opens the diamond shop, and the final callback releases the
        // lock.
        NetworkHelper.SendRoadShopItemBuy(shopItem.SlotNo, shopItem.StuffRef, shopItem.Count, shopItem.Price, GUIUtil.UIWorldToUIScreenPoint(transform.position), () =>
        {
            // 재화부족
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
        }, stuff.Type, () =>
        {
            if (roadShopWidget != null) roadShopWidget.isRequestLock = false;
        });
    }

    public void OnClickSale()
    {
        if (DataManager.Instance.IsInMyTown())
        {
            // The slot index comes from the GameObject's name, which must parse as a short, or
            // short.Parse throws. Nothing happens outside the owner's town.
            parent.AddItemClicked(short.Parse(gameObject.name));
        }
    }

    public void OnClickAddSlot()
    {
        // The parent widget handles the purchase of an extra slot. The price shown here is
        // computed in SetAddSlot.
        parent.AddSlotClicked();
    }
}

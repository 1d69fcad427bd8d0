/*
 * Drives one slot of the board-order popup. UpdateSlot shows a waiting face with a countdown and
 * skip cost while the order's CoolEndAt is still ahead. Otherwise it shows an active face with
 * material requirements, coin and exp rewards and a deliver marker; UpdateAdSlot shows an ad face
 * instead. Each frame, Update advances the countdown, or, once waiting is over, refreshes
 * deliverability when the stuff storage's ChangedAt differs from matUpdatedAt. When the countdown
 * runs out, the slot builds its reward view and notifies the parent BoardOrderWidget through
 * OnWaitEnd. The click handlers forward to that parent with this slot's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class BoardOrderSlot : MonoBehaviour
{
    public BoardOrderItemData order;
    /// <summary>
    /// True only when every one of the four material slots has enough stock. An ad slot is always
    /// false.
    /// </summary>
    public bool deliverable;
    /// <summary>
    /// The on, off and ad faces are child objects found once in Awake.
    /// </summary>
    private Transform on;
    private Transform off;
    private Transform ad;
    /// <summary>
    /// Storage change time seen at the last deliverability check. Update compares it with the
    /// storage's ChangedAt to decide when to refresh.
    /// </summary>
    private System.DateTime matUpdatedAt;
    /// <summary>
    /// Storage references are read once in Awake and used for all later counts.
    /// </summary>
    private StorageStuffData storageData;
    private StorageStuffData seedData;
    private bool tutorialTouchArrow = false;
    
    private const string onBG = "Popup_FrameBig_WoodBg2";
    private const string offBG = "Popup_FrameBig_WoodBg3";
    private const string specialOnBG = "Popup_FrameBig_WoodBg2";
    private const string specialOffBG = "Popup_FrameBig_WoodBg3";

    /// <summary>
    /// Silo item refs where the player holds exactly the required amount and no crop of that item
    /// exists. UpdateOrderItem appends them on each refresh.
    /// </summary>
    public List<int> lastSeeds = new List<int>();

    void Awake()
    {
        on = transform.Find("Child/On");
        off = transform.Find("Child/Off");
        ad = transform.Find("Child/Ad");
        storageData = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        seedData = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;        
    }
    
    void OnDestroy()
    {
        if (tutorialTouchArrow)
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
    }

    /// <summary>
    /// Normal orders are always enabled; a special order is enabled only while the avatar's
    /// RemainOrderLimit is above zero.
    /// </summary>
    bool IsEnableSpecialOrder(BoardOrderItemData order)
    {
		if (order.SpecialOrder == false) return true;
        if (GetAvatarSpecialBoardOrder().RemainOrderLimit > 0) return true;
		return false;
	}

    public void UpdateSlot(BoardOrderItemData order)
    {
        this.order = order;

        if ( order.SpecialOrder )
        {
            transform.Find("Child/Border").GetComponent<UISprite>().spriteName = "Popup_FrameSmallUp01Spe";
            transform.Find("Child/Title/BG").GetComponent<UISprite>().spriteName = "Popup_FrameSmallUp01TitleSpe";
            transform.Find("Child/Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("OrderBoard_Special", GetAvatarSpecialBoardOrder().RemainOrderLimit.ToString(), BlueprintStorage.Instance.GetConstantInt(ConstantType.SpecialBoardOrderCountMax).ToString());
        }
        else
        {
            // The displayed number is SlotNo - 1, so SlotNo 3 shows 2.
            transform.Find("Child/Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("OrderBoard_Number", (order.SlotNo - 1).ToString());
        }
        
        ad.gameObject.SetActive(false);

        // Waiting includes the exact moment Now equals CoolEndAt.
        if (ManagerBase<NetworkManager>.Instance.Now <= order.CoolEndAt)
        {
            // 대기 중
            on.gameObject.SetActive(false);
            off.gameObject.SetActive(true);

            if(order.SpecialOrder)
            {
                off.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("OrderBoard_NoSpecialOrder_Desc");
            }
            else
            {
                off.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("OrderBoard_NoOrder_Desc");
            }

            UpdateRemainingTime();
        }
        else
        {
			on.gameObject.SetActive(true);
			off.gameObject.SetActive(false);

            UpdateRewardView();
        }

        UIEventTrigger onDeliver = on.Find("Deliver").GetComponent<UIEventTrigger>();
        TDoubleClickButton.CheckUpdate(onDeliver.gameObject);

        UIEventTrigger onTrash = on.Find("Trash").GetComponent<UIEventTrigger>();
        TDoubleClickButton.CheckUpdate(onTrash.gameObject);

        UIEventTrigger offSkip = off.Find("RightNow").GetComponent<UIEventTrigger>();
        TDoubleClickButton.CheckUpdate(offSkip.gameObject);
    }

    public void UpdateAdSlot()
    {
        deliverable = false;

        on.gameObject.SetActive(false);
        off.gameObject.SetActive(false);
        ad.gameObject.SetActive(true);

        // 광고 보상 슬롯
        transform.Find("Child/Title/Label").GetComponent<UILabel>().text = string.Empty;
        ad.Find("Reward/Crystal/Value").GetComponent<UILabel>().text = GameManager.Tools.ads.boardOrderAdvertRef.Crystal.ToNumberString();
    }

    AvatarSpecialBoardOrder GetAvatarSpecialBoardOrder()
    {
        return ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSpecialBoardOrder;
    }

    /// <summary>
    /// Price for the next extra order: with ExtraOrderCount 2 it returns the entry whose Num is 3.
    /// If no entry matches, the last entry's price is used, which requires a non-empty cost list.
    /// </summary>
    int GetSpecialOrderCrystals()
    {
        int extraOrderCount = GetAvatarSpecialBoardOrder().ExtraOrderCount;
        List<BoardOrderCost> list = BlueprintStorage.Instance.GetBoardCostList();

        foreach (var item in list)
        {
            if (item.Num == extraOrderCount + 1)
            {
                return item.PriceCrystal;
            }
        }

        return list[list.Count - 1].PriceCrystal;
    }
        
    void UpdateRemainingTime()
    {
        // Only runs while waiting, so the remaining span below is never negative.
        if (ManagerBase<NetworkManager>.Instance.Now > order.CoolEndAt)
        {
            return;
        }

        System.TimeSpan spRemainTime = order.CoolEndAt - ManagerBase<NetworkManager>.Instance.Now;
        off.Find("RemainedTime/Text").GetComponent<UILabel>().text = StringUtil.GetFullTimeSpanString(spRemainTime);
        if (order.SpecialOrder)
        {
            off.Find("RightNow/Qty").GetComponent<UILabel>().text = GetSpecialOrderCrystals().ToNumberString();
        }
        else
        {
            off.Find("RightNow/Qty").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnSkipBoardOrderWaiting(order.CoolEndAt).ToString();
        }
        // Truncating to whole seconds ends the wait once less than one second is left. CoolEndAt
        // is then moved one second into the past so Update stops treating the order as waiting.
        if ((int)spRemainTime.TotalSeconds <= 0)
        {
            order.CoolEndAt = ManagerBase<NetworkManager>.Instance.Now.AddSeconds(-1);
            UpdateRewardView();

            var parent = GetComponentInParent<BoardOrderWidget>();

            if (parent != null)
            {
                parent.OnWaitEnd(this.order);
            }
        }
    }

    void UpdateRewardView()
    {
        int totalCoin = 0;
        int totalExp = 0;
        // Sums rewards over all materials and skips null entries. A material with BoardOrderCoin 5
        // and Count 4 adds 20 coin.
        foreach(var item in order.MaterialList)
        {
            if (item == null) continue;
            
            Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[item.ItemRef];
            if (stuff != null)
            {
                totalCoin += stuff.BoardOrderCoin * item.Count;
                totalExp += stuff.BoardOrderExp * item.Count;
            }
        }

        on.Find("Reward/Coin/Value").GetComponent<UILabel>().text = totalCoin.ToNumberString();
        on.Find("Reward/Exp/Value").GetComponent<UILabel>().text = totalExp.ToNumberString();
        on.Find("Reward/Random").gameObject.SetActive(false);
        
        UpdateDeliverableSign();
    }
    
    void UpdateDeliverableSign()
    {
        UpdateMaterialItems(order.MaterialList);

        // The deliver marker and the "on" background need both enough materials and an unlocked
        // order.
        bool enabled = deliverable && !order.Locked;
        
        if (order.SpecialOrder)
        {
            on.GetComponent<UISprite>().spriteName = (enabled == true)? specialOnBG: specialOffBG;
            int remainOrderLimit = GetAvatarSpecialBoardOrder().RemainOrderLimit;

            // When no special orders remain, the title shows the maximum count instead of zero.
            if (remainOrderLimit <= 0)
            {
                remainOrderLimit = BlueprintStorage.Instance.GetConstantInt(ConstantType.SpecialBoardOrderCountMax);
            }

            transform.Find("Child/Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("OrderBoard_Special", remainOrderLimit.ToString(), BlueprintStorage.Instance.GetConstantInt(ConstantType.SpecialBoardOrderCountMax).ToString());
        }
        else
        {
            on.GetComponent<UISprite>().spriteName = (enabled == true) ? onBG : offBG;
        }
        on.Find("Deliver/Icon_On").gameObject.SetActive(enabled);

        matUpdatedAt = storageData.ChangedAt;
    }

    void Update()
    {
        if (order == null)
            return;
        
        // Counting down takes priority; material refresh only runs once the wait has ended and
        // storage has changed.
        if (ManagerBase<NetworkManager>.Instance.Now <= order.CoolEndAt)
        {
            // 대기 중
            UpdateRemainingTime();
        }
        else if (storageData != null && matUpdatedAt != storageData.ChangedAt)
        {
            UpdateDeliverableSign();
        }
    }

    void UpdateMaterialItems(List<MaterialItem> items)
    {
        // There are always four item slots, named "0" to "3". Slots beyond the material list are
        // hidden and count as satisfied, and materials past the fourth are not shown or checked.
        Transform slots = on.Find("Items");
        deliverable = true;
        for (int i = 0; i < 4; ++i)
        {
            if (UpdateOrderItem(slots.Find(i.ToString()), (i < items.Count) ? items[i] : null) == false)
                deliverable = false;
        }
        matUpdatedAt = storageData.ChangedAt;
        slots.GetComponent<UIGrid>().Reposition();
                
        // Delivery is blocked while any order is already being delivered.
        on.Find("Deliver").GetComponent<TButtonEnabler>().enableButton = 
            (ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder == null);
    }

    bool UpdateOrderItem(Transform itemSlot, MaterialItem item)
    {
        if (item == null)
        {
            itemSlot.gameObject.SetActive(false);
            return true;
        }
        itemSlot.gameObject.SetActive(true);

        Stuff tab = BlueprintStorage.Instance.Tables.Stuff[item.ItemRef];
        int required = item.Count;
        // Silo items are counted from seed storage, all others from stuff storage.
        bool fromSilo = tab.Type == StuffType.Silo;
        int mine = (fromSilo)? seedData.FindItemByRefID(item.ItemRef) : storageData.FindItemByRefID(item.ItemRef);

        itemSlot.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(tab.Name);
        itemSlot.Find("Icon").GetComponent<UIDragScrollView>().scrollView = 
            on.GetComponent<UIDragScrollView>().scrollView;

        bool enough = (mine >= required);
        itemSlot.Find("Qtys/Req").GetComponent<UILabel>().text = required.ToString();
        UILabel mineLabel = itemSlot.Find("Qtys/Mine").GetComponent<UILabel>();
        mineLabel.text = mine.ToString();
        foreach(var label in itemSlot.Find("Qtys").GetComponentsInChildren<UILabel>(true))
        {
            // All quantity labels turn red when the player has fewer than required and white
            // otherwise.
            label.color = (enough)? new Color(1, 1, 1, 1): new Color(1, 0, 0, 1);
            label.effectColor = (enough)? new Color(0.45098f, 0.34901f, 0.23137f, 1): new Color(1, 0.79607f, 0.5058f, 1);
        }
        
        if (mine == required &&
            fromSilo == true &&
            ManagerBase<FarmManager>.Instance.IsExistCrop(item.ItemRef) == false)
        {
            lastSeeds.Add(item.ItemRef);
        }

        return enough;
    }

    public void OnPressMaterialItem(GameObject item)
    {
        // The pressed item's name is its slot index, used directly as the MaterialList position.
        int stuffRef = order.MaterialList[int.Parse(item.name)].ItemRef;

        if (stuffRef != 0)
        {
            // An open tooltip is hidden before reshowing, so it is rebuilt for the newly pressed
            // item.
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
                ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");

            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem)
                .UpdateView(stuffRef, item.transform, StorageType.Stuff);
        }
    }
    
    public void OnReleaseMaterialItem(GameObject item)
    {
    }

    public void OnDragOutMaterialItem(GameObject item)
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
    }


    // 버튼들...

    // ON 표시 상태의 Order 보드에서는 바로 이것들을 눌러야만 수행
    public void OnClickDeliver( )
    {
		// Each button handler only forwards to the parent widget and does nothing when no
		// BoardOrderWidget is above this slot.
		BoardOrderWidget parent = GetComponentInParent<BoardOrderWidget>();
		if (parent != null)
		{
			parent.OnClickDeliver(gameObject);
		}
    }

    public void OnClickSkipWait( )
    {
		BoardOrderWidget parent = GetComponentInParent<BoardOrderWidget>();
		if (parent != null)
		{
			parent.OnClickSkipWait(gameObject);
		}
    }

    // 폐기 다이얼로그 띄우는 다이얼로그 OnYes
    public void OnClickTrash()
    {
		BoardOrderWidget parent = GetComponentInParent<BoardOrderWidget>();
		if (parent != null)
		{
			parent.OnClickTrash(gameObject);
		}
    }

    // 광고 게시물 슬롯에서만 표시 -- 모두 유저 확인해야만 작동
    public void OnClickPlayAd()
    {
		BoardOrderWidget parent = GetComponentInParent<BoardOrderWidget>();
		if (parent != null)
		{
			parent.OnClickPlayAd(gameObject);
		}
    }

    public void OnClickGiveUpAd()
    {
		BoardOrderWidget parent = GetComponentInParent<BoardOrderWidget>();
		if (parent != null)
		{
			parent.OnClickGiveUpAd(gameObject);
		}
    }
}

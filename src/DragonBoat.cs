/*
 * Drives one dock slot of the dragon boat screen. SetBoatData picks which child view is shown
 * (Disable, Empty, Exist or RemainTime) from the avatar's level, the number of built boats and
 * whether the town is the player's own. It then calls UpdateDragonBoatInfo to fill either the
 * outgoing "Boat-Send" view or the returning "Boat-Receive" view from the BoatData in boatDic.
 * Slide tweens move these views in and out, and isLockKey blocks cell clicks until a tween's
 * finish callback clears it. The boatDic and boat fields are shared by every handler, so
 * SetBoatData must run before the click, tween and timer methods use them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class DragonBoat : MonoBehaviour
{
    /// <summary>
    /// Key into boatDic and the slot number passed to DragonBoatWidget. It is compared with
    /// boatDic.Count, so built slots run 1..Count and slot Count+1 is the next one that can be
    /// built.
    /// </summary>
    public int dragonBoatIndex;
    QuavaRix.Blueprint.Boat boatTableData;
    private Dictionary<int, BoatData> boatDic;
    private BoatData boat;
    /// <summary>
    /// Set to true just before this class starts a slide tween and cleared in FinishTweenMove.
    /// While it is true, OnClickCell ignores clicks.
    /// </summary>
    private bool isLockKey;
    /// <summary>
    /// When true, the next entering tween runs with zero duration and then resets this flag. This
    /// lets the first layout appear in place instead of sliding in.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// Holds the tween most recently started by StartTweenMove. FinishTweenMove destroys it.
    /// </summary>
    private TweenPosition tween;

    public void OnClickBuildBoat()
    {
        // Compares the avatar's coins with the blueprint's PriceCoin. If coins are short, the
        // crystal payment dialog is opened for that price, and its callback sends the build
        // request.
        int coin = DataManager.Instance.GetMyAvatar().Money.Coin;
        bool isEnableBuild = coin >= boatTableData.PriceCoin;

        if(isEnableBuild)
            SendBuildBoat();
        else
            WidgetManager.Instance.CrystalPayment("CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, boatTableData.PriceCoin, 0,
                GOAction.New(gameObject).OnLive(()=>
                    {
                        SendBuildBoat();
                    }), null, 0);   
    }

    void SendBuildBoat()
    {
        // If the DragonBoat widget cannot be found, the build request is dropped.
        DragonBoatWidget uiWiget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
        if(uiWiget != null)
        {
            uiWiget.BuildBoat(dragonBoatIndex);
        }
    }

    public void SetBoatData(int index, QuavaRix.Blueprint.Boat data, bool isMove, bool isInit)
    {
        this.isInit = isInit;
        // boatDic is fetched from DataManager again on every call, so each redraw reads the
        // current boat list.
        boatDic = DataManager.Instance.GetBoatList();

        dragonBoatIndex = index;
        boatTableData = data;

        //내 타운
        if( DataManager.Instance.IsInMyTown() )
        {
            //정원 오픈 조건에 걸림
            if(boatTableData.Lv > DataManager.Instance.GetMyAvatar().Level)
            {
                // The slot's unlock level is above the avatar's level, so only the Disable view is
                // shown, labelled with the required level.
                this.transform.Find("Exist").gameObject.SetActive(false);
                this.transform.Find("Empty").gameObject.SetActive(false);
                this.transform.Find("RemainTime").gameObject.SetActive(false);
                this.transform.Find("Disable").gameObject.SetActive(true);
                this.transform.Find("Disable/Qtys").GetComponent<UILabel>().text = StringUtil.GetLevel(boatTableData.Lv);
            }
            else
            {
                this.transform.Find("Disable").gameObject.SetActive(false);

                // A slot number larger than the boat count means this slot has no boat yet.
                if(boatDic.Count < dragonBoatIndex)
                {
                    this.transform.Find("Exist").gameObject.SetActive(false);
                    this.transform.Find("RemainTime").gameObject.SetActive(false);

                    // Only the first unbuilt slot gets the Empty view with a build price. For
                    // example, with 2 boats, slot 3 shows the build button and slot 4 shows
                    // nothing.
                    if(boatDic.Count == dragonBoatIndex - 1)
                    {
                        this.transform.Find("Empty").gameObject.SetActive(true);
                        this.transform.Find("Empty/Button-Build/Gold/Qty").GetComponent<UILabel>().text = boatTableData.PriceCoin.ToNumberString();
                    }                   
                    else
                    {
                        this.transform.Find("Empty").gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.transform.Find("Empty").gameObject.SetActive(false);

                    this.transform.Find("Exist").gameObject.SetActive(true);
                    // The slot holds a built boat, so its send or receive view is drawn. isMove
                    // controls whether it slides in.
                    UpdateDragonBoatInfo(isMove);
                }
            }
        }
            //남의 타운
        else
        {
            // In another player's town there is no level check. Unbuilt slots show Disable with an
            // empty label.
            if(boatDic.Count < dragonBoatIndex)
            {
                this.transform.Find("Exist").gameObject.SetActive(false);
                this.transform.Find("Empty").gameObject.SetActive(false);
                this.transform.Find("Disable").gameObject.SetActive(true);
                this.transform.Find("Disable/Qtys").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                this.transform.Find("Empty").gameObject.SetActive(false);
                this.transform.Find("Exist").gameObject.SetActive(true);
                UpdateDragonBoatInfo(isMove);
            }
        }
    }

    public void SetBoatData(int index, QuavaRix.Blueprint.Boat data, bool isMove)
    {
        // Passing isInit false makes any entering tween animate over its full duration.
        SetBoatData(index, data, isMove, false);
    }

    void UpdateDragonBoatInfo(bool isMove)
    {
        // Nothing is drawn if the dictionary has no boat for this slot.
        if(boatDic.ContainsKey(dragonBoatIndex) )
        {
            boat = boatDic[dragonBoatIndex];
            // SupplyDone selects the Receive view. Every other state shows the Send view, where
            // boxes are still being filled.
            if(boat.BoatState == BoatState.SupplyDone )
            {
                //교환 가능한 상태
                Transform receiveTrans = this.transform.Find("Exist/Boat-Receive");
                receiveTrans.gameObject.SetActive(true);

                this.transform.Find("Exist/Boat-Send").gameObject.SetActive(false);


                Transform shipReceicve = receiveTrans.Find("Dragon");
                if(isMove)
                {
                    // Moves the dragon 87 units right for each reward below five. For example, 3
                    // rewards give -400 + 2*87 = -226.
                    shipReceicve.localPosition = new Vector2(-400 + (5 - boat.RewardList.Count) * 87, shipReceicve.localPosition.y);

                }

                UIGrid receiceItemGrid = receiveTrans.Find("ItemGrid").GetComponent<UIGrid>();

                DateTime localTime = NetworkManager.Instance.Now;

                // The reward is ready once RewardAt is earlier than the network clock. Before
                // then, the countdown view is shown instead.
                if(boat.RewardAt < localTime)
                {
                    this.transform.Find("RemainTime").gameObject.SetActive(false);


                    // Grid children past the reward count are hidden, so the number of visible
                    // slots matches RewardList.
                    for(int i=0; i<receiceItemGrid.transform.childCount; i++)
                    {
                        Transform childSlot = receiceItemGrid.transform.GetChild(i);
                        if(i < boat.RewardList.Count)
                        {
                            childSlot.gameObject.SetActive(true);
                            childSlot.transform.Find("Item/Cap").gameObject.SetActive(true);
                            childSlot.transform.Find("Item/IconBG").gameObject.SetActive(true);
                            UpdateReward(i, childSlot, boat.RewardList[i]);
                        }
                        else
                        {
                            childSlot.gameObject.SetActive(false);
                        }
                    }
                    // Re-lays out the grid after slot activation has changed.
                    receiceItemGrid.Reposition();

                    if(isMove)
                    {
                        isLockKey = true;
                        // Slides the Receive view in from the right. FinishMoveForBeforeReward
                        // then reveals the reward button.
                        StartTweenMove(receiveTrans, true, true);
                    }
                }
                else
                {
                    this.transform.Find("RemainTime").gameObject.SetActive(true);
                    // The coroutine refreshes the countdown every second and redraws this view
                    // once the reward time passes.
                    StartCoroutine(UpdateRemainingTime());
                }
            }
            else
            {
                //보상 교환중
                Transform sendTrans = this.transform.Find("Exist/Boat-Send");
                sendTrans.gameObject.SetActive(true);

                this.transform.Find("Exist/Boat-Receive").gameObject.SetActive(false);


                Transform shipSend = sendTrans.Find("Dragon");

                if(isMove)
                {
                    // Moves the dragon 87 units left for each box below five. For example, 2 boxes
                    // give 600 - 3*87 = 339.
                    shipSend.localPosition = new Vector2( 600 - ( (5 - boat.BoxList.Count) * 87), shipSend.localPosition.y);
                }

                UIGrid itemGrid = sendTrans.Find("ItemGrid").GetComponent<UIGrid>();

                for(int i=0; i<itemGrid.transform.childCount; i++)
                {
                    Transform childSlot = itemGrid.transform.GetChild(i);
                    if(i < boat.BoxList.Count)
                    {
                        childSlot.gameObject.SetActive(true);
                        UpdateBox(i, childSlot, boat.BoxList[i]);
                    }
                    else
                    {
                        childSlot.gameObject.SetActive(false);
                    }
                }
                itemGrid.Reposition();

                if(isMove)
                {
                    isLockKey = true;
                    // Slides the Send view in from the left. FinishTweenMove only releases the
                    // click lock.
                    StartTweenMove(sendTrans, false, true);
                }
            }
        }
    }

    public void MoveOutViewForSend()
    {
        // Acts only once the boat has reached SupplyDone. The exit callback FinishMoveForSend
        // redraws, and that redraw then shows the Receive view.
        if(boat.BoatState == BoatState.SupplyDone )
        {
            Transform sendTrans = this.transform.Find("Exist/Boat-Send");
            isLockKey = true;
            StartTweenMove(sendTrans, false, false);
        }
    }

    public void MoveOutViewForReward()
    {
        // Rereads the boat before the exit. FinishMoveForReward redraws with movement, so whatever
        // state follows slides in.
        boat = boatDic[dragonBoatIndex];

        Transform receiceTrans = this.transform.Find("Exist/Boat-Receive");
        isLockKey = true;
        StartTweenMove(receiceTrans, true, false);
    }


    void UpdateReward(int index, Transform slot, RewardItem rewardData)
    {
        // A null reward entry hides its slot.
        if(rewardData == null)
        {
            slot.gameObject.SetActive(false);
            return;
        }

        DragonBoatSlotItem slotitem = slot.GetComponent<DragonBoatSlotItem>();

        // Stores the reward on the slot's component so click handlers can read it from the cell.
        slotitem.rewardItemInfo = rewardData;

        slot.Find("Item/IconBG/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(rewardData.ItemRef);
        slot.Find("Item/IconBG/Count").GetComponent<UILabel>().text = rewardData.Count.ToNumberString();
    }

    void UpdateBox(int index, Transform slot, BoatBox slotData)
    {
        if(slotData == null)
        {
            slot.gameObject.SetActive(false);
            return;
        }

        DragonBoatSlotItem slotitem = slot.GetComponent<DragonBoatSlotItem>();
        slotitem.itemInfo = slotData;


        // A closed box shows the cap, plus either the Close marker (no helper) or the Helper
        // marker (a helper has been assigned).
        if(slotData.BoxState == BoatBoxState.Closed)
        {
            slot.Find("Item/IconBG").gameObject.SetActive(false);
            slot.Find("Item/Help").gameObject.SetActive(false);
            slot.Find("Item/Cap").gameObject.SetActive(true);
            slot.Find("Item/Close").gameObject.SetActive(slotData.HelperId == 0);
            slot.Find("Item/Helper").gameObject.SetActive(slotData.HelperId != 0);
        }
        else
        {
            slot.Find("Item/Helper").gameObject.SetActive(slotData.HelperId != 0);
            if(slotData.HelperId != 0)
            {
                // Shows a blank profile picture until the helper's thumbnail download returns a
                // non-null texture, which then replaces it.
                slot.Find("Item/Helper/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
                GameManager.Tools.DownloadProfileThumbnail(slotData.HelperId, GOAction<Texture2D>.New(gameObject).OnLive((texture) =>
                {
                    if(texture != null)
                    {
                        slot.Find("Item/Helper/Icon").GetComponent<UITexture>().mainTexture = texture;
                    }
                })
                );
                slot.Find("Item/IconBG").gameObject.SetActive(false);
            }
            else
            {

                slot.Find("Item/IconBG").gameObject.SetActive(true);
                slot.Find("Item/IconBG/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(slotData.ItemRef);
                slot.Find("Item/Cap").gameObject.SetActive(false);

                // Counts the item in stuff storage and falls back to seed storage when that count
                // is zero or less.
                int itemCount = DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(slotData.ItemRef);
                if(itemCount <= 0)
                    itemCount = DataManager.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(slotData.ItemRef);
                bool hasEnoughStuffs = itemCount >= slotData.ItemCount;
                slotitem.hasEnoughStuffs = hasEnoughStuffs;
                // Shows "owned/needed", for example "3/5" in red or "5/5" in white. The same
                // comparison is stored on the slot as hasEnoughStuffs.
                slot.Find("Item/IconBG/Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", itemCount, slotData.ItemCount);
                slot.Find("Item/IconBG/Count").GetComponent<UILabel>().color = hasEnoughStuffs ? Color.white : Color.red;
            }

            slot.Find("Item/Close").gameObject.SetActive(false);
                        
            // The help marker is shown only for boxes whose state is NeedHelp.
            if (slotData.HelpState == BoatBoxHelpState.NeedHelp) {
                slot.Find("Item/Help").gameObject.SetActive(true);
            } else {
                slot.Find("Item/Help").gameObject.SetActive(false);
            }
        }
    }

    public void OnPressCell(GameObject cellObj)
    {
        // Hides any open tooltip first, so only the newest one is shown.
        WidgetManager.Instance.HideWidget("Tooltip Message");            
        // Uses the trading time of the boat last loaded into the boat field, so SetBoatData must
        // have run first.
        string message = StringUtil.GetUIString ("DragonBoat_DeliveryTime", boat.TradingTimeMinute.ToString());
      
        var tooltipUI = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage;
        tooltipUI.UpdateViewByText(message, cellObj.transform, 2.0f);
    }

    public void OnClickCell(GameObject cellObj)
    {
        if(isLockKey)
            return;

        DragonBoatWidget uiWiget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
        if(uiWiget != null)
        {

            uiWiget.HideActionMenu();

            var item = cellObj.GetComponent<DragonBoatSlotItem>();
            // Records this slot and the clicked cell on the widget before branching, so the
            // widget's menus act on this cell.
            uiWiget.curTabIndex = dragonBoatIndex;
            uiWiget.selectedCell = item;

            // Cells whose itemInfo is null are not handled further; receive slots set only
            // rewardItemInfo.
            if(item.itemInfo != null)
            {
                
                // When a helper is assigned, clicks lead to the helper's profile. The one
                // exception is an open box in the player's own town, which goes to confirming the
                // help.
                if(item.itemInfo.HelperId != 0)
                {
                    if(DataManager.Instance.IsInMyTown())
                    {
                        if(item.itemInfo.BoxState == BoatBoxState.Closed)
                            UIManager.Instance.ShowAvatarInfo(item.itemInfo.HelperId);
                        else
                            BoxHelpConfirm(item.itemInfo.BoxNo);
                    }
                    else
                    {
                        UIManager.Instance.ShowAvatarInfo(item.itemInfo.HelperId);
                    }
                }
                else
                {
                    if(DataManager.Instance.IsInMyTown())
                    {
                        // In the player's own town, a closed box only shows its delivery-time
                        // tooltip. An open box opens the action menu.
                        if(item.itemInfo.BoxState == BoatBoxState.Closed) 
                        {
                            OnPressCell(cellObj);
                        }
                        else
                        {
                            uiWiget.ShowActionMenu();
                        }
                    }
                    else//남의 동네
                    { 
                        // In another town, a box that needs help opens the help menu. Any other
                        // box shows an info alert that the box belongs to the town owner.
                        if(item.itemInfo.HelperId == 0 && item.itemInfo.HelpState == BoatBoxHelpState.NeedHelp)
                        {
                            uiWiget.ShowHelpMenu();
                        }
                        else if(item.itemInfo.HelpState != BoatBoxHelpState.NeedHelp)
                        {
                            WidgetManager.Instance.Alert(AlertMessageType.Info, "ShippingTooltip_TownOwnersBox");
                        }
                    }
                }
            }         
        }
    }

    /// <summary>
    /// Entering views slide from off-screen to rest: Send goes from -1250 to -164 and Receive from
    /// 1100 to -10. Exits go from rest to off-screen: Send to 1050 and Receive to -1050. Each tween
    /// runs once with EaseOut over 4 seconds, or over zero seconds for an entering move while
    /// isInit is set. The finish callback chosen here decides what happens next.
    /// </summary>
    void StartTweenMove(Transform target,  bool isReward, bool isMoveInView)
    {
        if(isMoveInView)
        {
            //들어옴
            if(!isReward)
            {
                target.localPosition = new Vector3(-1250, 0, 0);
                
                if( isInit )
                {
                    // Begin gets the current position as its target, and tween.to is replaced a
                    // few lines below.
                    tween = TweenPosition.Begin(target.gameObject, 0f, target.localPosition);
                    isInit = false;
                }
                else
                {
                    tween = TweenPosition.Begin(target.gameObject, 4.0f, target.localPosition);
                }

                tween.method = UITweener.Method.EaseOut;
                tween.style = UITweener.Style.Once;
                tween.to = new Vector2(-164, 0);
                EventDelegate.Add(tween.onFinished, FinishTweenMove);
                tween.PlayForward();
            }
            else
            {
                target.localPosition = new Vector3(1100, 0, 0);

                if( isInit ) {
                    isInit = false;
                    tween = TweenPosition.Begin(target.gameObject, 0f, target.localPosition);
                }
                else {
                    tween = TweenPosition.Begin(target.gameObject, 4.0f, target.localPosition);
                }


                tween.method = UITweener.Method.EaseOut;
                tween.style = UITweener.Style.Once;
                tween.to = new Vector2(-10, 0);
                EventDelegate.Add(tween.onFinished, FinishMoveForBeforeReward);
                tween.PlayForward();
            }
        }
        else
        {
            //나감
            if(!isReward)
            {
                // Hides any open tooltip before the Send view leaves.
                WidgetManager.Instance.HideWidget("Tooltip Message");   

                target.localPosition = new Vector3(-164, 0, 0);
                tween = TweenPosition.Begin(target.gameObject, 4.0f, target.localPosition);
                tween.method = UITweener.Method.EaseOut;
                tween.style = UITweener.Style.Once;
                tween.to = new Vector2(1050, 0);
                EventDelegate.Add(tween.onFinished, FinishMoveForSend);
                tween.PlayForward();
            }
            else
            {
                target.localPosition = new Vector3(-10, 0, 0);
                tween = TweenPosition.Begin(target.gameObject, 4.0f, target.localPosition);
                tween.method = UITweener.Method.EaseOut;
                tween.style = UITweener.Style.Once;
                tween.to = new Vector2(-1050, 0);
                EventDelegate.Add(tween.onFinished, FinishMoveForReward);
                tween.PlayForward();
            }
        }
    }

    public void FinishMoveForSend()
    {
        // Releases the lock, then redraws without movement, so the new view appears in place.
        FinishTweenMove();
        UpdateDragonBoatInfo(false);
    }

    public void FinishMoveForBeforeReward()
    {
        FinishTweenMove();
        // The reward button is only offered in the player's own town.
        this.transform.Find("Button-Reward").gameObject.SetActive((DataManager.Instance.IsInMyTown()));
    }

    public void FinishMoveForReward()
    {
        FinishTweenMove();
        UnityEngine.Debug.Log("FinishMoveForReward");
        // Redraws with movement, so the boat's next view slides in after the reward has left.
        UpdateDragonBoatInfo(true);
    }

    public void FinishTweenMove()
    {
        UnityEngine.Debug.Log("FinishMoveInView");
        // Releases the click lock and removes the finished tween component.
        isLockKey= false;
        if(tween != null)
            Destroy(tween);
    }

    public void OnClickReward()
    {
        // Hides the button first so it cannot be pressed twice. It is restored if storage is full.
        this.transform.Find("Button-Reward").gameObject.SetActive(false);

        int itemCount = 0;
        // Sums the counts of all rewards; for example, rewards of 3 and 2 need room for 5.
        foreach (var item in boat.RewardList) {
            itemCount += item.Count;
        }

        if(DataManager.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage(itemCount) == false) 
        {
            //창고가 가득 찼습니다.
            UIManager.Instance.StorageFullOnGUI(StuffType.Barn);
            this.transform.Find("Button-Reward").gameObject.SetActive(true);
            return;
        }
        // Hides the reward caps and icons before asking the widget to claim the reward.
        ClearBoatBox();
        var widget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");

        if(widget != null)
        {
            widget.ReceiveBoatReward(dragonBoatIndex);
        }
    }

    public void ClearBoatBox()
    {
        // Hides the cap and icon on every receive slot. UpdateDragonBoatInfo turns them back on
        // the next time the rewards are drawn.
        Transform itemGrid = this.transform.Find("Exist/Boat-Receive/ItemGrid");
        for(int i=0; i<itemGrid.transform.childCount; i++)
        {
            var item = itemGrid.transform.GetChild(i).Find("Item");

            item.Find("Cap").gameObject.SetActive(false);
            item.Find("IconBG").gameObject.SetActive(false);
        }
    }

    public void UpdateBoatData()
    {
        if(boatDic.ContainsKey(dragonBoatIndex) )
        {
            // If the slot has no entry, the previously loaded boat is kept.
            boat = boatDic[dragonBoatIndex];
        }
    }

    IEnumerator UpdateRemainingTime() {
        // Runs once per second. When RewardAt has passed, it redraws with movement and stops.
        // While the boat is not in SupplyDone, it only waits.
        while (true) {
            DateTime now = NetworkManager.Instance.Now;
            int maxTime = boat.TradingTimeMinute;
            if (boat.BoatState == BoatState.SupplyDone) {
                if (boat.RewardAt < now) {
                    UpdateDragonBoatInfo(true);
                    yield break;
                } else {
                    int cost = DataHelper.CalcCrystalOnSkipProductionTime(boat.RewardAt);
                    transform.Find("RemainTime/Button-Skip/Qty").GetComponent<UILabel>().text = cost.ToNumberString();
                    TimeSpan remainTime = boat.RewardAt - now;
                    transform.Find("RemainTime/Label").GetComponent<UILabel>().text =StringUtil.GetUIString ("DragonBoat_RemainTime2", StringUtil.GetShortTimeSpanString(remainTime));
                    // The slider shows the fraction of time remaining. For example, 30 minutes
                    // left of a 120-minute trade gives 0.25.
                    transform.Find("RemainTime/Progress").GetComponent<UISlider>().value = (float)remainTime.TotalMinutes / maxTime;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void OnClickTimeSkip()
    {
        var uiWiget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
        if(uiWiget != null)
        {
            // Starts the waiting indicator before the cost check. Both the shortage branch and the
            // request callbacks end it.
            uiWiget.WaitingStart();

            // The skip cost in crystals is computed from RewardAt, using the same calculation as
            // the countdown label.
            int cost = DataHelper.CalcCrystalOnSkipProductionTime(boat.RewardAt);
            if(DataManager.Instance.GetMyAvatar().Money.Crystal < cost) {
                uiWiget.WaitingEnd();
                UIManager.Instance.ShowDiamondShopWidget();
                return;
            } else {
                // Sends the skip request with the computed cost. Both callbacks end the waiting
                // indicator.
                NetworkHelper.SendBoatRewardCoolTimeSkip(dragonBoatIndex, cost,
                    GOAction.New(gameObject).OnLive(()=>{       
                        uiWiget.WaitingEnd();
                        
                    }),
                    GOAction.New().OnAlways(()=>{
                        uiWiget.WaitingEnd();
                    })
                );
            }
        }
    }

    public void BoxHelpConfirm(short boxNo) {
        var uiWiget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
        if(uiWiget != null)
        {
            uiWiget.WaitingStart();
            // Sends the help confirmation for the given box number. The waiting indicator ends in
            // the callback.
            NetworkHelper.SendBoatHelpConfirm(dragonBoatIndex, boxNo, GOAction.New(gameObject).OnLive(()=>{
                uiWiget.WaitingEnd();
            }));
        }
    }
}

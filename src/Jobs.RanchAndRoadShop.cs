/*
 * Applies server change sets to the client's data stores, and then to the matching scene
 * controllers and UI widgets, for time orders, ranches and livestock, rankings, road shops,
 * shellfish, skills and specialty makers, and also drives town visits and reconnect waits. Most
 * methods are coroutines. The ones that only apply data do all their work before their single
 * yield break, so one step runs them to the end. Each change list holds base entries in which one
 * variant field is set, and an if/else chain picks the first non-null variant. Data in DataManager
 * is written before controllers or widgets read it. ApplyRanchList must run before
 * ApplyLivestockList because the second one looks up the RanchData the first one created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using UnityEngine;
using Talkative;
using UnityEngine.SceneManagement;


public static partial class Jobs
{
    /// <summary>
    /// Runs synchronously and applies the entries in list order. An Add earlier in the list
    /// replaces the whole TimeOrderData, so later State or BoxState entries in the same batch are
    /// matched against the new order's ref.
    /// </summary>
    public static void ApplyTimeOrderChanges(List<TimeOrderChangeBase> changes)
    {
        // A null list is ignored, but null entries inside the list are not checked.
        if (changes == null)
            return;

        // The flag makes UpdateTimeOrder run once per batch rather than once per entry, and only
        // when at least one entry actually changed something.
        bool isUpdated = false;
        for (int i = 0; i < changes.Count; i++)
        {
            TimeOrderChangeBase changeBase = changes[i];

            if (changeBase.TimeOrderChangeAdd != null)
            {
                TimeOrderChangeAdd changeSet = changeBase.TimeOrderChangeAdd;
                // An Add does not merge with the current time order: it builds a fresh
                // TimeOrderData that replaces whatever order was held before.
                ManagerBase<QuestManager>.Instance.TimeOrderData = new TimeOrderData(changeSet.NewTimeOrder);
                isUpdated = true;
            }
            else if (changeBase.TimeOrderChangeState != null)
            {
                TimeOrderChangeState changeSet = changeBase.TimeOrderChangeState;
                TimeOrder timeOrderData = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
                // A state change is applied only to the order currently held; an entry whose ref
                // does not equal the current order's ref is dropped without effect.
                if (timeOrderData != null && timeOrderData.TimeOrderRef.Equals(changeSet.TimeOrderRef))
                {
                    timeOrderData.TimeOrderState = changeSet.State;
                    timeOrderData.ExpireAt = changeSet.ExpireAt;
                    isUpdated = true;

                    // Reaching the Accepted state is what opens the supply widget, in NoDim and
                    // Quest mode.
                    if (changeSet.State == TimeOrderState.Accepted)
                    {
                        ManagerBase<UIManager>.Instance.ChangeToGUIView<TimeOrderSupplyWidget>("TimeOrder Supply Widget", GUIViewOption.NoDim | GUIViewOption.Quest);
                    }
                }
            }
            else if (changeBase.TimeOrderChangeBoxState != null)
            {
                TimeOrderChangeBoxState changeSet = changeBase.TimeOrderChangeBoxState;
                TimeOrder timeOrderData = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
                // Box changes follow the same ref check; the box is then picked by its BoxNo
                // within the current order's BoxList.
                if (timeOrderData != null && timeOrderData.TimeOrderRef.Equals(changeSet.TimeOrderRef))
                {
                    TimeOrderBox boxData = timeOrderData.BoxList.Find((TimeOrderBox a) => { return a.BoxNo == changeSet.BoxNo; });
                    boxData.BoxState = changeSet.BoxState;
                    isUpdated = true;
                }
            }
        }

        if (isUpdated)
            ManagerBase<QuestManager>.Instance.UpdateTimeOrder();
    }

    /// <summary>
    /// Loads a full ranch list: it registers each ranch and its livestock IDs in DataManager and
    /// spawns the ranch controllers, but it creates no livestock controllers. ApplyLivestockList
    /// does that afterwards with the same list.
    /// </summary>
    public static IEnumerator ApplyRanchList(List<Ranch> ranchList)
    {
        for (int i = 0; i < ranchList.Count; ++i)
        {
            Ranch ranch = ranchList[i];

            // AddRanch is keyed by RanchNo, and the same number is used again for the livestock
            // keys and for the later GetRanch lookup in ApplyLivestockList.
            RanchData ranchData = ManagerBase<DataManager>.Instance.AddRanch(ranch.RanchNo);
            ranchData.Set(ranch.RanchNo, ranch.RanchRef);
            ranchData.SetPos(ranch.Pos, ranch.Direction);
            ranchData.SetState(ranch.State, ranch.BuildAt);
            // Loaded ranches are marked FIRSTPLACE, while ranches added later through
            // ApplyRanchChange are marked CONSTRUCTSTART.
            ranchData.BuildState = RanchBuildState.FIRSTPLACE;

            RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.CreateController(ranchData);
            ranchCtrl.Spawn();
            // Spawn runs before the origin is recorded, and the origin uses the server position
            // converted to grid coordinates together with the direction.
            ranchCtrl.GetPosData().SetOriginData(ranch.Pos.ToGridPos(), ranch.Direction);

            // A ranch with a null livestock list is still spawned; only the livestock registration
            // is skipped.
            if (ranch.LivestockList == null)
            {
                continue;
            }

            for (int livestockIdx = 0; livestockIdx < ranch.LivestockList.Count; ++livestockIdx)
            {
                Livestock livestock = ranch.LivestockList[livestockIdx];

                LivestockData livestockData = ManagerBase<DataManager>.Instance.AddLivestock(ranch.RanchNo, livestock.LivestockNo);
                livestockData.Set(livestock.LivestockNo, livestock.LivestockRef, livestock.RanchNo, livestock.ProduceAt);

                // Each livestock is stored twice: as LivestockData keyed by ranch and livestock
                // number, and as an ID in the ranch's own list, which ApplyLivestockList later
                // walks.
                ranchData.AddLivestock(livestock.LivestockNo);
            }
        }
        yield break;
    }

    /// <summary>
    /// Creates a livestock controller for every ID that ApplyRanchList recorded on each ranch. It
    /// relies on that earlier call, because GetRanch has to find a RanchData for each RanchNo.
    /// </summary>
    public static IEnumerator ApplyLivestockList(List<Ranch> ranchList)
    {
        for (int i = 0; i < ranchList.Count; ++i)
        {
            Ranch ranch = ranchList[i];
            RanchData ranchData = ManagerBase<DataManager>.Instance.GetRanch(ranch.RanchNo);

            // Ranches without a Livestocks collection are skipped.
            if (ranchData.Livestocks != null)
            {
                ranchData.Livestocks.ForEach(livestockID =>
                {
                    LivestockData livestockData = ManagerBase<DataManager>.Instance.GetLivestock(ranch.RanchNo, livestockID);
                    ManagerBase<LivestockManager>.Instance.CreateController(IdentifierType.Livestock, livestockData);
                });
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies incremental ranch changes in list order: add, move, remove or state. Each one
    /// updates DataManager first and then the matching RanchController.
    /// </summary>
    public static IEnumerator ApplyRanchChange(List<RanchChangeBase> ranchChanges)
    {
        foreach (RanchChangeBase ranchChange in ranchChanges)
        {
            if (ranchChange.RanchChangeAdd != null)
            {
                RanchChangeAdd changeSet = ranchChange.RanchChangeAdd;
                RanchData ranchData = ManagerBase<DataManager>.Instance.AddRanch(changeSet.RanchNo);
                ranchData.Set(changeSet.RanchNo, changeSet.RanchRef);
                ranchData.SetPos(changeSet.Pos, changeSet.Direction);
                ranchData.SetState(changeSet.State, changeSet.BuildAt);
                ranchData.BuildState = RanchBuildState.CONSTRUCTSTART;

                RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.CreateController(ranchData);
                ranchCtrl.Spawn();
                ranchCtrl.GetPosData().SetOriginData(changeSet.Pos.ToGridPos(), changeSet.Direction);

                // The construction sound plays on the new ranch's game object only when the ranch
                // arrives in the WaitForBuild state.
                if (ranchData.RanchState == RanchState.WaitForBuild)
                {
                    ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", .8f, false, ranchCtrl.GetGameObject());
                }
            }
            else if (ranchChange.RanchChangeMove != null)
            {
                RanchChangeMove changeSet = ranchChange.RanchChangeMove;
                RanchData ranchData = ManagerBase<DataManager>.Instance.GetRanch(changeSet.RanchNo);

                // Move, Remove and State entries for a ranch number that DataManager does not hold
                // are ignored.
                if (ranchData != null)
                {
                    ranchData.SetPos(changeSet.Pos, changeSet.Direction);

                    RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(changeSet.RanchNo);
                    // Relocate receives the GridPos that SetPos on the line before has just
                    // updated, so the data must be set before the controller moves.
                    ranchCtrl.Relocate(ranchData.GridPos, changeSet.Direction);
                    ranchCtrl.GetPosData().SetOriginData(changeSet.Pos.ToGridPos(), changeSet.Direction);

                    // A moved ranch that is still waiting to be built gets its creature controller
                    // created again after the relocation.
                    if (ranchData.IsWaitForBuild())
                    {
                        ranchCtrl.CreateCreatureCtrl();
                    }
                }
            }
            else if (ranchChange.RanchChangeRemove != null)
            {
                RanchChangeRemove changeSet = ranchChange.RanchChangeRemove;
                RanchData ranchData = ManagerBase<DataManager>.Instance.GetRanch(changeSet.RanchNo);

                if (ranchData != null)
                {
                    // The variable ends up holding the ref ID of the last livestock visited. It
                    // stays 0 when the ranch has no livestock, and then the prop removal for
                    // livestock is skipped.
                    int livestockRefId = 0;
                    // For each livestock, the data is deleted and the controller destroyed before
                    // the ranch itself is removed. The ID list is only read here, and its entries
                    // are cast to the int and short keys that DataManager and LivestockManager
                    // use.
                    foreach (int livestockID in ranchData.Livestocks)
                    {
                        LivestockData livestockData = ManagerBase<DataManager>.Instance.GetLivestock((int)ranchData.RanchID, (short)livestockID);
                        livestockRefId = livestockData.LivestockRef.ID;

                        ManagerBase<DataManager>.Instance.DelLivestock((int)ranchData.RanchID, (short)livestockID);
                        ManagerBase<LivestockManager>.Instance.DestroyController((int)ranchData.RanchID, (short)livestockID);
                    }
                    // The ranch data is deleted before its controller is destroyed. RanchRef is
                    // read afterwards from the local ranchData reference that was kept.
                    ManagerBase<DataManager>.Instance.DelRanch(changeSet.RanchNo);

                    ManagerBase<RanchManager>.Instance.DestroyController(changeSet.RanchNo);
                    if(livestockRefId != 0)
                        ManagerBase<DataManager>.Instance.GetPropManage().RemoveLivestock(livestockRefId);
                    ManagerBase<DataManager>.Instance.GetPropManage().RemoveRanch(ranchData.RanchRef.ID);
                }
            }
            else if (ranchChange.RanchChangeState != null)
            {
                RanchChangeState changeSet = ranchChange.RanchChangeState;
                RanchData ranchData = ManagerBase<DataManager>.Instance.GetRanch(changeSet.RanchNo);
                if (ranchData != null)
                {
                    // After the new state and build time are set, ChangeRanchObject lets the
                    // controller swap its scene object to match.
                    ranchData.SetState(changeSet.State, changeSet.BuildAt);

                    RanchController ranchController = ManagerBase<RanchManager>.Instance.FindController(changeSet.RanchNo);
                    ranchController.ChangeRanchObject();
                }
            }
        }
        yield break;
    }
    /// <summary>
    /// Applies livestock add, state and remove entries in list order, and depends on the owning
    /// ranch controllers already existing.
    /// </summary>
    public static IEnumerator ApplyLivestockChanges(List<LivestockChangeBase> livestockChanges)
    {
        for (int i = 0; i < livestockChanges.Count; ++i)
        {
            LivestockChangeBase livestockChangeBase = livestockChanges[i];
            if (livestockChangeBase.LivestockChangeAdd != null)
            {
                LivestockChangeAdd changeSet = livestockChangeBase.LivestockChangeAdd;

                // The ranch controller is looked up by the livestock's RanchNo, and its data
                // receives the new livestock ID so that the ranch and the livestock store stay in
                // step.
                RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(changeSet.Livestock.RanchNo);
                Livestock livestock = changeSet.Livestock;

                LivestockData livestockData = ManagerBase<DataManager>.Instance.AddLivestock(livestock.RanchNo, livestock.LivestockNo);
                livestockData.Set(livestock.LivestockNo, livestock.LivestockRef, livestock.RanchNo, livestock.ProduceAt);
                ranchCtrl.GetData().AddLivestock(livestock.LivestockNo);

                ManagerBase<LivestockManager>.Instance.CreateController(IdentifierType.Livestock, livestockData);
            }
            else if (livestockChangeBase.LivestockChangeState != null)
            {
                LivestockChangeState changeSet = livestockChangeBase.LivestockChangeState;

                LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(changeSet.RanchNo, changeSet.LivestockNo);
                LivestockData livestockData = livestockCtrl.GetData();
                // The state update is read as a feed when the livestock is hungry and a real
                // ProduceAt arrives, and as a gather when it has a product and ProduceAt comes
                // back as the default DateTime. For example, hungry livestock with a non-default
                // ProduceAt is fed, and the remaining checks are skipped.
                if (livestockData.IsHungry() == true && changeSet.ProduceAt != default(System.DateTime))
                {
                    livestockData.SetProduceAt(changeSet.ProduceAt);
                    livestockCtrl.Feed();
                    continue;
                }
                if (livestockData.HasProduct() == true && changeSet.ProduceAt == default(System.DateTime))
                {
                    livestockData.SetProduceAt(changeSet.ProduceAt);
                    livestockCtrl.Gather();
                    continue;
                }

                // Any other combination only stores the new time and lets the controller recompute
                // its state.
                livestockData.SetProduceAt(changeSet.ProduceAt);
                livestockCtrl.UpdateState();
            }
            else if (livestockChangeBase.LivestockChangeRemove != null)
            {
                LivestockChangeRemove changeSet = livestockChangeBase.LivestockChangeRemove;
                // The data is deleted first. The ranch is then found through the livestock's
                // InstanceID rather than through RanchNo, and Sell on the livestock controller
                // runs last.
                ManagerBase<DataManager>.Instance.DelLivestock(changeSet.RanchNo, changeSet.LivestockNo);

                RanchController ranch = ManagerBase<RanchManager>.Instance.FindController(new InstanceID(IdentifierType.Livestock, changeSet.LivestockNo));
                ranch.GetData().RemoveLivestock(changeSet.LivestockNo);
                ManagerBase<LivestockManager>.Instance.FindController(changeSet.RanchNo, changeSet.LivestockNo).Sell();
            }
        }
        yield break;
    }

    /// <summary>
    /// Fills in fame ranker details only when the ranking widget exists and is expanded; otherwise
    /// the data is dropped and nothing is cached.
    /// </summary>
    public static IEnumerator ApplyFameRankingRanker(long avatarId, FameRankingRanker ranker, int rank)
    {
        RankingWidget instance = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");

        if (instance != null && instance.IsExpanded())
        {
            instance.SetFameRankerInfo(avatarId, ranker, rank);
        }
        yield break;
    }

    /// <summary>
    /// Works the same way as the fame version but calls the general ranker setter on the same
    /// widget.
    /// </summary>
    public static IEnumerator ApplyRankingRanker(long avatarId, RankingRanker ranker, int rank)
    {
        RankingWidget instance = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");

        if (instance != null && instance.IsExpanded())
        {
            instance.SetRankerInfo(avatarId, ranker, rank);
        }
        yield break;
    }

    /// <summary>
    /// The result list is passed to the ranking widget only while that widget is expanded.
    /// </summary>
    public static IEnumerator ApplyRankingResultList(List<RankingResultRecord> resultRecordList)
    {
        RankingWidget instance = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");

        if (instance != null && instance.IsExpanded())
        {
            instance.SetRankingResultRecord(resultRecordList);
        }
        yield break;
    }

    /// <summary>
    /// A reward collect state change is sent to both the ranking widget and the ranking result
    /// widget, each only if it exists and is expanded; other change variants are ignored.
    /// </summary>
    public static IEnumerator ApplyRankingChanges(List<RankingChangeBase> rankingChangeList)
    {
        foreach (RankingChangeBase changeBase in rankingChangeList)
        {
            if (changeBase.RankingChangeRewardCollectState != null)
            {
                RankingChangeRewardCollectState changeSet = changeBase.RankingChangeRewardCollectState;

                RankingWidget instance = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");

                if (instance != null && instance.IsExpanded())
                {
                    instance.SetRankingResultState(changeSet.TurnId, changeSet.Category, changeSet.RewardCollectState);
                }

                RankingResultWidget instance2 = ManagerBase<WidgetManager>.Instance.GetWidget<RankingResultWidget>("RankingResult Widget");

                if (instance2 != null && instance2.IsExpanded())
                {
                    instance2.SetRankingResultState(changeSet.TurnId, changeSet.Category, changeSet.RewardCollectState);
                }
            }
        }
        yield break;
    }


    /// <summary>
    /// Only stores the time at which the player's own road shop can advertise next; no widget is
    /// refreshed here.
    /// </summary>
    public static IEnumerator ApplyMyRoadShopCanAdAt(DateTime canAdvertAt)
    {

        ManagerBase<DataManager>.Instance.GetTown().RoadShop.CanAdvertAt = canAdvertAt;
        yield break;
    }

    /// <summary>
    /// A null advert paper clears the stored ad items; otherwise DataManager rebuilds them from the
    /// paper.
    /// </summary>
    public static IEnumerator ApplyRoadShopAdItems(RoadShopAdvertPaperAck po)
    {
        if (po.AdvertPaper == null)
        {
            ManagerBase<DataManager>.Instance.GetAdRoadShop().adRoadShopitemsData = null;
        }
        else
        {
            ManagerBase<DataManager>.Instance.SetAdRoadShopList(po.AdvertPaper);
        }
        // An open ad paper widget is restarted with the data just stored, which can be null after
        // a clear.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("AdPaper Widget"))
        {
            ManagerBase<WidgetManager>.Instance.GetWidget<AdPaperWidget>("AdPaper Widget").StartAdPaperWidget(ManagerBase<DataManager>.Instance.GetAdRoadShop().adRoadShopitemsData);
        }

        yield break;
    }

    public static IEnumerator ApplyNpcRoadShopChange(List<NpcTownRoadShopChangeBase> changes)
    {
        // 다른 사람의 노점에 관련된 작업

        RoadShopWidget roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
        // Both branches write the selling state into the town's NPC road shop items. The branch
        // taken when the road shop widget is open also redraws the slot and releases the widget's
        // lock.
        if (roadShopWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShop Widget"))
        {
            foreach (NpcTownRoadShopChangeBase changeBase in changes)
            {
                if (changeBase.NpcTownRoadShopChangeItemSellingState != null)
                {
                    NpcTownRoadShopChangeItemSellingState changeSet = changeBase.NpcTownRoadShopChangeItemSellingState;
                    // The search stops at the first item whose SlotNo matches, so slot numbers are
                    // treated as unique; a slot that no item has leaves the data unchanged.
                    foreach (NpcTownRoadShopItem shopItem in ManagerBase<DataManager>.Instance.GetTown().NpcRoadShopItems)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                            shopItem.SellingState = changeSet.SellingState;
                            break;
                        }
                    }

                    roadShopWidget.StatusNpcRoadShopItem(changeSet.SlotNo, changeSet.SellingState);
                    roadShopWidget.isLock = false;
                }
            }
        }

        else
        {
            foreach (NpcTownRoadShopChangeBase changeBase in changes)
            {
                if (changeBase.NpcTownRoadShopChangeItemSellingState != null)
                {
                    NpcTownRoadShopChangeItemSellingState changeSet = changeBase.NpcTownRoadShopChangeItemSellingState;
                    foreach (NpcTownRoadShopItem shopItem in ManagerBase<DataManager>.Instance.GetTown().NpcRoadShopItems)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                            shopItem.SellingState = changeSet.SellingState;
                            break;
                        }
                    }
                }
            }
        }

        yield break;
    }


    /// <summary>
    /// Applies changes to the player's own road shop data. While the road shop widget is open, it
    /// also mirrors each change into the widget and releases its lock after each entry except
    /// notice updates.
    /// </summary>
    public static IEnumerator ApplyRoadShopChange(List<RoadShopChangeBase> changes)
    {
        // The RoadShop object is fetched once and changed in place throughout the batch.
        QuavaRix.RoadShop roadShop = ManagerBase<DataManager>.Instance.GetTown().RoadShop;
        RoadShopWidget roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");

        if (roadShopWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShop Widget"))
        {     
            foreach (RoadShopChangeBase changeBase in changes)
            {
                if (changeBase.RoadShopChangeItemAdd != null)
                {
                    RoadShopChangeItemAdd changeSet = changeBase.RoadShopChangeItemAdd;
                    roadShop.RoadShopItemList.Add(changeSet.NewItem);

                    roadShopWidget.AddRoadShopItem(changeSet.NewItem);
                    roadShopWidget.isLock = false;
                }
                else if (changeBase.RoadShopChangeItemSellingState != null)
                {
                    RoadShopChangeItemSellingState changeSet = changeBase.RoadShopChangeItemSellingState;
                    foreach (RoadShopItem shopItem in roadShop.RoadShopItemList)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                
                            shopItem.SellingState = changeSet.SellingState;
                            shopItem.BuyerId = changeSet.BuyerId;
                            shopItem.Nickname = changeSet.Nickname;
                            break;
                        }
                    }

                    roadShopWidget.StatusRoadShopItem(changeSet.SlotNo, changeSet.SellingState, changeSet.BuyerId, changeSet.Nickname);
                    roadShopWidget.isLock = false;
                }
                else if (changeBase.RoadShopChangeItemRemove != null)
                {
                    RoadShopChangeItemRemove changeSet = changeBase.RoadShopChangeItemRemove;
                    foreach (RoadShopItem shopItem in roadShop.RoadShopItemList)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                            // Removing from the list inside its own foreach is safe only because
                            // the break that follows ends the loop before the enumerator advances
                            // again.
                            roadShop.RoadShopItemList.Remove(shopItem);
                            break;
                        }
                    }

                    roadShopWidget.DelRoadShopItem(changeSet.SlotNo);
                    roadShopWidget.isLock = false;
                }
                else if (changeBase.RoadShopChangeCapacity != null)
                {
                    RoadShopChangeCapacity changeSet = changeBase.RoadShopChangeCapacity;
                    roadShop.Capacity = changeSet.Capacity;

                    roadShopWidget.SetCapacity(changeSet.Capacity);
                    // The new capacity is passed to the widget before UpgradeCapacity runs.
                    roadShopWidget.UpgradeCapacity();
                    roadShopWidget.isLock = false;
                }
                else if (changeBase.RoadShopChangeNotice != null)
                {
                    RoadShopChangeNotice changeSet = changeBase.RoadShopChangeNotice;
                    roadShop.Notice = changeSet.Notice;
                    // A notice update refreshes the notice display but does not change isLock.
                    roadShopWidget.UpdateNotice();
                }
            }
        }
        else
        {
            // With the widget closed, the same changes are applied to the data alone, so the
            // widget reads current values when it opens again.
            foreach (RoadShopChangeBase changeBase in changes)
            {
                if (changeBase.RoadShopChangeItemAdd != null)
                {
                    RoadShopChangeItemAdd changeSet = changeBase.RoadShopChangeItemAdd;
                    roadShop.RoadShopItemList.Add(changeSet.NewItem);
                }
                else if (changeBase.RoadShopChangeItemSellingState != null)
                {
                    RoadShopChangeItemSellingState changeSet = changeBase.RoadShopChangeItemSellingState;
                    foreach (RoadShopItem shopItem in roadShop.RoadShopItemList)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                           
                            shopItem.SellingState = changeSet.SellingState;
                            shopItem.BuyerId = changeSet.BuyerId;
                            shopItem.Nickname = changeSet.Nickname;
                            break;
                        }
                    }
                }
                else if (changeBase.RoadShopChangeItemRemove != null)
                {
                    RoadShopChangeItemRemove changeSet = changeBase.RoadShopChangeItemRemove;
                    foreach (RoadShopItem shopItem in roadShop.RoadShopItemList)
                    {
                        if (shopItem.SlotNo == changeSet.SlotNo)
                        {
                            // As in the open-widget branch, the break right after Remove ends the
                            // loop before the enumerator advances.
                            roadShop.RoadShopItemList.Remove(shopItem);
                            break;
                        }
                    }
                }
                else if (changeBase.RoadShopChangeCapacity != null)
                {
                    RoadShopChangeCapacity changeSet = changeBase.RoadShopChangeCapacity;
                    roadShop.Capacity = changeSet.Capacity;
                }
                else if (changeBase.RoadShopChangeNotice != null)
                {
                    RoadShopChangeNotice changeSet = changeBase.RoadShopChangeNotice;
                    roadShop.Notice = changeSet.Notice;
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// The UI is updated only while the road shop widget is active; no stored data is written here.
    /// </summary>
    public static IEnumerator ApplyMyRoadShopAdState(short slotNo, RoadShopItemAdvertState adState)
    {
        RoadShopWidget roadShopWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
        if (roadShopWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShop Widget"))
        {
            roadShopWidget.AdStatusRoadShopItem(slotNo, adState);
            RoadShopItemWidget roadShopItemWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopItemWidget>("RoadShopItem Widget");
            if (roadShopWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("RoadShopItem Widget"))
            {
                // The open item widget's shop item is set to Advert and then redrawn by
                // SetAdState.
                roadShopItemWidget.shopItem.AdvertState = RoadShopItemAdvertState.Advert;              
                roadShopItemWidget.SetAdState();
            }
        }
        yield break;
    }



    /// <summary>
    /// Replaces the whole shellfish set: the store is emptied first, and then each server entry is
    /// rebuilt with a free slot taken from ShellfishManager.
    /// </summary>
    public static IEnumerator ApplyShellfishList(List<QuavaRix.Shellfish> shellfishList)
    {
        ManagerBase<DataManager>.Instance.Shellfishes.Clear();
        foreach (QuavaRix.Shellfish item in shellfishList)
        {
            ShellfishData data = new ShellfishData(item, ManagerBase<ShellfishManager>.Instance.GetEmptySlot());
            // Entries are keyed by their InstanceID id, the same key that ApplyShellfishChange
            // removes by.
            ManagerBase<DataManager>.Instance.Shellfishes[data.InstanceID.id] = data;
            // Shellfish in the UNEARTH state are handed to the manager as delay objects instead of
            // getting a controller right away.
            if (data.State == ShellfishState.UNEARTH)
            {
                ManagerBase<ShellfishManager>.Instance.AddDelayObject(data.InstanceID, data);
            }
            else
            {
                ManagerBase<ShellfishManager>.Instance.CreateController(data);
            }
        }

        yield break;
    }

    /// <summary>
    /// Applies add and remove entries in order; a remove for a number the store does not hold does
    /// nothing.
    /// </summary>
    public static IEnumerator ApplyShellfishChange(List<ShellfishChangeBase> changes)
    {
        for (int i = 0; i < changes.Count; i++)
        {
            ShellfishChangeBase changeBase = changes[i];
            if (changeBase.ShellfishChangeRemove != null)
            {
                ShellfishChangeRemove changeSet = changeBase.ShellfishChangeRemove;
                ShellfishData data;
                if (ManagerBase<DataManager>.Instance.Shellfishes.TryGetValue(changeSet.ShellfishNo, out data))
                {
                    // The entry leaves the store before its controller is destroyed through the
                    // InstanceID kept from the removed data.
                    ManagerBase<DataManager>.Instance.Shellfishes.Remove(changeSet.ShellfishNo);
                    ManagerBase<ShellfishManager>.Instance.DestroyController(data.InstanceID);
                }
            }
            else if (changeBase.ShellfishChangeAdd != null)
            {
                ShellfishChangeAdd changeSet = changeBase.ShellfishChangeAdd;
                ShellfishData data = new ShellfishData(changeSet.NewShellfish, ManagerBase<ShellfishManager>.Instance.GetEmptySlot());
                ManagerBase<DataManager>.Instance.Shellfishes[data.InstanceID.id] = data;
                if (data.State == ShellfishState.UNEARTH)
                {
                    ManagerBase<ShellfishManager>.Instance.AddDelayObject(data.InstanceID, data);
                }
                else
                {
                    ManagerBase<ShellfishManager>.Instance.CreateController(data);
                }
            }
        }

        yield break;
    }

    /// <summary>
    /// Delays applying shellfish changes until the local player has walked over and picked the
    /// removed shellfish. In every other case the changes are applied at once.
    /// </summary>
    public static IEnumerator ApplyShellfishChangeWithAction(List<ShellfishChangeBase> changes, Core.Action collectedHandler = null)
    {
        // afterAction applies the changes through JobHelper and then calls the optional handler.
        // Because the removal only happens here, the shellfish controller survives the walk and
        // the pick.
        Core.Action afterAction = () =>
        {
            JobHelper.Run(ApplyShellfishChange(changes));
            if (collectedHandler != null)
            {
                collectedHandler();
            }
        };

        long avatarId = 0;
        int shellfishNo = 0;
        // Only the first Remove entry is used; it supplies the shellfish number and sets avatarId
        // to the local avatar's ID.
        for (int i = 0; i < changes.Count; ++i)
        {
            ShellfishChangeBase changeBase = changes[i];
            if (changeBase.ShellfishChangeRemove != null)
            {
                avatarId = ManagerBase<DataManager>.Instance.GetMyAvatar().ID;
                shellfishNo = changeBase.ShellfishChangeRemove.ShellfishNo;
                break;
            }
        }

        // A batch with no Remove entry skips any animation.
        if (avatarId == 0)
        {
            afterAction();
            yield break;
        }

        ShellfishData data;
        // When the removed shellfish is not in the store, there is nothing to walk to, so the
        // changes are applied directly.
        if (ManagerBase<DataManager>.Instance.Shellfishes.TryGetValue(shellfishNo, out data) == false)
        {
            afterAction();
            yield break;
        }

        ShellfishController ctrl = ManagerBase<ShellfishManager>.Instance.FindController(data.InstanceID);

        if (avatarId == ManagerBase<DataManager>.Instance.GetMyAvatarID())
        {
            PlayerCharacter character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            // The character moves to the shellfish's position with a distance of 1, and on arrival
            // switches to the pick state, which runs afterAction. afterAction is also passed as
            // MoveTo's other callback.
            character.MoveTo(ctrl.GetGameObject().transform.position, 1f, () => {
                character.ChangeState(new CharacterStatePickShellfish(ctrl, afterAction));
            }, afterAction);
        }
        else
        {
            afterAction();
        }

        yield break;
    }

    /// <summary>
    /// Runs synchronously on the local avatar's skill list and creates the list when it is missing.
    /// </summary>
    public static void ApplySkillChange(List<SkillChangeBase> changes)
    {
        List<AvatarSkill> skillList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSkills;
        if (null == skillList)
        {
            skillList = new List<AvatarSkill>();
            ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSkills = skillList;
        }
        foreach (SkillChangeBase changeBase in changes)
        {
            if (changeBase.SkillChangeExp != null)
            {
                SkillChangeExp changeSet = changeBase.SkillChangeExp;
                // Skills are matched by SkillType, and a change for an unknown type adds a new
                // entry. For example, an Exp change for a type not yet listed creates that skill
                // with only its experience set.
                AvatarSkill skill = skillList.Find((AvatarSkill a) => { return a.SkillType == changeSet.SkillType; });
                if (null == skill)
                {
                    skill = new AvatarSkill() { SkillType = changeSet.SkillType };
                    skillList.Add(skill);
                }
                skill.SkillExp = changeSet.NewExp;
            }
            else if (changeBase.SkillChangeLevel != null)
            {
                SkillChangeLevel changeSet = changeBase.SkillChangeLevel;
                AvatarSkill skill = skillList.Find((AvatarSkill a) => { return a.SkillType == changeSet.SkillType; });
                if (null == skill)
                {
                    skill = new AvatarSkill() { SkillType = changeSet.SkillType };
                    skillList.Add(skill);
                }
                // A level change carries the experience as well, so both values are replaced
                // together.
                skill.SkillExp = changeSet.NewExp;
                skill.SkillLevel = changeSet.NewLevel;
            }
        }
        // After the batch, the laboratory's action mark is refreshed if a laboratory controller
        // exists.
        LaboratoryController laboratoryController = ManagerBase<BuildingManager>.Instance.FindLaboratoryController();
        if (laboratoryController != null)
        {
            laboratoryController.UpdateActionMark();
        }
    }

    /// <summary>
    /// Waits a frame at a time while the scene effect is playing and then resets the state to Idle.
    /// </summary>
    public static IEnumerator WaitFadeOutCompletion()
    {
        while (ManagerBase<WidgetManager>.Instance.sceneFXState == SceneFXState.Play)
        {
            yield return null;
        }

        ManagerBase<WidgetManager>.Instance.sceneFXState = SceneFXState.Idle;
    }


    /// <summary>
    /// Leaves the current scene for a town. It either fades out and waits for the effect to finish,
    /// or switches to 2D input, a transition UI state and the loading screen. It then locks, clears
    /// and pauses the job queue before unloading or loading the town scene, and finally sends the
    /// town visit login.
    /// </summary>
    public static IEnumerator VisitTown(long avatarID, long townID, long sessionID, bool fadeOut, IAuthContext authCtx)
    {
        if (fadeOut)
        {
            GameManager.SetCurrentTownScenePhase(TownScenePhase.Unactivating);
            SceneHelper.GetSceneChangeFX().FadeOut(WaitingMessage.None, false);
            // The fade path waits for Finish exactly, and the state is reset to Idle right after
            // the wait.
            while (ManagerBase<WidgetManager>.Instance.sceneFXState != SceneFXState.Finish)
            {
                yield return null;
            }
        }
        else
        {
            ManagerBase<InputManager>.Instance.Enable2DInput();
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateTransition());
            SceneHelper.GetSceneChangeFX().ShowLoadingScreen();
        }

        ManagerBase<WidgetManager>.Instance.sceneFXState = SceneFXState.Idle;
        GameManager.OnSceneEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, "SCENE_BEFORE_CHANGING (@VisitTownJob)", new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene()));

        // The job queue is locked before the scene work so that queued jobs do not run against a
        // scene that is being torn down.
        JobHelper.Lock();

        // When TownScene is already active, only the town content is unloaded, and one frame is
        // yielded before the queue is cleared and paused.
        if (SceneManager.GetActiveScene().name.Equals("TownScene"))
        {
            GameManager.UnloadTown();
            yield return null;

            JobHelper.Clear();
            JobHelper.Pause();
        }
        else
        {
            // WORKAROUND: call this to execute WidgetManager ctor
            SceneHelper.GetSceneChangeFX();

            yield return null; // wait for LoadingScreen Loading
            JobHelper.Clear(); // unload LoadingScreen just after LoadingScreen loaded
            JobHelper.Pause();
            GameManager.LoadLevel("TownScene");
        }

        // The visit login is sent only after the scene switch has been started on either path.
        NetworkHelper.SendAvatarTownLoginVisit(avatarID, townID, authCtx, sessionID);
    }

    /// <summary>
    /// Waits 3 seconds per retry, measured by wall clock, before starting a new auth session. For
    /// example, a retryCount of 2 waits 6 seconds, and a retryCount of 0 starts the session without
    /// waiting a frame.
    /// </summary>
    public static IEnumerator WaitAndReconnect(int retryCount, IAuthContext authCtx)
    {
        DateTime prevTime = System.DateTime.Now;

        while ((System.DateTime.Now - prevTime).TotalSeconds < (3.0 * retryCount))
        {
            yield return null;
        }

        ManagerBase<NetworkManager>.Instance.BeginDSAuthSession(authCtx);
    }

    public static IEnumerator TakeTrain(long townID)
    {
        // 씬 전환 중일 경우 대기.
        while (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            yield return null;
        }
        // Once the UI is back in the Normal state, the town leave state is entered with the
        // destination town ID.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateTownLeave(townID));
    }

    /// <summary>
    /// Registers each specialty maker with all its server fields and spawns its controller, then
    /// changes the controller state once for the whole batch.
    /// </summary>
    public static IEnumerator ApplySpecialtyMakerList(List<SpecialtyMaker> changes)
    {
        foreach (SpecialtyMaker item in changes)
        {
            SpecialtyMakerData data = ManagerBase<DataManager>.Instance.AddSpecialtyMaker(item.SpecialtyMakerNo);
            data.Set(item.SpecialtyMakerNo, item.SpecialtyRef);
            data.SetPos(item.Pos, item.Direction);
            data.SetFinishAt(item.FinishAt);
            data.SetHanderTarget(item.HanderTarget);
            data.SetHanderId(item.HanderId);
            data.SetHanderAccept(item.HanderAccept);
            data.SetProductRef(item.ProductRef);
            data.SetProductCount(item.ProductCount);

            SpecialtyMakerController specialtyMakerCtrl = ManagerBase<SpecialtyMakerManager>.Instance.CreateController(data);
            specialtyMakerCtrl.Spawn();
            // As with ranches, Spawn runs before the origin is recorded from the grid-converted
            // position and the direction.
            specialtyMakerCtrl.GetPosData().SetOriginData(item.Pos.ToGridPos(), item.Direction);
        }

        ManagerBase<SpecialtyMakerManager>.Instance.ChangeCtrlState();

        yield break;
    }

    public static IEnumerator ApplySpecialtyHandInfo(AvatarSpecialtyMakerHandInfo handInfo)
    {
        // The hand info object from the server replaces the avatar's previous one.
        ManagerBase<DataManager>.Instance.GetMyAvatar().MyHandInfo = handInfo;

        yield break;
    }

}

/*
 * Applies server-sent change lists and acknowledgements to the local avatar's data in DataManager,
 * then brings scene controllers and any open widgets in line with that data. Every method is an
 * iterator, so its body runs only when a caller enumerates it, such as a coroutine runner, and all
 * the work happens on the first MoveNext. The event methods walk lists of change wrappers and act
 * on the first non-null member, tested in the order written. They create missing lists lazily, add
 * or overwrite entries keyed by a reference id, and most end with one UpdateEventDataAndUI call
 * per batch. The facility and factory methods write DataManager data before they create, find or
 * relocate a controller, so the controller works from updated values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Adds or updates an entry for each Add change. It finds or creates the event by
    /// SpecialItemEventRef, then finds or creates the slot by Slot and overwrites BuyCount with the
    /// server value rather than adding to it. For example, slot 2 holding BuyCount 1 and a change
    /// carrying BuyCount 3 ends at 3, not 4. Changes whose SpecialItemEventChangeAdd is null are
    /// skipped.
    /// </summary>
    public static IEnumerator ApplySpecialItemEventChange(List<SpecialItemEventChangeBase> changes)
    {
        foreach (SpecialItemEventChangeBase changeBase in changes)
        {
            if (changeBase.SpecialItemEventChangeAdd != null)
            {
                SpecialItemEventChangeAdd changeSet = changeBase.SpecialItemEventChangeAdd;

                // The list can be null on the avatar. Creating it here lets the Find below run
                // without a null check.
                if (DataManager.Instance.GetMyAvatar().AvatarSpecialItemEventList == null)
                {
                    DataManager.Instance.GetMyAvatar().AvatarSpecialItemEventList = new List<AvatarSpecialItemEvent>();
                }

                List<AvatarSpecialItemEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarSpecialItemEventList;
                // List.Find returns the first match or null. If two entries shared a ref, only the
                // first would ever be updated.
                AvatarSpecialItemEvent avatarEvent = eventList.Find(obj => obj.SpecialItemEventRef == changeSet.SpecialItemEventRef);
                if (avatarEvent == null)
                {
                    avatarEvent = new AvatarSpecialItemEvent
                    {
                        SpecialItemEventRef = changeSet.SpecialItemEventRef,
                        SlotList = new List<AvatarSpecialItemEventSlot>()
                    };
                    DataManager.Instance.GetMyAvatar().AvatarSpecialItemEventList.Add(avatarEvent);
                }
                else if (avatarEvent.SlotList == null)
                {
                    // An existing event can hold a null slot list. It gets an empty one so the
                    // slot lookup below cannot hit null.
                    avatarEvent.SlotList = new List<AvatarSpecialItemEventSlot>();
                }

                // Slots are keyed by Slot within one event. An unknown slot is appended with the
                // change's count, and a known slot has its count replaced.
                AvatarSpecialItemEventSlot avatarAuspState = avatarEvent.SlotList.Find(a => a.Slot == changeSet.Slot);
                if (avatarAuspState == null)
                {
                    avatarEvent.SlotList.Add(new AvatarSpecialItemEventSlot
                    {
                        Slot = changeSet.Slot,
                        BuyCount = changeSet.BuyCount
                    });
                }
                else
                {
                    avatarAuspState.BuyCount = changeSet.BuyCount;
                }

                // When the changed event is the one RibbonEventId points at, the id is reset to 0.
                // The banner, if open, is redrawn so it stops showing that event. This check runs
                // once per change, not once per batch.
                if (DataManager.Instance.GetMyAvatar().EventData.RibbonEventId == changeSet.SpecialItemEventRef)
                {
                    DataManager.Instance.GetMyAvatar().EventData.RibbonEventId = 0L;
                    if (WidgetManager.Instance.IsWidgetActive("EventBanner Widget"))
                    {
                        WidgetManager.Instance.GetWidget<EventBannerWidget>("EventBanner Widget").RefreshView();
                    }
                }
            }
        }
        // Runs once after the whole batch, so the event UI is recomputed a single time however
        // long the list is. It also runs when the list held no Add changes.
        UpdateEventDataAndUI();
        // Ends the iterator without yielding a value, so the first MoveNext does all the work and
        // returns false.
        yield break;
    }

    /// <summary>
    /// Each State change overwrites PaymentFirst outright, so when one list holds several, the last
    /// one wins.
    /// </summary>
    public static IEnumerator ApplyPaymentFirstEventChanges(List<PaymentFirstEventChangeBase> changes)
    {
        foreach (PaymentFirstEventChangeBase changeBase in changes)
        {
            if (changeBase.PaymentFirstEventChangeState != null)
            {
                PaymentFirstEventChangeState changeSet = changeBase.PaymentFirstEventChangeState;
                DataManager.Instance.GetMyAvatar().PaymentFirst = changeSet.PaymentFirst;
            }
        }
        UpdateEventDataAndUI();
        yield break;
    }

    /// <summary>
    /// Tests Add, Action, Remove and Reward in that order, and only the first non-null one applies
    /// for each item. Add inserts or overwrites both ActionValue and RewardStep, keyed by
    /// SaleItemRef. Action and Reward each overwrite one field, and Remove deletes matches. The
    /// last three do nothing when the list is null or the ref is unknown, so only Add ever creates
    /// an entry.
    /// </summary>
    public static IEnumerator ApplyGoalItemEventChange(List<GoalItemEventChangeBase> changes)
    {
        foreach (GoalItemEventChangeBase changeBase in changes)
        {
            if (changeBase.GoalItemEventChangeAdd != null)
            {
                GoalItemEventChangeAdd changeSet = changeBase.GoalItemEventChangeAdd;

                if (DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList == null)
                {
                    DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList = new List<AvatarGoalItemEvent>();
                }

                List<AvatarGoalItemEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList;
                AvatarGoalItemEvent avatarGoalItemEvent = eventList.Find(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                if (avatarGoalItemEvent == null)
                {
                    avatarGoalItemEvent = new AvatarGoalItemEvent
                    {
                        SaleItemRef = changeSet.SaleItemRef,
                        ActionValue = changeSet.ActionValue,
                        RewardStep = changeSet.RewardStep
                    };
                    DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList.Add(avatarGoalItemEvent);
                }
                else
                {
                    // For an existing entry both counters take the server values as given. Nothing
                    // is accumulated locally.
                    avatarGoalItemEvent.RewardStep = changeSet.RewardStep;
                    avatarGoalItemEvent.ActionValue = changeSet.ActionValue;
                }
            }
            else if (changeBase.GoalItemEventChangeAction != null)
            {
                GoalItemEventChangeAction changeSet = changeBase.GoalItemEventChangeAction;
                List<AvatarGoalItemEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList;
                if (eventList != null)
                {
                    AvatarGoalItemEvent avatarEvent = eventList.Find(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                    if (avatarEvent != null)
                    {
                        avatarEvent.ActionValue = changeSet.ActionValue;
                    }
                }
            }
            else if (changeBase.GoalItemEventChangeRemove != null)
            {
                GoalItemEventChangeRemove changeSet = changeBase.GoalItemEventChangeRemove;
                List<AvatarGoalItemEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList;
                if (eventList != null)
                {
                    // RemoveAll drops every entry with this ref, duplicates included. It does
                    // nothing when none match.
                    eventList.RemoveAll(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                }
            }
            else if (changeBase.GoalItemEventChangeReward != null)
            {
                GoalItemEventChangeReward changeSet = changeBase.GoalItemEventChangeReward;
                List<AvatarGoalItemEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalItemEventList;
                if (eventList != null)
                {
                    AvatarGoalItemEvent avatarEvent = eventList.Find(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                    if (avatarEvent != null)
                    {
                        avatarEvent.RewardStep = changeSet.RewardStep;
                    }
                }
            }
        }
        UpdateEventDataAndUI();
        yield break;
    }

    /// <summary>
    /// Follows the goal item pattern, keyed by GoalAchieveEventRef instead. Here Reset is the
    /// branch that inserts or overwrites an entry, and it also carries ExpireAt. There is no remove
    /// branch, so once created an entry stays in the list and only has its values overwritten.
    /// </summary>
    public static IEnumerator ApplyGoalAchieveEventChange(List<GoalAchieveEventChangeBase> changes)
    {
        foreach (GoalAchieveEventChangeBase changeBase in changes)
        {
            if (changeBase.GoalAchieveEventChangeReset != null)
            {
                GoalAchieveEventChangeReset changeSet = changeBase.GoalAchieveEventChangeReset;

                if (DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList == null)
                {
                    DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList = new List<AvatarGoalAchieveEvent>();
                }

                List<AvatarGoalAchieveEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList;
                // Same first-match lookup as elsewhere. A Reset for a ref already present
                // overwrites that entry instead of adding a second one.
                AvatarGoalAchieveEvent avatarGoalItemEvent = eventList.Find(obj => obj.GoalAchieveEventRef == changeSet.GoalAchieveEventRef);
                if (avatarGoalItemEvent == null)
                {
                    avatarGoalItemEvent = new AvatarGoalAchieveEvent
                    {
                        GoalAchieveEventRef = changeSet.GoalAchieveEventRef,
                        ActionValue = changeSet.ActionValue,
                        RewardStep = changeSet.RewardStep,
                        ExpireAt = changeSet.ExpireAt
                    };
                    DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList.Add(avatarGoalItemEvent);
                }
                else
                {
                    // All three fields, including ExpireAt, are replaced from the change. Reset
                    // therefore fully redefines an existing entry.
                    avatarGoalItemEvent.RewardStep = changeSet.RewardStep;
                    avatarGoalItemEvent.ActionValue = changeSet.ActionValue;
                    avatarGoalItemEvent.ExpireAt = changeSet.ExpireAt;
                }
            }
            else if (changeBase.GoalAchieveEventChangeAction != null)
            {
                GoalAchieveEventChangeAction changeSet = changeBase.GoalAchieveEventChangeAction;
                List<AvatarGoalAchieveEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList;
                if (eventList != null)
                {
                    // Action and Reward never create an entry. For an unknown ref they are
                    // ignored.
                    AvatarGoalAchieveEvent avatarEvent = eventList.Find(obj => obj.GoalAchieveEventRef == changeSet.GoalAchieveEventRef);
                    if (avatarEvent != null)
                    {
                        avatarEvent.ActionValue = changeSet.ActionValue;
                    }
                }
            }
            else if (changeBase.GoalAchieveEventChangeReward != null)
            {
                GoalAchieveEventChangeReward changeSet = changeBase.GoalAchieveEventChangeReward;
                List<AvatarGoalAchieveEvent> eventList = DataManager.Instance.GetMyAvatar().AvatarGoalAchieveEventList;
                if (eventList != null)
                {
                    AvatarGoalAchieveEvent avatarEvent = eventList.Find(obj => obj.GoalAchieveEventRef == changeSet.GoalAchieveEventRef);
                    if (avatarEvent != null)
                    {
                        avatarEvent.RewardStep = changeSet.RewardStep;
                    }
                }
            }
        }
        UpdateEventDataAndUI();
        yield break;
    }

    /// <summary>
    /// Add inserts or overwrites the chance shop entry by SaleItemRef and then arranges for the
    /// ChanceShop widget to open on that item. Collect only moves ExpireAt on an existing entry and
    /// closes or redraws the related widgets. This method refreshes specific widgets directly and
    /// does not call UpdateEventDataAndUI.
    /// </summary>
    public static IEnumerator ApplyChanceShopChange(List<ChanceShopChangeBase> changes)
    {
        foreach (ChanceShopChangeBase changeBase in changes)
        {
            if (changeBase.ChanceShopChangeAdd != null)
            {
                ChanceShopChangeAdd changeSet = changeBase.ChanceShopChangeAdd;

                if (DataManager.Instance.GetMyAvatar().AvatarChanceShopList == null)
                {
                    DataManager.Instance.GetMyAvatar().AvatarChanceShopList = new List<AvatarChanceShop>();
                }

                List<AvatarChanceShop> chanceList = DataManager.Instance.GetMyAvatar().AvatarChanceShopList;
                AvatarChanceShop avatarChanceShop = chanceList.Find(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                if (avatarChanceShop == null)
                {
                    avatarChanceShop = new AvatarChanceShop
                    {
                        SaleItemRef = changeSet.SaleItemRef,
                        ExpireAt = changeSet.ExpireAt
                    };
                    DataManager.Instance.GetMyAvatar().AvatarChanceShopList.Add(avatarChanceShop);
                }
                else
                {
                    avatarChanceShop.ExpireAt = changeSet.ExpireAt;
                }

                // The callback captures this iteration's changeSet. Each Add in a batch therefore
                // opens the widget for its own SaleItemRef, not the last one in the list.
                var callback = new Core.Action(() =>
                {
                    // UIStateGUIView passes the created widget object to this lambda, which sets
                    // chanceShopRef so the widget shows the item just added.
                    var state = new UIStateGUIView("ChanceShop Widget", GUIViewOption.Default, (obj) =>
                    {
                        ChanceShopWidget widget = obj as ChanceShopWidget;
                        widget.chanceShopRef = changeSet.SaleItemRef;
                    });
                    ManagerBase<UIManager>.Instance.ChangeState(state);
                });
                // While the Storage or Building Upgrade widget is open, the callback goes through
                // JobHelper.Run. Otherwise it goes through JobHelper.PushUI with false. The chosen
                // path decides how the UI state change is scheduled.
                if (WidgetManager.Instance.IsWidgetActive("Storage Widget") || WidgetManager.Instance.IsWidgetActive("Building Upgrade Widget"))
                {
                    JobHelper.Run(callback);
                }
                else
                {
                    JobHelper.PushUI(false, callback);
                }
            }
            else if (changeBase.ChanceShopChangeCollect != null)
            {
                ChanceShopChangeCollect changeSet = changeBase.ChanceShopChangeCollect;
                List<AvatarChanceShop> chanceList = DataManager.Instance.GetMyAvatar().AvatarChanceShopList;
                if (chanceList != null)
                {
                    AvatarChanceShop avatarChance = chanceList.Find(obj => obj.SaleItemRef == changeSet.SaleItemRef);
                    if (avatarChance != null)
                    {
                        // Collect keeps the entry in the list and only updates its expiry time.
                        // Nothing is removed here.
                        avatarChance.ExpireAt = changeSet.ExpireAt;

                        // An open ChanceShop widget is closed by returning the UI to its basic
                        // state. The banner is then redrawn to match the new expiry.
                        if (WidgetManager.Instance.IsWidgetActive("ChanceShop Widget"))
                        {
                            ManagerBase<UIManager>.Instance.ChangeToBasicState();
                        }

                        if (WidgetManager.Instance.IsWidgetActive("EventBanner Widget"))
                        {
                            WidgetManager.Instance.GetWidget<EventBannerWidget>("EventBanner Widget").RefreshView();
                        }
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// The level chance shop is a single slot, not a list. Each Add replaces whatever offer was
    /// stored, so with two Adds in one batch only the second remains. The widget opens only while
    /// IsInMyTown is true. Otherwise the offer is stored and nothing is shown.
    /// </summary>
    public static IEnumerator ApplyLevelChanceShopChange(List<LevelChanceShopChangeBase> changes)
    {
        foreach (LevelChanceShopChangeBase changeBase in changes)
        {
            if (changeBase.LevelChanceShopChangeAdd != null)
            {
                LevelChanceShopChangeAdd changeSet = changeBase.LevelChanceShopChangeAdd;

                AvatarLevelChanceShop avatarChanceShop = new AvatarLevelChanceShop
                {
                    SaleItemRef = changeSet.SaleItemRef,
                    ExpireAt = changeSet.ExpireAt
                };
                // A new AvatarLevelChanceShop object replaces the old one instead of the old one
                // being edited. Any code still holding the previous reference keeps the old
                // values.
                MyAvatarData avatarData = DataManager.Instance.GetMyAvatar();
                avatarData.AvatarLevelChanceShop = avatarChanceShop;

                if (DataManager.Instance.IsInMyTown())
                {
                    var state = new UIStateGUIView("LevelChanceShop Widget", GUIViewOption.Default, (obj) =>
                    {
                        LevelChanceShopWidget widget = obj as LevelChanceShopWidget;
                        widget.chanceShopRef = changeSet.SaleItemRef;
                    });
                    ManagerBase<UIManager>.Instance.ChangeState(state);
                }
            }
            else if (changeBase.LevelChanceShopChangeCollect != null)
            {
                LevelChanceShopChangeCollect changeSet = changeBase.LevelChanceShopChangeCollect;
                AvatarLevelChanceShop avatarChance = DataManager.Instance.GetMyAvatar().AvatarLevelChanceShop;
                // The slot is cleared only when the collected ref matches the stored offer, so a
                // collect for an older offer leaves a newer one in place. The widget close and
                // banner refresh below run either way.
                if (avatarChance != null && avatarChance.SaleItemRef == changeSet.SaleItemRef)
                {
                    DataManager.Instance.GetMyAvatar().AvatarLevelChanceShop = null;
                }

                if (WidgetManager.Instance.IsWidgetActive("LevelChanceShop Widget"))
                {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                }

                if (WidgetManager.Instance.IsWidgetActive("EventBanner Widget"))
                {
                    WidgetManager.Instance.GetWidget<EventBannerWidget>("EventBanner Widget").RefreshView();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Builds facilities from a full list. For each one it registers data with AddFacility, fills
    /// it, marks it FIRSTPLACE, then creates and spawns its controller. Data is filled before
    /// CreateController so the controller starts from final values. Unlike the Add branch in
    /// ApplyFacilityChange, it plays no sound and does not touch PropManage.
    /// </summary>
    public static IEnumerator ApplyfacilityList(List<Facility> facilityList)
    {
        foreach (Facility facility in facilityList)
        {
            FacilityData facilityData = DataManager.Instance.AddFacility(facility.FacilityNo);
            facilityData.Set(facility.FacilityNo, facility.FacilityRef);
            facilityData.SetPos(facility.Pos, facility.Direction);
            facilityData.SetState(facility.State, facility.BuildAt);
            facilityData.BuildState = FacilityBuildState.FIRSTPLACE;

            FacilityController ctrl = ManagerBase<FacilityManager>.Instance.CreateController(facilityData);
            ctrl.Spawn();
            // Records the placed grid position and direction on the controller's position data,
            // converting Pos with ToGridPos.
            ctrl.GetPosData().SetOriginData(facility.Pos.ToGridPos(), facility.Direction);
        }
        yield break;
    }

    /// <summary>
    /// Add mirrors ApplyfacilityList, but marks the facility CONSTRUCTSTART, plays a construction
    /// sound and registers the FacilityRef with PropManage. Move and State look up the facility by
    /// FacilityNo and skip it when no data exists. There is no remove branch for facilities here.
    /// </summary>
    public static IEnumerator ApplyFacilityChange(List<FacilityChangeBase> facilityChanges)
    {
        foreach (FacilityChangeBase changeBase in facilityChanges)
        {
            if (changeBase.FacilityChangeAdd != null)
            {
                FacilityChangeAdd changeSet = changeBase.FacilityChangeAdd;
                FacilityData facilityData = DataManager.Instance.AddFacility(changeSet.NewFacility.FacilityNo);
                facilityData.Set(changeSet.NewFacility.FacilityNo, changeSet.NewFacility.FacilityRef);
                facilityData.SetPos(changeSet.NewFacility.Pos, changeSet.NewFacility.Direction);
                facilityData.SetState(changeSet.NewFacility.State, changeSet.NewFacility.BuildAt);
                facilityData.BuildState = FacilityBuildState.CONSTRUCTSTART;
                FacilityController facility = ManagerBase<FacilityManager>.Instance.CreateController(facilityData);
                facility.Spawn();
                facility.GetPosData().SetOriginData(changeSet.NewFacility.Pos.ToGridPos(), changeSet.NewFacility.Direction);

                // The sound is played on the new facility's game object, which is why this call
                // comes after Spawn.
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false,
                    facility.GetGameObject());
                ManagerBase<DataManager>.Instance.GetPropManage().AddFacility(changeSet.NewFacility.FacilityRef);
            }
            else if (changeBase.FacilityChangeMove != null)
            {
                FacilityChangeMove changeSet = changeBase.FacilityChangeMove;
                FacilityData facilityData = DataManager.Instance.GetFacility(changeSet.FacilityNo);
                if (facilityData != null)
                {
                    // SetPos must run first, because Relocate is given facilityData.GridPos, which
                    // is read after the new position is stored.
                    facilityData.SetPos(changeSet.Pos, changeSet.Direction);
                    FacilityController ctrl = ManagerBase<FacilityManager>.Instance.FindController(changeSet.FacilityNo);
                    ctrl.Relocate(facilityData.GridPos, changeSet.Direction);
                    // The origin data is updated to the new spot as well as the live position, so
                    // both agree after a move.
                    ctrl.GetPosData().SetOriginData(changeSet.Pos.ToGridPos(), changeSet.Direction);

                    // 색던짓기직후 이뤄진 이전일 경우의 처리
                    if (facilityData.IsWaitForBuild())
                    {
                        ctrl.CreateCreatureCtrl(true);
                    }
                }
            }
            else if (changeBase.FacilityChangeState != null)
            {
                FacilityChangeState changeSet = changeBase.FacilityChangeState;
                FacilityData facilityData = DataManager.Instance.GetFacility(changeSet.FacilityNo);
                if (facilityData != null)
                {
                    // The new state and BuildAt are stored before ChangeFacilityObject, so the
                    // controller swaps its object based on the updated state. The
                    // UnderConstruction widget is then hidden.
                    facilityData.SetState(changeSet.State, changeSet.BuildAt);

                    FacilityController ctrl = ManagerBase<FacilityManager>.Instance.FindController(changeSet.FacilityNo);
                    ctrl.ChangeFacilityObject();
                    ManagerBase<WidgetManager>.Instance.HideWidget("UnderConstruction Widget");
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Same build-from-list flow as ApplyfacilityList. Factories also get their product list and
    /// capacity set before the controller is created, so the spawned controller sees both.
    /// </summary>
    public static IEnumerator ApplyFactoryList(List<Factory> factoryList)
    {
        foreach (Factory factory in factoryList)
        {
            FactoryData factoryData = DataManager.Instance.AddFactory(factory.FactoryNo);
            factoryData.Set(factory.FactoryNo, factory.FactoryRef);
            factoryData.SetPos(factory.Pos, factory.Direction);
            factoryData.SetState(factory.State, factory.BuildAt);
            factoryData.SetProductList(factory.ProductList);
            factoryData.SetCapacity(factory.Capacity);
            factoryData.BuildState = FactoryBuildState.FIRSTPLACE;

            FactoryController ctrl = ManagerBase<FactoryManager>.Instance.CreateController(factoryData);
            ctrl.Spawn();
            ctrl.GetPosData().SetOriginData(factory.Pos.ToGridPos(), factory.Direction);
        }
        yield break;
    }

    /// <summary>
    /// Handles Add, Move, Remove, State and product state changes, first non-null member first. Add
    /// mirrors ApplyFactoryList without SetProductList, and it marks the factory CONSTRUCTSTART,
    /// plays a sound and registers with PropManage. Move, Remove and State skip unknown FactoryNo
    /// values.
    /// </summary>
    public static IEnumerator ApplyFactoryChange(List<FactoryChangeBase> factoryChanges)
    {
        foreach (FactoryChangeBase changeBase in factoryChanges)
        {
            if (changeBase.FactoryChangeAdd != null)
            {
                FactoryChangeAdd changeSet = changeBase.FactoryChangeAdd;
                FactoryData factoryData = DataManager.Instance.AddFactory(changeSet.NewFactory.FactoryNo);
                factoryData.Set(changeSet.NewFactory.FactoryNo, changeSet.NewFactory.FactoryRef);
                factoryData.SetPos(changeSet.NewFactory.Pos, changeSet.NewFactory.Direction);
                factoryData.SetState(changeSet.NewFactory.State, changeSet.NewFactory.BuildAt);
                // No SetProductList call here, unlike ApplyFactoryList. A newly added factory
                // receives only capacity from this change.
                factoryData.SetCapacity(changeSet.NewFactory.Capacity);
                factoryData.BuildState = FactoryBuildState.CONSTRUCTSTART;

                FactoryController facilityCtrl = ManagerBase<FactoryManager>.Instance.CreateController(factoryData);
                facilityCtrl.Spawn();
                facilityCtrl.GetPosData().SetOriginData(changeSet.NewFactory.Pos.ToGridPos(), changeSet.NewFactory.Direction);

                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Select", 0.8f, false,
                    facilityCtrl.GetGameObject());
                DataManager.Instance.GetPropManage().AddFactory(factoryData.FactoryRef);
            }
            else if (changeBase.FactoryChangeMove != null)
            {
                FactoryChangeMove changeSet = changeBase.FactoryChangeMove;
                FactoryData factoryData = DataManager.Instance.GetFactory(changeSet.FactoryNo);
                if (factoryData != null)
                {
                    // Position data is stored before Relocate reads factoryData.GridPos. This is
                    // the same ordering rule as the facility move.
                    factoryData.SetPos(changeSet.Pos, changeSet.Direction);
                    FactoryController factoryCtrl = ManagerBase<FactoryManager>.Instance.FindController(changeSet.FactoryNo);
                    factoryCtrl.Relocate(factoryData.GridPos, changeSet.Direction);
                    factoryCtrl.GetPosData().SetOriginData(changeSet.Pos.ToGridPos(), changeSet.Direction);

                    // 색던짓기직후 이뤄진 이전일 경우의 처리
                    if (factoryData.IsWaitForBuild())
                    {
                        factoryCtrl.CreateCreatureCtrl(true);
                    }
                }
            }
            else if (changeBase.FactoryChangeRemove != null)
            {
                FactoryChangeRemove changeSet = changeBase.FactoryChangeRemove;
                // factoryData is fetched before DelFactory, so its FactoryRef.ID is still at hand
                // for the PropManage removal after the data entry is gone.
                FactoryData factoryData = DataManager.Instance.GetFactory(changeSet.FactoryNo);
                if (factoryData != null)
                {
                    DataManager.Instance.DelFactory(changeSet.FactoryNo);
                    // The data entry is deleted first, then the controller is destroyed, then the
                    // prop count is updated.
                    ManagerBase<FactoryManager>.Instance.DestroyController(changeSet.FactoryNo);
                    DataManager.Instance.GetPropManage().RemoveFactory(factoryData.FactoryRef.ID);
                }
            }
            else if (changeBase.FactoryChangeState != null)
            {
                FactoryChangeState changeSet = changeBase.FactoryChangeState;
                FactoryData factoryData = DataManager.Instance.GetFactory(changeSet.FactoryNo);
                if (factoryData != null)
                {
                    factoryData.SetState(changeSet.State, changeSet.BuildAt);

                    FactoryController factoryCtrl = ManagerBase<FactoryManager>.Instance.FindController(changeSet.FactoryNo);
                    factoryCtrl.ChangeFactoryObject();
                    ManagerBase<WidgetManager>.Instance.HideWidget("UnderConstruction Widget");
                }
            }
            else if (changeBase.FactoryProductChangeState != null)
            {
                FactoryProductChangeState changeSet = changeBase.FactoryProductChangeState;
                // Product state changes go straight to DataManager.ChangeProduct by factory and
                // product number. No controller or widget is touched in this branch.
                DataManager.Instance.ChangeProduct(changeSet.FactoryNo, changeSet.ProductNo, changeSet.FinishAt, changeSet.State);
            }
        }
        yield break;
    }

    /// <summary>
    /// Stores the new capacity grade and redraws the Factory Widget for this factory. The widget is
    /// redrawn only when it exists and is active, and both checks must pass.
    /// </summary>
    public static IEnumerator ApplyFactoryCapaUpgrade(long factoryId, short capacityGrade)
    {
        FactoryData factoryData = DataManager.Instance.GetFactory(factoryId);
        factoryData.SetCapacity(capacityGrade);

        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.ChangeFactoryStatus(factoryId);
        }
        yield break;
    }

    /// <summary>
    /// A null acknowledgement ends the iterator with no change. Otherwise the product is added to
    /// the factory data from the ack's ProductNo, Count, FinishAt and State plus the caller's
    /// itemRefId. The controller is given the finish time, and an active widget highlights the
    /// product and redraws. Reaching the end of the body ends the iterator, just as yield break
    /// would.
    /// </summary>
    public static IEnumerator ApplyFactoryProductAdd(FactoryProductAddAck factoryAck, long factoryId, int itemRefId)
    {
        if (factoryAck == null)
        {
            yield break;
        }

        FactoryData factoryData = DataManager.Instance.GetFactory(factoryId);
        factoryData.AddProductItem(factoryAck.ProductNo, itemRefId, factoryAck.Count, factoryAck.FinishAt, factoryAck.State);
        // The controller is looked up by the FactoryID stored in the data, and a missing
        // controller is tolerated.
        FactoryController factory = ManagerBase<FactoryManager>.Instance.FindController(factoryData.FactoryID);
        if (factory != null)
        {
            factory.SetProductAdd(factoryAck.FinishAt, factoryAck.ProductNo);
        }

        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.SetEffectProductId(factoryAck.ProductNo);
            widget.ChangeFactoryStatus(factoryId);
        }
    }

    /// <summary>
    /// A null list means nothing was collected and ends the iterator. Otherwise CollectProduct
    /// runs, then the controller's product state is reset and an active widget is redrawn.
    /// </summary>
    public static IEnumerator ApplyFactoryProductCollect(long factoryId, List<long> collectedProductIdList)
    {
        if (collectedProductIdList == null)
        {
            yield break;
        }

        FactoryData factoryData = DataManager.Instance.GetFactory(factoryId);
        factoryData.CollectProduct(collectedProductIdList);
        FactoryController factory = ManagerBase<FactoryManager>.Instance.FindController(factoryData.FactoryID);
        if (factory != null)
        {
            factory.ResetProductState();
        }

        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.ChangeFactoryStatus(factoryId);
        }
    }

    /// <summary>
    /// Changes no data. It only redraws an active Factory Widget so it reflects the current state
    /// after a failed collect.
    /// </summary>
    public static IEnumerator ApplyFactoryProductCollectFail(long factoryId)
    {
        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.ChangeFactoryStatus(factoryId);
        }

        yield break;
    }

    /// <summary>
    /// A null ack ends with no change. Otherwise ProductFinishNow gets the ack's DeltaTime for the
    /// given product, and the controller adds a completed product. The widget highlights the
    /// caller's productId, not a value taken from the ack.
    /// </summary>
    public static IEnumerator ApplyFactoryProductFinishNow(FactoryProductFinishNowAck factoryAck, long factoryId, long productId)
    {
        if (factoryAck == null)
        {
            yield break;
        }

        FactoryData factoryData = DataManager.Instance.GetFactory(factoryId);
        factoryData.ProductFinishNow(productId, factoryAck.DeltaTime);
        FactoryController factory = ManagerBase<FactoryManager>.Instance.FindController(factoryId);
        if (factory != null)
        {
            factory.AddCompleteProduct();
        }

        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.SetEffectProductId(productId);
            widget.ChangeFactoryStatus(factoryId);
        }
    }

    /// <summary>
    /// Same flow as ApplyFactoryProductFinishNow, but the data update goes through ProductTimeSkip
    /// with the ack's DeltaTime.
    /// </summary>
    public static IEnumerator ApplyFactoryProductTimeSkip(FactoryProductTimeSkipAck factoryAck, long factoryId, long productId)
    {
        if (factoryAck == null)
        {
            yield break;
        }

        FactoryData factoryData = DataManager.Instance.GetFactory(factoryId);
        factoryData.ProductTimeSkip(productId, factoryAck.DeltaTime);
        FactoryController factory = ManagerBase<FactoryManager>.Instance.FindController(factoryId);
        if (factory != null)
        {
            factory.AddCompleteProduct();
        }

        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
        {
            widget.SetEffectProductId(productId);
            widget.ChangeFactoryStatus(factoryId);
        }
    }

    /// <summary>
    /// A null list ends with no change. Every change targets the house's current interior data.
    /// Replace adds the given wallpapers, AddAll sets every wallpaper to one FurnitureRef, and
    /// RemoveByRef removes one ref. Visuals are updated only when that interior is the one loaded
    /// in the world scene.
    /// </summary>
    public static IEnumerator ApplyWallpaperChange(List<WallPaperChangeBase> changes)
    {
        if (changes == null)
        {
            yield break;
        }

        HouseData houseData = DataManager.Instance.GetHouse();
        // Evaluated once before the loop and shared by every change in the batch. It compares the
        // house's InteriorId with the scene's InteriorID.
        bool isCurInterior = houseData.InteriorId == DataManager.Instance.GetWorldScene().InteriorID;
        for (int i = 0; i < changes.Count; i++)
        {
            WallPaperChangeBase changeBase = changes[i];
            if (changeBase.WallPaperChangeReplace != null)
            {
                WallPaperChangeReplace changeSet = changeBase.WallPaperChangeReplace;
                HouseInteriorData interiorData = DataManager.Instance.GetInterior<HouseInteriorData>(houseData.InteriorId);
                if (interiorData != null)
                {
                    interiorData.AddWallpapers(changeSet.WallPaperList);

                    if (isCurInterior)
                    {
                        HouseInteriorController controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                        // After adding, the controller is given the full WallpaperList from the
                        // data, not just the new items, so the scene matches the data.
                        controller.SetWallpaper(interiorData.WallpaperList);
                    }
                }
            }
            else if (changeBase.WallPaperChangeAddAll != null)
            {
                WallPaperChangeAddAll changeSet = changeBase.WallPaperChangeAddAll;
                HouseInteriorData interiorData = DataManager.Instance.GetInterior<HouseInteriorData>(houseData.InteriorId);
                if (interiorData != null)
                {
                    interiorData.SetAllWallpaperByRef(changeSet.FurnitureRef);
                }

                // Unlike the other branches, AddAll updates the controller even when interiorData
                // is null, because it applies the ref directly instead of reading WallpaperList.
                if (isCurInterior)
                {
                    HouseInteriorController controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                    controller.SetWallpaperAll(changeSet.FurnitureRef);
                }
            }
            else if (changeBase.WallPaperChangeRemoveByRef != null)
            {
                WallPaperChangeRemoveByRef changeSet = changeBase.WallPaperChangeRemoveByRef;
                HouseInteriorData interiorData = DataManager.Instance.GetInterior<HouseInteriorData>(houseData.InteriorId);
                if (interiorData != null)
                {
                    interiorData.RemoveWallpaperByRef(changeSet.FurnitureRef);
                }

                // RemoveByRef needs interiorData to rebuild from its WallpaperList, so the scene
                // is left as is when no interior data exists.
                if (isCurInterior && interiorData != null)
                {
                    HouseInteriorController controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                    controller.SetWallpaper(interiorData.WallpaperList);
                }
            }
        }

        yield break;
    }
}

/*
 * Sends road-shop, NPC town road-shop, skill, laboratory and specialty-maker requests through
 * NetworkManager's SendToTS, and handles each typed ack in a callback registered on the returned
 * context. Every method follows the same path. It builds a request, sends it, then branches on the
 * ack's result code. On success it queues change-list jobs, folds asset changes into an AssetArgs
 * to acquire or apply, and logs to EventLogManager. On failure it queues a warning or a
 * caller-supplied handler. Each callback body only pushes work onto JobHelper, in a fixed order
 * per branch. Continuation callbacks are queued after the branch-specific work, in most methods
 * whatever the result.
 */
using UnityEngine;

using System;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class NetworkHelper
{

    #region NPC 타운 상덤

    /// <summary>
    /// Buys the item in NPC town road-shop slot shopItemSlotNo. Only the slot number goes into the
    /// request; position, stuffType and both callbacks are kept for the ack. Ok applies changes and
    /// acquires assets. OverflowStuff shows the storage-full UI for stuffType. UnderflowMoney
    /// queues underflowMoneyHandler. Any other value queues a warning named after the result.
    /// </summary>
    public static void SendNpcRoadShopItemBuy(short shopItemSlotNo, Vector2 position, Core.Action underflowMoneyHandler, StuffType stuffType, Core.Action nextFun) // TS
    {
        var req = new NpcTownRoadShopItemBuyReq();
        req.SlotNo = shopItemSlotNo;

        // SendToTS returns a context on which Ack registers the callback for the matching ack
        // type. The callback runs only when that ack arrives, not when this method returns.
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<NpcTownRoadShopItemBuyAck>(
            (a, context) =>
            {
                if (a.Result == NpcTownRoadShopResult.Ok)
                {
                    // Bingo and road-shop change jobs are pushed ahead of the asset acquisition
                    // below. Each PushIf call receives its change list alongside the job built
                    // from it.
                    JobHelper.PushIf(a.BingoChangeList, Jobs.ApplyBingoChange(a.BingoChangeList));
                    JobHelper.PushIf(a.NpcTownRoadShopChangeList, Jobs.ApplyNpcRoadShopChange(a.NpcTownRoadShopChangeList));

                    // The eight change lists are chained into one AssetArgs, so a single
                    // acquisition job covers money, storage, tickets, clothing, furniture,
                    // artifacts and specialties. The same instance is later handed to the event
                    // log.
                    var assetArgs = AssetArgs.New()
                        .Set(a.MoneyChangeList)
                        .Set(a.SiloChangeList)
                        .Set(a.BarnChangeList)
                        .Set(a.TicketChangeList)
                        .Set(a.ClothBagChangeList)
                        .Set(a.FurnitureChangeList)
                        .Set(a.ArtifactChangeList)
                        .Set(a.SpecialtyChangeList);
                    // On Ok this acquisition is queued without condition, at the caller's screen
                    // position. The remove and collect methods below first check IsEmpty.
                    JobHelper.Push(Jobs.AcquireAssets(position, assetArgs, false));

                    // The log call is wrapped in a lambda so it runs as a queued job after the
                    // acquisition job. It uses the captured slot number and AssetArgs.
                    JobHelper.Push(() =>
                    {
                        EventLogManager.Instance.OnNpcTownRoadShopItemBuy(shopItemSlotNo, assetArgs);
                    });
                }
                else if (a.Result == NpcTownRoadShopResult.OverflowStuff)
                {
                    JobHelper.Push(() =>
                    {
                        UIManager.Instance.StorageFull(stuffType);
                    });
                }
                else if (a.Result == NpcTownRoadShopResult.UnderflowMoney)
                {
                    JobHelper.Push(underflowMoneyHandler);
                }
                else
                {
                    // Any result other than the three handled ones becomes a warning whose text is
                    // the enum value's name, with the whole ack passed along.
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
                // This sits outside the if/else chain, so nextFun is queued after every outcome,
                // failures included.
                JobHelper.Push(nextFun);
            }
        );
    }

    #endregion

    #region RoadShop

    /// <summary>
    /// Buys a slot in a player road shop. stuffRefID, count and price are not sent; they only feed
    /// the event log. The failure branches mirror the NPC shop version, except the shortage case is
    /// UnderflowCrystal. Main quest changes are also applied on success.
    /// </summary>
    public static void SendRoadShopItemBuy(short shopItemSlotNo, int stuffRefID, int count, int price, Vector2 position, Core.Action underflowCrystalHandler, StuffType stuffType, Core.Action nextFun) //TS
    {
        var req = new RoadShopItemBuyReq();
        req.SlotNo = shopItemSlotNo;

        // The town ID is read once when the request is sent and captured by the log closure. The
        // log therefore records the town current at send time, not at ack time.
        long townID = DataManager.Instance.GetTown().ID;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemBuyAck>(
            (_, context) =>
            {
                if (_.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

                    JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
                    // Unlike the bingo and road-shop jobs, the quest job is built inside a lambda,
                    // so ApplyQuestChanges is only called when that lambda is invoked.
                    JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList));

                    // Only money, silo and barn lists are combined here; no other asset kind from
                    // this ack reaches the acquisition.
                    var assetArgs = AssetArgs.New()
                        .Set(_.MoneyChangeList)
                        .Set(_.SiloChangeList)
                        .Set(_.BarnChangeList);
                    JobHelper.Push(Jobs.AcquireAssets(position, assetArgs, false));
                
                    JobHelper.Push(() =>
                    {
                        EventLogManager.Instance.OnRoadShopItemBuy(townID, stuffRefID, count, price, assetArgs);
                    });
                }
                else if (_.Result == RoadShopResult.OverflowStuff)
                {                    
                    JobHelper.Push(() =>
                    {
                        UIManager.Instance.StorageFull(stuffType);
                    });
                }
                else if (_.Result == RoadShopResult.UnderflowCrystal)
                {
                    JobHelper.Push(underflowCrystalHandler);
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                JobHelper.Push(nextFun);
            }
        );
    }

    /// <summary>
    /// Trade variant of the road-shop buy. The request still carries only the slot number, and
    /// result handling matches SendRoadShopItemBuy. tradeRefID and tradeCount, like stuffRefID and
    /// count, reach only the event log.
    /// </summary>
    public static void SendRoadShopItemTradeBuy(short shopItemSlotNo, int stuffRefID, int count, int price, int tradeRefID, int tradeCount, Vector2 position, Core.Action underflowCrystalHandler, StuffType stuffType, Core.Action nextFun) //TS
    {
        var req = new RoadShopItemTradeBuyReq();
        req.SlotNo = shopItemSlotNo;

        long townID = DataManager.Instance.GetTown().ID;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemTradeBuyAck>(
            (_, context) =>
            {
                if (_.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

                    JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
                    JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList));

                    // No money change list is set, so success acquires only silo and barn changes.
                    var assetArgs = AssetArgs.New()
                        .Set(_.SiloChangeList)
                        .Set(_.BarnChangeList);
                    JobHelper.Push(Jobs.AcquireAssets(position, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        EventLogManager.Instance.OnRoadShopItemBuyTrade(townID, stuffRefID, count, tradeRefID, tradeCount, assetArgs);
                    });
                }
                else if (_.Result == RoadShopResult.OverflowStuff)
                {
                    JobHelper.Push(() =>
                    {
                        UIManager.Instance.StorageFull(stuffType);
                    });
                }
                else if (_.Result == RoadShopResult.UnderflowCrystal)
                {
                    JobHelper.Push(underflowCrystalHandler);
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                JobHelper.Push(nextFun);
            }
        );
    }

    /// <summary>
    /// Buys more road-shop capacity with a request that has no fields. Success applies road-shop
    /// and avatar money changes, and UnderflowCrystal queues the handler. There is no continuation
    /// callback, so callers see the outcome only through queued jobs.
    /// </summary>
    public static void SendRoadShopCapacityIncrease(Core.Action underflowCrystalHandler)
    {
        var req = new RoadShopCapacityIncreaseReq();
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopCapacityIncreaseAck>(
            (_, context) =>
            {
                if (_.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
                    JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                    JobHelper.Push(() =>
                    {
                        // Capacity is read from DataManager when this job runs, not when the ack
                        // arrives. It is pushed after the road-shop change job, so in push order
                        // the logged value follows that update.
                        ManagerBase<EventLogManager>.Instance.OnRoadShopCapacityIncrease(DataManager.Instance.GetTown().RoadShop.Capacity, _.MoneyChangeList);
                    });
                }
                else if(_.Result == RoadShopResult.UnderflowCrystal)
                {
                    JobHelper.Push(underflowCrystalHandler);
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                
            }
        );
    }

    /// <summary>
    /// Clears a road-shop slot, which can return money, silo or barn items. Acquisition uses
    /// Vector2.zero because the caller supplies no position. There is no continuation, and the
    /// crystal handler is a GOAction invoked through Do.
    /// </summary>
    public static void SendRoadShopItemRemove(short shopItemSlotNo, GOAction underflowCrystalHandler) //TS
    {
        var req = new RoadShopItemRemoveReq();
        req.SlotNo = shopItemSlotNo;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemRemoveAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(a.RoadShopChangeList, Jobs.ApplyRoadShopChange(a.RoadShopChangeList));

                    var assetArgs = AssetArgs.New()
                        .Set(a.MoneyChangeList)
                        .Set(a.SiloChangeList)
                        .Set(a.BarnChangeList);
                    // Acquisition is skipped when none of the three lists contributes anything.
                    // The log entry below is still queued with the same, possibly empty,
                    // AssetArgs.
                    JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        EventLogManager.Instance.OnRoadShopItemRemove(assetArgs);
                    });
                }
                else if (a.Result == RoadShopResult.UnderflowCrystal)
                {
                    // PushIf receives the handler itself as its first argument, and the queued
                    // lambda calls Do on it.
                    JobHelper.PushIf(underflowCrystalHandler, () =>
                    { underflowCrystalHandler.Do(); });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// Trade-slot variant of removal. Only silo and barn changes are combined; otherwise the flow
    /// matches SendRoadShopItemRemove.
    /// </summary>
    public static void SendRoadShopItemTradeRemove(short shopItemSlotNo, GOAction underflowCrystalHandler) //TS
    {
        var req = new RoadShopItemTradeRemoveReq();
        req.SlotNo = shopItemSlotNo;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemTradeRemoveAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(a.RoadShopChangeList, Jobs.ApplyRoadShopChange(a.RoadShopChangeList));

                    var assetArgs = AssetArgs.New()
                        .Set(a.SiloChangeList)
                        .Set(a.BarnChangeList);

                    JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        EventLogManager.Instance.OnRoadShopItemTradeRemove(assetArgs);
                    });
                }
                else if (a.Result == RoadShopResult.UnderflowCrystal)
                {
                    JobHelper.PushIf(underflowCrystalHandler, () =>
                    { underflowCrystalHandler.Do(); });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// Collects the proceeds of a sold slot. Only the slot number is sent; stuffRefID, count, price
    /// and buyerID are for the event log. Achievement changes are applied on success. With no
    /// UnderflowCrystal branch, every non-Ok result becomes a warning, and nextFun is queued either
    /// way.
    /// </summary>
    public static void SendRoadShopItemIncomeCollect(short slotNo, int stuffRefID, int count, int price, long buyerID, Vector2 position, Core.Action nextFun)
    {
        var req = new RoadShopItemIncomeCollectReq();
        req.SlotNo = slotNo;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemIncomeCollectAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(a.RoadShopChangeList, Jobs.ApplyRoadShopChange(a.RoadShopChangeList));
                    JobHelper.PushIf(a.AchievementChangeList, Jobs.ApplyAchievementChange(a.AchievementChangeList));
                                        
                    var assetArgs = AssetArgs.New()
                        .Set(a.MoneyChangeList)
                        .Set(a.SiloChangeList)
                        .Set(a.BarnChangeList);
                    // Unlike the buy methods, acquisition here depends on AssetArgs not being
                    // empty, though it still uses the caller's position.
                    JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnRoadShopItemIncomeCollect(stuffRefID, count, price, slotNo, buyerID, assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                
                JobHelper.Push(nextFun);
            }
        );
    }

    /// <summary>
    /// Collects goods from a trade slot, with silo and barn changes only and no money. Count
    /// (capitalised as declared) and traderID go only to the log, and nextFun follows either
    /// branch.
    /// </summary>
    public static void SendRoadShopItemTradeCollect(short slotNo, int stuffRefID, int Count, long traderID, Vector2 position, Core.Action nextFun)
    {
        var req = new RoadShopItemTradeCollectReq();
        req.SlotNo = slotNo;
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemTradeCollectAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(a.RoadShopChangeList, Jobs.ApplyRoadShopChange(a.RoadShopChangeList));

                    var assetArgs = AssetArgs.New()
                        .Set(a.SiloChangeList)
                        .Set(a.BarnChangeList);                        
                    JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnRoadShopItemTradeCollect(stuffRefID, Count, slotNo, traderID, assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                
                JobHelper.Push(nextFun);
            }
        );
    }

    /// <summary>
    /// Starts an advert for one slot. On Ok, two jobs update local state: the next time advertising
    /// is allowed, from CanAdvertAt, and the advert state of that slot. The slot is keyed by the
    /// number sent, not one read from the ack.
    /// </summary>
    public static void SendRoadShopItemAdvert(short shopItemSlotNo, GOAction nextFun)
    {
        var req = new RoadShopItemAdvertReq();
        req.SlotNo = shopItemSlotNo;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopItemAdvertAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.Push(Jobs.ApplyMyRoadShopCanAdAt(a.CanAdvertAt));
                    JobHelper.Push(Jobs.ApplyMyRoadShopAdState(shopItemSlotNo, a.AdvertState));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
                // nextFun is optional here. PushIf receives the GOAction, and the queued lambda
                // calls Do after the success or warning job.
                JobHelper.PushIf(nextFun, () =>
                {
                    nextFun.Do();
                });
            }
        );
    }

    /// <summary>
    /// Pays to skip the advert cooldown. nextFun is queued only on Ok, before the log entry.
    /// unLockFun is queued after every branch, so a caller can release its lock whether the skip
    /// succeeded, lacked crystals or failed otherwise.
    /// </summary>
    public static void SendRoadShopAdvertCoolTimeSkip(GOAction nextFun, GOAction underflowCrystalHandler, GOAction unLockFun)
    {
        var req = new RoadShopAdvertCoolTimeSkipReq();

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopAdvertCoolTimeSkipAck>(
            (_, context) =>
            {
                if (_.Result == RoadShopResult.Ok)
                {
                    JobHelper.Push(Jobs.ApplyMyRoadShopCanAdAt(_.CanAdvertAt));
                    JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                    JobHelper.PushIf(nextFun, () =>
                    {
                        nextFun.Do();
                    });
                    JobHelper.Push(() =>
                    {
                        // Logged under EventSources.RoadShopAdvertCoolTimeSkip with the raw money
                        // change list rather than an AssetArgs.
                        ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.RoadShopAdvertCoolTimeSkip, _.MoneyChangeList);
                    });
                    
                }
                else if(_.Result == RoadShopResult.UnderflowCrystal)
                {
                    JobHelper.PushIf(underflowCrystalHandler, () =>
                    { underflowCrystalHandler.Do(); });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }

                JobHelper.PushIf(unLockFun, () =>
                { unLockFun.Do(); });
            }
        );
    }

    /// <summary>
    /// Requests the advert listing. On Ok the whole ack is handed to ApplyRoadShopAdItems instead
    /// of individual change lists. There is no callback parameter, so results reach callers only
    /// through that job.
    /// </summary>
    public static void SendRoadShopAdvertPaper()
    {
        var req = new RoadShopAdvertPaperReq();

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopAdvertPaperAck>(
            (a, context) =>
            {
                if (a.Result == RoadShopResult.Ok)
                {
                    JobHelper.Push(Jobs.ApplyRoadShopAdItems(a));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// Sets the shop notice to message. ackHandler defaults to null; when given, it receives the
    /// raw RoadShopResult on every outcome. A caller can thus react to specific failure codes while
    /// the warning job is still queued.
    /// </summary>
    public static void SendRoadShopNoticeModify(string message, Core.Action<RoadShopResult> ackHandler = null)
    {
        var req = new RoadShopNoticeModifyReq();
        req.Notice = message;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<RoadShopNoticeModifyAck>(
            (_, context) =>
            {
                if (_.Result == RoadShopResult.Ok)
                {
                    JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
                    JobHelper.Push(() =>
                    {
                        // The logged notice is the caller's message captured by the closure, not a
                        // value read back from the ack.
                        EventLogManager.Instance.OnRoadShopNoticeModify(message);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                JobHelper.PushIf(ackHandler, () =>
                {
                    ackHandler(_.Result);
                });
            }
        );
    }

    #endregion

    #region skill

    /// <summary>
    /// Upgrades one skill. On Ok, money, ticket and skill changes are combined and applied with
    /// ApplyAssets, which, unlike AcquireAssets here, takes no screen position. ackHandler receives
    /// the SkillResult on every outcome.
    /// </summary>
    public static void SendSkillLevelUpgrade(SkillType skillType, GOAction<SkillResult> ackHandler)
    {
        var req = new SkillLevelUpgradeReq();
        req.SkillType = skillType;

        var netJobContext = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        netJobContext.Ack<SkillLevelUpgradeAck>(
            (_, context) =>
            {
                if (_.Result == SkillResult.Ok)
                {
                    AssetArgs assetArgs = AssetArgs.New()
                        .Set(_.MoneyChangeList)
                        .Set(_.TicketChangeList)
                        .Set(_.SkillChangeList);

                    JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnSkillLevelUpgrade(assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }

                // A plain null check guards the handler here, where most other methods hand it to
                // PushIf. With a null handler nothing extra is queued.
                if (ackHandler != null)
                {
                    JobHelper.Push(() =>
                    {
                        ackHandler.Do(_.Result);
                    });
                }
            }
        );
    }
     
    /// <summary>
    /// Buys count units of item itemRef. Success acquires barn and ticket changes at Vector2.zero,
    /// then refreshes the laboratory action mark, then logs. ackHandler is pushed after either
    /// branch.
    /// </summary>
    public static void SendSkillTicketBuy(int itemRef, short count, GOAction ackHandler)
    {
        var req = new SkillTicketBuyReq();
        req.ItemRef = itemRef;
        req.ItemCount = count;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SkillTicketBuyAck>(
            (a, context) =>
            {
                if (a.Result == SkillResult.Ok)
                {
                    var assetArgs = AssetArgs.New()
                        .Set(a.BarnChangeList)
                        .Set(a.TicketChangeList);
                    JobHelper.Push(Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                    JobHelper.Push(() =>
                    {
                        // The laboratory controller is looked up when the job runs. The refresh is
                        // skipped when FindLaboratoryController returns null.
                        LaboratoryController ls = ManagerBase<BuildingManager>.Instance.FindLaboratoryController();
                        if(ls != null)
                        {
                            ls.UpdateActionMark();
                        }
                    });

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnSkillTicketBuy(assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
                JobHelper.Push(ackHandler);
            }
        );
    }

    #endregion

    #region Laboratory

    /// <summary>
    /// Places a laboratory of type LaboratoryRefID at pos facing dir. Money changes are applied
    /// before the laboratory change job is pushed, and ackHandler follows every result.
    /// </summary>
    public static void SendLaboratoryAdd(int LaboratoryRefID, GrPos pos, Direction dir, GOAction ackHandler)
    {
        var req = new LaboratoryAddReq();
        req.LaboratoryRef = LaboratoryRefID;
        req.Pos = pos;
        req.Direction = dir;
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<LaboratoryAddAck>(
            (a, context) =>
            {
                if (a.Result == LaboratoryResult.Ok)
                {
                    AssetArgs assetArgs = AssetArgs.New()
                        .Set(a.MoneyChangeList);                        
                    JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                    JobHelper.PushIf(a.LaboratoryChangeList, Jobs.ApplyLaboratoryChange(a.LaboratoryChangeList));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                
                JobHelper.Push(ackHandler);
            }
        );
    }

    /// <summary>
    /// Moves the laboratory. Only position and direction are sent, with no laboratory ID. On
    /// failure only a warning is queued, and there is no callback.
    /// </summary>
    public static void SendLaboratoryMove(GrPos pos, Direction dir)
    {
        var req = new LaboratoryMoveReq();
        req.Pos = pos;
        req.Direction = dir;
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<LaboratoryMoveAck>(
            (a, context) =>
            {
                if (a.Result == LaboratoryResult.Ok)
                {
                    JobHelper.PushIf(a.LaboratoryChangeList, Jobs.ApplyLaboratoryChange(a.LaboratoryChangeList));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// The request is sent with no fields set. Success applies the laboratory change list, and
    /// ackHandler is queued after either branch.
    /// </summary>
    public static void SendLaboratoryComplete(System.Int64 LaboratoryID, Core.Action ackHandler)
    {
        var req = new LaboratoryCompleteReq();

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<LaboratoryCompleteAck>(
            (a, context) =>
            {
                if (a.Result == LaboratoryResult.Ok)
                {
                    JobHelper.PushIf(a.LaboratoryChangeList, Jobs.ApplyLaboratoryChange(a.LaboratoryChangeList));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
                JobHelper.Push(ackHandler);
            }
        );
    }

    /// <summary>
    /// Finishes the laboratory at once for crystals, sending the caller-computed costCrystalSum. On
    /// UnderflowCrystal the shortage handler is queued and ackHandler is still queued after it, so
    /// both run in that order.
    /// </summary>
    public static void SendLaboratoryCompleteNow(int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler)
    {
        var req = new LaboratoryCompleteNowReq();
        req.CostCrystalSum = costCrystalSum;


        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<LaboratoryCompleteNowAck>(
            (a, context) =>
            {
                if (a.Result == LaboratoryResult.Ok)
                {
                    JobHelper.PushIf(a.LaboratoryChangeList, Jobs.ApplyLaboratoryChange(a.LaboratoryChangeList));
                    JobHelper.PushIf(a.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(a.MoneyChangeList));
                }
                else if(a.Result == LaboratoryResult.UnderflowCrystal)
                {
                    JobHelper.Push(underflowCrystalHandler);
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
                JobHelper.Push(ackHandler);
            }
        );
    }

    #endregion

    #region SpecialtyMaker

    /// <summary>
    /// Places a specialty maker. This group checks SpecialtyResult.Success rather than Ok. The ref
    /// ID goes both to the field-point job, as an extra argument the remove path omits, and to the
    /// log. nextFun follows every result.
    /// </summary>
    public static void SendSpecialtyMakerAdd(int specialtyMakerRefID, GrPos pos, Direction direction, GOAction nextFun)
    {
        var req = new SpecialtyMakerAddReq();
        req.SpecialtyRef = specialtyMakerRefID;
        req.Pos = pos;
        req.Direction = direction;

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SpecialtyMakerAddAck>(
            (a, context) =>
            {
                if (a.Result == SpecialtyResult.Success)
                {
                    AssetArgs assetArgs = AssetArgs.New().Set(a.SpecialtyChangeList);                        
                    JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                    JobHelper.PushIf(a.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));
                    JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList, specialtyMakerRefID));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerAdd(specialtyMakerRefID, assetArgs);
                    });                
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                
                JobHelper.Push(nextFun);
            }
        );
    }

    /// <summary>
    /// Removes maker number specialtyNo. Success applies specialty, maker and field-point changes.
    /// No callback is taken, so failure shows only as a warning.
    /// </summary>
    public static void SendSpecialtyMakerRemove(int specialtyNo)
    {
        // The maker record is fetched before the request is sent and captured by the log closure.
        // Its SpecialtyMakerRef ID is read from that reference when the log job runs, after the
        // ack's change jobs pushed ahead of it.
        var specialtyMaker = DataManager.Instance.GetSpecialtyMaker(specialtyNo);

        var req = new SpecialtyMakerRemoveReq();
        req.SpecialtyMakerNo = specialtyNo; 
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SpecialtyMakerRemoveAck>(
            (a, context) =>
            {
                if (a.Result == SpecialtyResult.Success)
                {
                    AssetArgs assetArgs = AssetArgs.New().Set(a.SpecialtyChangeList);                        
                    JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                    JobHelper.PushIf(a.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));
                    // Field-point changes are applied here without a maker ref ID, unlike the add
                    // path which passes one.
                    JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerRemove(specialtyMaker.SpecialtyMakerRef.ID, assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// Moves maker specialtyNo to pos facing direction. Success applies only the maker change list.
    /// </summary>
    public static void SendSpecialtyMakerMove(int specialtyNo, GrPos pos, Direction direction)
    {
        var req = new SpecialtyMakerMoveReq();
        req.SpecialtyMakerNo = specialtyNo; 
        req.Pos = pos;
        req.Direction = direction;
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SpecialtyMakerMoveAck>(
            (a, context) =>
            {
                if (a.Result == SpecialtyResult.Success)
                {
                    JobHelper.PushIf(a.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                    
            }
        );
    }

    /// <summary>
    /// Sets the hander target of maker specialtyNo to handerTarget. The flow matches the move:
    /// maker changes on success, a warning otherwise, and no callback.
    /// </summary>
    public static void SendSpecialtyMakerHanderTarget(int specialtyNo, SpecialtyMakerHanderTargetType handerTarget)
    {
        var req = new SpecialtyMakerHanderTargetReq();
        req.SpecialtyMakerNo = specialtyNo; 
        req.HanderTarget = handerTarget;
        
        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SpecialtyMakerHanderTargetAck>(
            (a, context) =>
            {
                if (a.Result == SpecialtyResult.Success)
                {
                    JobHelper.PushIf(a.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }                    
            }
        );
    }

    /// <summary>
    /// Hands in output from maker specialtyNo; specialtyRefID is used only for the log. On success,
    /// jobs are pushed in this order: money acquisition if non-empty, maker changes, hand info,
    /// quest changes, log. nextFun is optional and queued on every result.
    /// </summary>
    public static void SendSpecialtyMakerHand(int specialtyNo, int specialtyRefID, GOAction nextFun)
    {
        var req = new SpecialtyMakerHandReq();
        req.SpecialtyMakerNo = specialtyNo; 

        var ctx = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        ctx.Ack<SpecialtyMakerHandAck>(
            (_, context) =>
            {
                if (_.Result == SpecialtyResult.Success)
                {                    
                    AssetArgs assetArgs = AssetArgs.New()
                        .Set(_.MoneyChangeList);
                    // Given Vector3.zero, where the other acquisitions in this file pass a
                    // Vector2.
                    JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector3.zero, assetArgs, false));
                    JobHelper.PushIf(_.SpecialtyMakerChangeList, Jobs.ApplySpecialtyMakerChange(_.SpecialtyMakerChangeList));
                    // HandInfo is applied with a plain Push, not paired with a PushIf condition
                    // like the change lists around it.
                    JobHelper.Push(Jobs.ApplySpecialtyHandInfo(_.HandInfo));                    
                    JobHelper.PushIf(_.MainQuestChangeList, ()=> Jobs.ApplyQuestChanges(_.MainQuestChangeList));

                    JobHelper.Push(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerHand(specialtyRefID, assetArgs);
                    });
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                JobHelper.PushIf(nextFun, () =>
                { 
                    nextFun.Do();
                });
            }
        );
    }


    #endregion

     
}

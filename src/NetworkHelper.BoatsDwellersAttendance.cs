/*
 * Sends boat, dweller, dweller action, mission, order, ticket exchange and attendance requests to
 * the server through NetworkManager.SendToTS, and registers a typed Ack callback for each reply.
 * Every callback first checks the reply's Result code. On OK it turns the returned change lists
 * into jobs pushed through JobHelper: asset acquisition, state changes, mail, widget refreshes and
 * event-log entries. On other codes it pushes a warning job or a specific alert or handler. No
 * state is kept between calls; each method builds its request, and its lambda captures the
 * method's arguments for use when the reply arrives.
 */
using Core;
using QuavaRix;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public static partial class NetworkHelper
{
    #region BoatReward

    /// <summary>
    /// Asks the server to skip a boat reward's cooldown for crystals, sent as CostCrystal. The two
    /// continuations are split by outcome: nextFun is pushed only when the skip succeeds, and
    /// underflowCrystalHandler only on UnderflowMoney, so a caller can react differently to success
    /// and to lacking crystals.
    /// </summary>
    public static void SendBoatRewardCoolTimeSkip(int boatRefID, int crystal, GOAction nextFun, GOAction underflowCrystalHandler)
    {
        var req = new BoatRewardCoolTimeSkipReq
        {
            BoatRef = boatRefID,
            CostCrystal = crystal,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<BoatRewardCoolTimeSkipAck>((a, context) =>
        {
            // The three branches are exclusive, so on any code other than OK or UnderflowMoney
            // neither continuation is pushed and only the warning job is.
            if ((BoatResult)a.Result == BoatResult.OK)
            {
                // Only MoneyChangeList feeds the acquired assets here, and the acquisition job is
                // skipped when the resulting args are empty.
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));
                // The boat update is pushed after the currency job and before nextFun, so the
                // continuation sits behind the new boat state in the job sequence.
                JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
                JobHelper.PushIf(nextFun, () => nextFun.Do());
            }
            else if (a.Result == BoatResult.UnderflowMoney)
            {
                JobHelper.PushIf(underflowCrystalHandler, () => underflowCrystalHandler.Do());
            }
            else
            {
                // Any other result is reported by a warning job built from the enum name and the
                // whole ack, and no change list from the reply is applied.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Marks one box of a boat as needing help, addressed by boatRefID plus boxNo. Unlike the
    /// cooldown skip, nextFun is pushed after the if/else, so the continuation runs on failure as
    /// well as success and must not assume the request took effect.
    /// </summary>
    public static void SendBoatHelp(int boatRefID, short boxNo, GOAction nextFun)
    {
        var req = new BoatBoxNeedHelpReq
        {
            BoatRef = boatRefID,
            BoxNo = boxNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<BoatBoxNeedHelpAck>((a, context) =>
        {
            if ((BoatResult)a.Result == BoatResult.OK)
            {
                // Only the boat change list is read from this reply; no asset list is handled.
                JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Closes the help on one box and applies what the reply returns: fame, achievement progress,
    /// boat state, goal events and quest changes. As in SendBoatHelp, nextFun is pushed whatever
    /// the result.
    /// </summary>
    public static void SendBoatHelpConfirm(int boatRefID, short boxNo, GOAction nextFun)
    {
        var req = new BoatBoxHelpCloseReq
        {
            BoatRef = boatRefID,
            BoxNo = boxNo
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<BoatBoxHelpCloseAck>((a, context) =>
        {
            if ((BoatResult)a.Result == BoatResult.OK)
            {
                // Only the fame list becomes acquired assets here; the other lists in the reply
                // are progress changes, each with its own apply job.
                var assetArgs = AssetArgs.New().Set(a.FameChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));
                JobHelper.PushIf(a.AchievementChangeList, Jobs.ApplyAchievementChange(a.AchievementChangeList));
                JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
                JobHelper.PushIf(a.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(a.GoalItemEventChangeList));
                JobHelper.PushIf(a.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(a.GoalAchieveEventChangeList));
                // Side and main quest changes are wrapped in lambdas rather than passed as job
                // objects, and each has its own PushIf guard, so one list does not gate the other.
                JobHelper.PushIf(a.SideQuestChangeList, () => {
                    Jobs.ApplyQuestChanges(a.SideQuestChangeList);
                });
                JobHelper.PushIf(a.MainQuestChangeList, () => {
                    Jobs.ApplyQuestChanges(a.MainQuestChangeList);
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Sends a supply-help request for one box of one boat. The reply can carry six kinds of asset
    /// change (money, barn, silo, level, ticket, fame), which are merged into one AssetArgs so a
    /// single acquisition job covers them all, skipped only if IsEmpty reports the merged args
    /// empty.
    /// </summary>
    public static void SendBoatBoxHelpItem(int boatRefID, short boxNo, GOAction nextFun)
    {
        var req = new BoatBoxSupplyHelpReq
        {
            BoatRef = boatRefID,
            BoxNo = boxNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<BoatBoxSupplyHelpAck>((a, context) =>
        {
            if ((BoatResult)a.Result == BoatResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).Set(a.BarnChangeList).Set(a.SiloChangeList).Set(a.LevelChangeList).Set(a.TicketChangeList).Set(a.FameChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));
                JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            // nextFun is pushed on every result code: after the boat update on success, or after
            // the warning on failure.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    #endregion

    #region Dweller

    /// <summary>
    /// Adds the dweller given by dwellerRefID. It takes no continuation, so the outcome shows only
    /// through the jobs it pushes.
    /// </summary>
    public static void SendDwellerAdd(int dwellerRefID)
    {
        var req = new DwellerAddReq
        {
            DwellerRef = dwellerRefID,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerAddAck>((a, context) =>
        {
            if ((DwellerResult)a.Result == DwellerResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.TicketChangeList);
                // ApplyAssets is pushed with Push, not PushIf. Unlike the guarded AcquireAssets
                // pushes elsewhere, this job is queued even when the ticket list is empty.
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
                JobHelper.PushIf(a.DwellerChangeList, Jobs.ApplyDwellerChanges(a.DwellerChangeList));
                JobHelper.PushIf(a.DwellerMissionChangeList, Jobs.ApplyDwellerMissionChanges(a.DwellerMissionChangeList));
                // The log job receives the same AssetArgs instance built above, together with the
                // dwellerRefID captured from the argument rather than a value from the reply.
                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnDwellerAdd(dwellerRefID, assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Upgrades a dweller, sending groupID as DwellerGroupRef and dwellerRefID as DwellerRef.
    /// </summary>
    public static void SendDwellerUpgrade(int groupID, int dwellerRefID)
    {
        var req = new DwellerUpgradeReq
        {
            DwellerGroupRef = groupID,
            DwellerRef = dwellerRefID,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerUpgradeAck>((a, context) =>
        {
            if ((DwellerResult)a.Result == DwellerResult.OK)
            {
                JobHelper.PushIf(a.DwellerChangeList, Jobs.ApplyDwellerChanges(a.DwellerChangeList));
                JobHelper.PushIf(a.DwellerMissionChangeList, Jobs.ApplyDwellerMissionChanges(a.DwellerMissionChangeList));
                // Here ticket changes go through AcquireAssets and are skipped when empty, whereas
                // SendDwellerAdd applies them with ApplyAssets unconditionally.
                var assetArgs = AssetArgs.New().Set(a.TicketChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                // The refresh job is pushed after the change jobs. Each widget is looked up by its
                // string name and only fetched if IsWidgetActive reports it active, so a closed
                // widget is not touched. The strings must match the names the widgets are
                // registered under.
                JobHelper.Push(new Action(() =>
                    {
                        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"))
                            ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget").RefreshView();
                        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Order Widget"))
                            ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderWidget>("Dweller Order Widget").ResetDwellerOrderView();
                    }
                ));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnDwellerUpgrade(dwellerRefID, assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    #endregion

    #region DwellerAction

    /// <summary>
    /// Starts a dweller action. The first argument, named dwellerID, is sent as DwellerGroupRef;
    /// dwellerRefID is not sent and is used only for the event log.
    /// </summary>
    public static void SendDwellerActionRun(int dwellerID, int dwellerRefID)
    {
        var req = new DwellerActionRunReq
        {
            DwellerGroupRef = dwellerID,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerActionRunAck>((a, context) =>
        {
            // There are three outcomes. OK applies the action changes, refreshes the Dweller
            // Widget and logs. BadDwellerOrderState gets an Info alert keyed
            // Dweller_Order_CannotRun instead of the generic warning. Every other code gets the
            // warning.
            if ((DwellerActionResult)a.Result == DwellerActionResult.OK)
            {
                JobHelper.PushIf(a.DwellerActionChangeList, Jobs.ApplyDwellerActionChanges(a.DwellerActionChangeList));

                JobHelper.Push(new Action(() =>
                    {
                        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"))
                            ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget").RefreshView();
                    }
                ));

                // (int)a.Result is logged from inside the OK branch, so the logged value is always
                // the OK code.
                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnDwellerAction(dwellerRefID, (int)a.Result); }));
            }
            else if ((DwellerActionResult)a.Result == DwellerActionResult.BadDwellerOrderState)
            {
                JobHelper.Push(new Action(() => { ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Dweller_Order_CannotRun"); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Stops the action of a dweller group. nextFun defaults to null and refresh to true; passing
    /// refresh as false skips the Dweller Widget refresh job.
    /// </summary>
    public static void SendDwellerActionStop(int groupID, int dwellerRefID, GOAction nextFun = null, bool refresh = true)
    {
        var req = new DwellerActionStopReq
        {
            DwellerGroupRef = groupID,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerActionStopAck>((a, context) =>
        {
            if ((DwellerActionResult)a.Result == DwellerActionResult.OK)
            {
                JobHelper.PushIf(a.DwellerActionChangeList, Jobs.ApplyDwellerActionChanges(a.DwellerActionChangeList));
                // On success nextFun is pushed before the optional widget refresh, and on failure
                // it is not pushed at all. Work chained after a stop therefore continues only when
                // the stop succeeded.
                JobHelper.PushIf(nextFun, () => nextFun.Do());
                if (refresh)
                {
                    JobHelper.Push(new Action(() =>
                        {
                            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"))
                                ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget").RefreshView();
                        }
                    ));
                }
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Asks the server to raise the dweller action capacity. The request carries no fields, and
    /// only the action change list is read from the reply before the Dweller Widget is refreshed.
    /// </summary>
    public static void SendDwellerActionCapacityIncrease()
    {
        var req = new DwellerActionCapacityIncreaseReq
        {
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerActionCapacityIncreaseAck>((a, context) =>
        {
            if ((DwellerActionResult)a.Result == DwellerActionResult.OK)
            {
                JobHelper.PushIf(a.DwellerActionChangeList, Jobs.ApplyDwellerActionChanges(a.DwellerActionChangeList));

                JobHelper.Push(new Action(() =>
                    {
                        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget"))
                            ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget").RefreshView();
                    }
                ));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    #endregion

    #region DwellerMission

    /// <summary>
    /// Supplies count units to box boxNo of mission missionNo. stuffRefID is not part of the
    /// request and only reaches the event log. The two effect IDs are attached to the AssetArgs.
    /// </summary>
    public static void SendDwellerMissionBoxSupply(int missionNo, int boxNo, int stuffRefID, int count, GOAction nextFun, long coinFxId, long expFxId)
    {
        // boxNo and count are narrowed to short. In C#'s default unchecked context a value outside
        // −32768 to 32767 wraps, so 40000 becomes −25536, while the log call below still receives
        // the original ints.
        var req = new DwellerMissionBoxSupplyReq
        {
            MissionNo = missionNo,
            BoxNo = (short)boxNo,
            Count = (short)count,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerMissionBoxSupplyAck>((a, context) =>
            {
                if ((DwellerMissionResult)a.Result == DwellerMissionResult.OK)
                {
                    JobHelper.PushIf(a.DwellerMissionChangeList, Jobs.ApplyDwellerMissionChanges(a.DwellerMissionChangeList));

                    // Level, silo and barn changes are combined and tagged with the caller's
                    // expFxId and coinFxId, then pushed through ApplyAssets with no empty check.
                    var assetArgs = AssetArgs.New().Set(a.LevelChangeList).Set(a.SiloChangeList).Set(a.BarnChangeList).SetExpFxID(expFxId).SetCoinFxID(coinFxId);
                    JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                    // After the mission and asset jobs come the mission widget refresh, then
                    // nextFun, then the log entry, which gets the same assetArgs.
                    JobHelper.Push(new Action(() =>
                        {
                            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Mission Widget"))
                                ManagerBase<WidgetManager>.Instance.GetWidget<DwellerMissionWidget>("Dweller Mission Widget").RefreshView();
                        }
                    ));

                    JobHelper.PushIf(nextFun, () => nextFun.Do());

                    JobHelper.Push(new Action(() =>
                        {
                            ManagerBase<EventLogManager>.Instance.OnDwellerMissionBoxSupply(missionNo, boxNo, stuffRefID, count, assetArgs);
                        }
                    ));
                }
                else if ((DwellerMissionResult)a.Result == DwellerMissionResult.UnderflowStuff)
                {
                    // UnderflowStuff shows an Info alert keyed Alert_TryAgain instead of the
                    // generic warning. nextFun is pushed neither here nor in the warning case.
                    JobHelper.Push(new Action(() =>
                        {
                            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_TryAgain");
                        }
                    ));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    /// <summary>
    /// Closes a dweller mission by its number. The context returned by SendToTS is kept in a local,
    /// and the ack lambda names its own context parameter ct to keep the two apart.
    /// </summary>
    public static void SendDwellerMissionClose(int dwellerRefID, int missonNo)
    {
        var req = new DwellerMissionCloseReq
        {
            MissionNo = missonNo,
        };

        var context = ManagerBase<NetworkManager>.Instance.SendToTS(req);
        context.Ack<DwellerMissionCloseAck>((a, ct) =>
            {
                if ((DwellerMissionResult)a.Result == DwellerMissionResult.OK)
                {
                    // Cloth bag changes are acquired as assets and mail goes through AcquireMail,
                    // both with Vector2.zero as the position.
                    JobHelper.PushIf(a.DwellerMissionChangeList, Jobs.ApplyDwellerMissionChanges(a.DwellerMissionChangeList));
                    JobHelper.PushIf(a.ClothBagChangeList, Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(a.ClothBagChangeList), false));
                    JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(Vector2.zero, a.MailChangeList));
                    // The mission widget refresh is pushed last, after the mission, cloth bag and
                    // mail jobs.
                    JobHelper.Push(new Action(() =>
                        {
                            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Mission Widget"))
                                ManagerBase<WidgetManager>.Instance.GetWidget<DwellerMissionWidget>("Dweller Mission Widget").RefreshView();
                        }
                    ));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
                }
            }
        );
    }

    #endregion

    #region DwellerOrder

    /// <summary>
    /// Hands the items in itemList to the order of one dweller group; the list reference is placed
    /// into the request as given. nextFun is pushed on every result.
    /// </summary>
    public static void SendDwellerOrderSupply(int dwellerGroupRef, List<int> itemList, GOAction nextFun)
    {
        var req = new DwellerOrderSupplyReq
        {
            DwellerGroupRef = dwellerGroupRef,
            ItemList = itemList,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerOrderSupplyAck>((a, context) =>
        {
            if ((DwellerDwellerOrderResult)a.Result == DwellerDwellerOrderResult.OK)
            {
                JobHelper.PushIf(a.DwellerOrderChangeList, Jobs.ApplyDwellerOrderChanges(a.DwellerOrderChangeList));
                // Silo and barn changes go to AcquireAssets with Push, without an IsEmpty check.
                // The log job receives the raw BarnChangeList and SiloChangeList from the ack
                // rather than the combined args.
                JobHelper.Push(Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(a.SiloChangeList).Set(a.BarnChangeList), false));

                JobHelper.Push(new Action(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnDwellerOrderSupply(dwellerGroupRef, a.BarnChangeList, a.SiloChangeList);
                    }
                ));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Collects from the order of one dweller group. Six asset lists are merged into one AssetArgs,
    /// mail goes through AcquireMail, and order changes are pushed after the assets. nextFun
    /// follows on every result.
    /// </summary>
    public static void SendDwellerOrderCollect(int dwellerGroupRef, GOAction nextFun)
    {
        var req = new DwellerOrderCollectReq
        {
            DwellerGroupRef = dwellerGroupRef,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerOrderCollectAck>((a, context) =>
        {
            if ((DwellerDwellerOrderResult)a.Result == DwellerDwellerOrderResult.OK)
            {
                var assetArgs=AssetArgs.New()
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(Vector2.zero, a.MailChangeList));
                JobHelper.PushIf(a.DwellerOrderChangeList, Jobs.ApplyDwellerOrderChanges(a.DwellerOrderChangeList));

                JobHelper.Push(new Action(() =>
                    {
                        // The log receives the same combined args used for the acquisition job.
                        ManagerBase<EventLogManager>.Instance.OnDwellerOrderCollect(dwellerGroupRef, assetArgs);
                    }
                ));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Exchanges sourceTicketCount tickets of sourceTicketRef for tickets of targetTicketRef.
    /// position is handed to AcquireAssets, where the boat and dweller order handlers pass
    /// Vector2.zero.
    /// </summary>
    public static void SendDwellerTicketExchange(Vector2 position, int sourceTicketRef, int targetTicketRef, int sourceTicketCount, GOAction<DwellerResult> ackHandler = null)
    {
        var req = new DwellerTicketExchangeReq
        {
            SourceTicketRef = sourceTicketRef,
            TargetTicketRef = targetTicketRef,
            SourceTicketCount = sourceTicketCount,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerTicketExchangeAck>((a, context) =>
        {
            if ((DwellerResult)a.Result == DwellerResult.OK)
            {
                // The ticket change list feeds both the acquisition job and the log entry tagged
                // EventSources.DwellerTicketExchange.
                JobHelper.PushIf(a.TicketChangeList, Jobs.AcquireAssets(position, AssetArgs.New().Set(a.TicketChangeList), false));
                JobHelper.Push(new Action(() =>
                    {
                        ManagerBase<EventLogManager>.Instance.OnTicketChanged(EventSources.DwellerTicketExchange, a.TicketChangeList);
                    }
                ));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            // ackHandler is optional and defaults to null. It receives the raw result on every
            // outcome, after the warning on failure, so the caller can branch on the code itself.
            JobHelper.PushIf(ackHandler, () => ackHandler.Do(a.Result));
        });
    }

    /// <summary>
    /// Skips the wait on a dweller group's order for costCrystal crystals. The money change is
    /// pushed through ApplyAssets, even if empty, before the order changes, and nextFun is pushed
    /// whatever the result.
    /// </summary>
    public static void SendDwellerOrderTimeSkip(int dwellerGroupRef, int costCrystal, GOAction nextFun)
    {
        var req = new DwellerOrderTimeSkipReq
        {
            DwellerGroupRef = dwellerGroupRef,
            CostCrystal = costCrystal,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<DwellerOrderTimeSkipAck>((a, context) =>
        {
            if ((DwellerDwellerOrderResult)a.Result == DwellerDwellerOrderResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
                JobHelper.PushIf(a.DwellerOrderChangeList, Jobs.ApplyDwellerOrderChanges(a.DwellerOrderChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    #endregion


    #region Attendance

    /// <summary>
    /// Marks basic attendance for the given month and dayNo, both sent as shorts. position is
    /// passed to both AcquireAssets and AcquireMail so rewards and mail share one point.
    /// </summary>
    public static void SendAttendanceBasicAttend(short month, short dayNo, Vector2 position)
    {
        var req = new AttendanceBasicAttendReq
        {
            Month = month,
            DayNo = dayNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceBasicAttendAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                // The attendance change is pushed first. Then seven asset lists are merged into
                // one AssetArgs, then mail follows, then the log entry with that AssetArgs.
                JobHelper.PushIf(a.AttendanceBasicChangeList, Jobs.ApplyAttendanceChanges(a.AttendanceBasicChangeList));
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.BarnChangeList).
                    Set(a.SiloChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.ArtifactChangeList).
                    Set(a.TicketChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceBasicAttend(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Follows the same flow as SendAttendanceBasicAttend with the extra-attend request and ack,
    /// and logs through OnAttendanceBasicExtraAttend. The reply's attendance changes use the same
    /// ApplyAttendanceChanges job.
    /// </summary>
    public static void SendAttendanceBasicExtraAttend(short month, short dayNo, Vector2 position)
    {
        var req = new AttendanceBasicExtraAttendReq
        {
            Month = month,
            DayNo = dayNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceBasicExtraAttendAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                JobHelper.PushIf(a.AttendanceBasicChangeList, Jobs.ApplyAttendanceChanges(a.AttendanceBasicChangeList));
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.BarnChangeList).
                    Set(a.SiloChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.ArtifactChangeList).
                    Set(a.TicketChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceBasicExtraAttend(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 특정 AttendanceEvent 에 참여한다.
    public static void SendAttendanceEventAttend(Vector2 position, int eventId, short dayNo)
    {
        // The request names the event by AttendanceEventRef and the day by dayNo; unlike basic
        // attendance, no month is sent.
        var req = new AttendanceEventAttendReq
        {
            AttendanceEventRef = eventId,

            DayNo = dayNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceEventAttendAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.SiloChangeList).
                    Set(a.BarnChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.TicketChangeList).
                    Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                // The event change list is pushed after the assets and mail, the reverse of the
                // basic attendance handlers, which push the attendance change first.
                JobHelper.PushIf(a.AttendanceEventChangeList, Jobs.ApplyAttendanceEventChanges(a.AttendanceEventChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceEventAttend(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims the reward of one attendance event, identified only by eventId. The reply is handled
    /// like the event attend reply, with the same seven asset lists, mail and event changes, and a
    /// log entry through OnAttendanceEventReward.
    /// </summary>
    public static void SendAttendanceEventReward(Vector2 position, int eventId)
    {
        var req = new AttendanceEventRewardReq
        {
            AttendanceEventRef = eventId,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceEventRewardAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.SiloChangeList).
                    Set(a.BarnChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.TicketChangeList).
                    Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                JobHelper.PushIf(a.AttendanceEventChangeList, Jobs.ApplyAttendanceEventChanges(a.AttendanceEventChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceEventReward(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 귀환 이벤트에서 출석체크 한다.
    public static void SendAttendanceComebackEventAttend(Vector2 position, int eventId, short dayNo)
    {
        // Sends AttendanceComebackEventRef and dayNo. The handler mirrors the attendance event
        // one, but applies AttendanceComebackEventChangeList through
        // ApplyAttendanceComebackEventChanges.
        var req = new AttendanceComebackEventAttendReq
        {
            AttendanceComebackEventRef = eventId,

            DayNo = dayNo,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceComebackEventAttendAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.SiloChangeList).
                    Set(a.BarnChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.TicketChangeList).
                    Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                JobHelper.PushIf(a.AttendanceComebackEventChangeList, Jobs.ApplyAttendanceComebackEventChanges(a.AttendanceComebackEventChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceComebackEventAttend(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims the comeback event reward by eventId. As with every attendance call here, failure
    /// pushes only the warning job, and the caller passes no continuation.
    /// </summary>
    public static void SendAttendanceComebackEventReward(Vector2 position, int eventId)
    {
        var req = new AttendanceComebackEventRewardReq
        {
            AttendanceComebackEventRef = eventId,
        };

        ManagerBase<NetworkManager>.Instance.SendToTS(req).Ack<AttendanceComebackEventRewardAck>((a, context) =>
        {
            if ((AttendanceResult)a.Result == AttendanceResult.OK)
            {
                var assetArgs = AssetArgs.New().Set(a.MoneyChangeList).
                    Set(a.SiloChangeList).
                    Set(a.BarnChangeList).
                    Set(a.ClothBagChangeList).
                    Set(a.FurnitureChangeList).
                    Set(a.TicketChangeList).
                    Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                JobHelper.PushIf(a.AttendanceComebackEventChangeList, Jobs.ApplyAttendanceComebackEventChanges(a.AttendanceComebackEventChangeList));

                JobHelper.Push(new Action(() => { ManagerBase<EventLogManager>.Instance.OnAttendanceComebackEventReward(assetArgs); }));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    #endregion

}

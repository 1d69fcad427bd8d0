/*
 * Builds server requests for pond fishing, rose tickets and posies, main, side and event quests,
 * and time orders, and sends each with NetworkManager.SendToTS. An Ack callback is registered on
 * each send to read the reply's Result. On success the callback pushes JobHelper jobs that apply
 * or acquire the returned change lists and write an EventLogManager entry. Other results push a
 * warning job, except a few codes that are ignored or get their own local handling. Quest and time
 * order calls set a lock in QuestManager before sending. The lock is cleared, and isUpdated set,
 * only in a job pushed at the end of the Ack callback, after that reply's change jobs have been
 * pushed.
 */
using Core;
using QuavaRix;
using System;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class NetworkHelper
{
    /// <summary>
    /// Reports a caught fish. The playTimeMS argument goes straight into PlayTimeSec without
    /// conversion. lineTension is accepted but not put in the request. ticketRef defaults to 0 when
    /// the caller passes none.
    /// </summary>
    public static void SendPondFishingPlayEnd(int fishRef, int fishSize, int playTimeMS, short lineTension, int ticketRef = 0)
    {
        // The town ID is read when the request is sent and captured by the callback. The event log
        // therefore records the town that was current at send time, even if the town changes
        // before the reply arrives.
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;

        ManagerBase<NetworkManager>.Instance.SendToTS(new PondFishingPlayEndReq
        {
            FishRef = fishRef,
            FishSize = fishSize,
            PlayTimeSec = playTimeMS,
            PlayResult = PondFishingPlayResult.Catch,
            TicketRef = ticketRef
        })
        .Ack<PondFishingPlayEndAck>((a, context) =>
        {
            // The ticket change list is wrapped and applied before Result is checked. Any ticket
            // change the server returns is applied for every result code, including NotOpened and
            // BadPlayTime.
            AssetArgs assets = AssetArgs.New()
                .Set(a.TicketChangeList);

            JobHelper.Push(Jobs.ApplyAssets(assets));

            // Only an OK reply applies contest changes and logs the play. NotOpened and
            // BadPlayTime fall through with no warning. Every other non-OK code shows a warning
            // built from the enum name.
            if (a.Result == PondFishingContestResult.OK)
            {
                // The ApplyPondFishingContestChange job object is built here whether or not PushIf
                // queues it, because C# evaluates arguments before the call. The false flag is
                // passed to it unchanged.
                JobHelper.PushIf(a.PondFishingContestChangeList, Jobs.ApplyPondFishingContestChange(a.PondFishingContestChangeList, false));
                // The fourth argument 1 marks this play as a catch. The miss path passes 0 in the
                // same position, so the log can tell the two outcomes apart.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnPondFishingPlay(townID, fishRef, fishSize, 1, assets));
            }
            else if (a.Result != PondFishingContestResult.NotOpened && a.Result != PondFishingContestResult.BadPlayTime)
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Sends the same request type as SendPondFishingPlayEnd, but with PlayResult set to Miss. The
    /// reply is handled the same way, except that no contest change list is applied on OK.
    /// </summary>
    public static void SendPondFishingPlayMissed(int fishRef, int fishSize, int playTimeMS, short lineTension, int ticketRef = 0)
    {
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;

        ManagerBase<NetworkManager>.Instance.SendToTS(new PondFishingPlayEndReq
        {
            FishRef = fishRef,
            FishSize = fishSize,
            PlayTimeSec = playTimeMS,
            PlayResult = PondFishingPlayResult.Miss,
            TicketRef = ticketRef
        })
        .Ack<PondFishingPlayEndAck>((a, context) =>
        {
            // Tickets are applied before the Result check, just as on the catch path. Returned
            // ticket changes therefore land even when the reply is NotOpened or BadPlayTime.
            AssetArgs assets = AssetArgs.New()
                .Set(a.TicketChangeList);

            JobHelper.Push(Jobs.ApplyAssets(assets));

            if (a.Result == PondFishingContestResult.OK)
            {
                // The value 0 is the miss marker for OnPondFishingPlay. The catch path passes 1
                // here.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnPondFishingPlay(townID, fishRef, fishSize, 0, assets));
            }
            else if (a.Result != PondFishingContestResult.NotOpened && a.Result != PondFishingContestResult.BadPlayTime)
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Buys pond fishing tokens now for the given crystal cost. No local state is changed before
    /// the reply. All balance updates come from the change lists in the reply.
    /// </summary>
    public static void SendPondFishingTokenAdd(int crystals)
    {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new PondFishingTokenAddNowReq
        {
            CostCrystal = crystals
        });
        c.Ack<PondFishingTokenAddNowAck>((_, context) =>
        {
            if (_.Result == PondFishingContestResult.OK)
            {
                // Pond fishing changes are pushed before money changes. The money change log is
                // pushed last, and it receives the same MoneyChangeList that was applied.
                JobHelper.PushIf(_.PondFishingChangeList, Jobs.ApplyPondFishingChanges(_.PondFishingChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.PondFishingTokenAddNow, _.MoneyChangeList));
            }
            else
            {
                // Any non-OK result shows a warning here. The token path, unlike the play paths,
                // suppresses no result codes.
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Claims the fishing grade reward with a request that has no fields. position is used only as
    /// the first argument to AcquireAssets for the ticket reward.
    /// </summary>
    public static void SendPondFishingGradeReward(Vector2 position)
    {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new FishingGradeRewardCollectReq
        {
        });
        c.Ack<FishingGradeRewardCollectAck>((_, context) =>
        {
            // This reply uses FishingGradeResult, and it is compared against Success rather than
            // OK.
            if (_.Result == FishingGradeResult.Success)
            {
                JobHelper.PushIf(_.AvatarFishingChangeList, Jobs.ApplyFishingChanges(_.AvatarFishingChangeList));
                // The ticket list is wrapped in a fresh AssetArgs inside the argument. That
                // wrapper, and the AcquireAssets job, are created even when PushIf then skips the
                // push.
                JobHelper.PushIf(_.TicketChangeList, Jobs.AcquireAssets(position, AssetArgs.New().Set(_.TicketChangeList), false));
                // The ticket log is pushed whenever the result is Success, even if
                // TicketChangeList led PushIf to skip the acquire job above.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnTicketChanged(EventSources.PondFishingGradeReward, _.TicketChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

        });
    }

    /// <summary>
    /// Buys rose tickets from a shop entry. ackHandler is optional; when given, it receives the raw
    /// result code after the reply has been handled.
    /// </summary>
    public static void SendRoseTicketBuy(int roseTicketBuyRef, Core.Action<PosyResult> ackHandler = null)
    {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new RoseTicketBuyReq
        {
            RoseTicketShopRef = roseTicketBuyRef
        });
        c.Ack<RoseTicketBuyAck>((_, context) =>
        {
            if (_.Result == PosyResult.OK)
            {
                // Ticket and money changes go into one AssetArgs. A single AcquireAssets job then
                // handles both, at Vector2.zero.
                AssetArgs t = AssetArgs.New()
                    .Set(_.TicketChangeList)
                    .Set(_.MoneyChangeList);

                // Acquisition is skipped when both lists add nothing. The purchase is still logged
                // on the next line with the same, possibly empty, AssetArgs.
                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t, false));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRoseTicketBuy(t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // The handler is pushed for every result, OK or not, and after the acquire, log or
            // warning job. A caller waiting on it sees the outcome only once those jobs are queued
            // ahead of it.
            if (ackHandler != null)
            {
                JobHelper.Push(() => ackHandler(_.Result));
            }
        });
    }

    /// <summary>
    /// Sells rose tickets and then continues with nextFun. obj is dereferenced only inside the
    /// callback, so its Transform has to be non-null when the reply arrives.
    /// </summary>
    public static void SendRoseTicketSell(int ticketRef, int ticketCount, Transform obj, GOAction nextFun)
    {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(
            new RoseTicketSellReq
            {
                TicketRef = ticketRef,
                TicketCount = ticketCount
            });

        c.Ack<RoseTicketSellAck>((a, context) =>
        {
            if (a.Result == PosyResult.OK)
            {
                // Money goes before tickets in this wrapper, which is the reverse of the buy path.
                // Both lists go into the same single acquisition.
                AssetArgs t = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.TicketChangeList);

                // obj.localPosition is passed where the other calls pass Vector2.zero or
                // Vector3.zero.
                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(obj.localPosition, t, false));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRoseTicketSell(t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            // The continuation is pushed for every result code, so a failed sell still moves the
            // caller's flow forward. PushIf is keyed on nextFun itself.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Places a posy with the given ticket and position. The town ID is captured at send time for
    /// the log entry. ackHandler, if given, receives the result code for every reply.
    /// </summary>
    public static void SendPosyAdd(int ticketRef, int ticketCount, GrPos pos, Core.Action<PosyResult> ackHandler = null)
    {
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new PosyAddReq
        {
            TicketRef = ticketRef,
            TicketCount = ticketCount,
            Pos = pos
        });
        c.Ack<PosyAddAck>((_, context) =>
        {
            if (_.Result == PosyResult.OK)
            {
                // Ticket spending and fame gain share one acquisition job. This one passes
                // Vector3.zero where the other calls pass Vector2.zero.
                AssetArgs t = AssetArgs.New()
                    .Set(_.TicketChangeList)
                    .Set(_.FameChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector3.zero, t, false));
                // Posy changes are applied against GameManager.CurrentTownScenePhase as read when
                // this line runs inside the callback, not as it was at send time.
                JobHelper.PushIf(_.PosyChangeList, Jobs.ApplyPosyChange(GameManager.CurrentTownScenePhase, _.PosyChangeList));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnPosyAdd(townID, _.PosyChangeList, t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // As in SendRoseTicketBuy, the handler is pushed last and for every result code.
            if (ackHandler != null)
            {
                JobHelper.Push(() => ackHandler(_.Result));
            }
        });
    }

    /// <summary>
    /// Asks the server for a posy's contents and, when the reply is OK, shows it in the gift
    /// widget.
    /// </summary>
    public static void SendPosyRead(int posyNo)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(
            new PosyReadReq
            {
                PosyNo = posyNo
            })
            .Ack<PosyReadAck>((_, context) =>
            {
                if (_.Result == PosyResult.OK)
                {
                    // The widget is opened only when the reply holds a PosyDetail. Its callback
                    // puts the view into read mode using the posyNo captured from the call and the
                    // detail from the reply.
                    JobHelper.PushIf(_.PosyDetail, () => ManagerBase<UIManager>.Instance.ChangeToGUIView<RoseGiftWidget>("Rose Gift Widget", GUIViewOption.Default, _2 => _2.SetReadMode(posyNo, _.PosyDetail)));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
            });
    }

    /// <summary>
    /// Collects the items attached to a posy. senderID is not used in the request or the callback.
    /// nextFun is pushed after the reply whatever the result.
    /// </summary>
    public static void SendPosyCollect(int posyNo, long senderID, GOAction nextFun)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new PosyItemCollectReq
        {
            PosyNo = posyNo
        })
        .Ack<PosyItemCollectAck>((a, context) =>
        {
            if (a.Result == PosyResult.OK)
            {
                // The posy change is pushed before the rewards are acquired. The posy state is
                // therefore queued ahead of the money, fame and ticket acquisition.
                JobHelper.PushIf(a.PosyChangeList, Jobs.ApplyPosyChange(GameManager.CurrentTownScenePhase, a.PosyChangeList));

                AssetArgs t1 = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.FameChangeList)
                    .Set(a.TicketChangeList);

                JobHelper.PushIf(!t1.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t1, false));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Accepts a main quest. MainQuestData.isLock is set right away, before the send. It is cleared
    /// only by the final job inside the Ack callback, so with no reply it stays set.
    /// </summary>
    public static void SendMainQuestAccept(int questRefID)
    {
        ManagerBase<QuestManager>.Instance.MainQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new MainQuestAcceptReq
        {
            MainQuestRef = questRefID
        });
        c.Ack<MainQuestAcceptAck>((_, context) =>
        {
            if (_.Result == MainQuestResult.OK)
            {
                // The lambda wrapper delays the ApplyQuestChanges call until the job runs, which
                // is unlike the eager job objects used in the fishing methods. The true flag is
                // passed unchanged.
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, true));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // The unlock job is pushed after the change or warning job and runs for every result.
            // Setting isUpdated marks QuestManager data as changed even on failure.
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.MainQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Closes a main quest and claims its rewards. The lock follows the same pattern as
    /// SendMainQuestAccept. ackHandler takes no result and is pushed for every reply.
    /// </summary>
    public static void SendMainQuestClose(int refID, Core.Action ackHandler = null)
    {
        ManagerBase<QuestManager>.Instance.MainQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new MainQuestCloseReq
        {
            MainQuestRef = refID
        });
        c.Ack<MainQuestCloseAck>((_, context) =>
        {
            if (_.Result == MainQuestResult.OK)
            {
                // Level, money, silo, barn, cloth bag, furniture, ticket and artifact changes are
                // merged into one AssetArgs. A single AcquireAssets job then handles them, with
                // the third argument true.
                AssetArgs t = AssetArgs.New()
                    .Set(_.LevelChangeList)
                    .Set(_.MoneyChangeList)
                    .Set(_.SiloChangeList)
                    .Set(_.BarnChangeList)
                    .Set(_.ClothBagChangeList)
                    .Set(_.FurnitureChangeList)
                    .Set(_.TicketChangeList)
                    .Set(_.ArtifactChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t, true));
                // Mail rewards go through their own AcquireMail job, which is pushed after the
                // asset acquisition.
                JobHelper.PushIf(_.MailChangeList, Jobs.AcquireMail(Vector2.zero, _.MailChangeList));

                // OnMainQuestClosed runs directly in the callback, not as a pushed job. It
                // therefore runs as soon as the reply is handled, ahead of the queued jobs.
                ManagerBase<QuestManager>.Instance.OnMainQuestClosed(refID);
                // The quest changes are applied with false here, whereas accept, talk and supply
                // pass true.
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMainQuestClose(t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.MainQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });

            if (ackHandler != null)
            {
                JobHelper.Push(() => ackHandler());
            }
        });
    }

    /// <summary>
    /// Same lock and reply handling as SendMainQuestAccept, applied to SideQuestData and
    /// SideQuestResult.
    /// </summary>
    public static void SendSideQuestAccept(int questRefID)
    {
        ManagerBase<QuestManager>.Instance.SideQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new SideQuestAcceptReq
        {
            SideQuestRef = questRefID
        });
        c.Ack<SideQuestAcceptAck>((_, context) =>
        {
            if (_.Result == SideQuestResult.OK)
            {
                JobHelper.PushIf(_.SideQuestChangeList, () => Jobs.ApplyQuestChanges(_.SideQuestChangeList, true));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.SideQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Same close flow as SendMainQuestClose, but the reward wrapper holds only level and money
    /// changes, and it has no mail or event log step.
    /// </summary>
    public static void SendSideQuestClose(int refID, Core.Action ackHandler = null)
    {
        ManagerBase<QuestManager>.Instance.SideQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new SideQuestCloseReq
        {
            SideQuestRef = refID
        });
        c.Ack<SideQuestCloseAck>((_, context) =>
        {
            if (_.Result == SideQuestResult.OK)
            {
                AssetArgs t = AssetArgs.New()
                    .Set(_.LevelChangeList)
                    .Set(_.MoneyChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t, true));

                // As on the main quest path, OnSideQuestClosed runs directly in the callback,
                // while the change application is pushed as a job.
                ManagerBase<QuestManager>.Instance.OnSideQuestClosed(refID);
                JobHelper.PushIf(_.SideQuestChangeList, () => Jobs.ApplyQuestChanges(_.SideQuestChangeList, false));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.SideQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });

            if (ackHandler != null)
            {
                JobHelper.Push(() => ackHandler());
            }
        });
    }

    /// <summary>
    /// Requests the current event quest state and applies the returned changes. No quest lock is
    /// taken, so it can run alongside the other quest calls.
    /// </summary>
    public static void SendEventQuestSync()
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new EventQuestSyncReq())
        .Ack<EventQuestSyncAck>((_, context) =>
        {
            if (_.Result == EventQuestResult.OK)
            {
                JobHelper.PushIf(_.EventQuestChangeList, () => Jobs.ApplyQuestChanges(_.EventQuestChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Event quests are locked per quest with LockQuest(questId), not with a data-wide flag. The
    /// same questId is unlocked in the final job whatever the result.
    /// </summary>
    public static void SendEventQuestAccept(int questId)
    {
        ManagerBase<QuestManager>.Instance.LockQuest(questId);

        ManagerBase<NetworkManager>.Instance.SendToTS(
            new EventQuestAcceptReq
            {
                EventQuestRef = questId
            })
            .Ack<EventQuestAcceptAck>((_, context) =>
            {
                if (_.Result == EventQuestResult.OK)
                {
                    JobHelper.PushIf(_.EventQuestChangeList, () => Jobs.ApplyQuestChanges(_.EventQuestChangeList));
                }
                else if (_.Result == EventQuestResult.EventQuestTimeUp)
                {
                    JobHelper.Push(() => ManagerBase<QuestManager>.Instance.EventQuestRemove(questId));
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }
                JobHelper.Push(() =>
                {
                    ManagerBase<QuestManager>.Instance.UnlockQuest(questId);
                    ManagerBase<QuestManager>.Instance.isUpdated = true;
                });
            });
    }

    /// <summary>
    /// Closes an event quest. Its reward wrapper holds the same lists as the main quest close plus
    /// fame. OnEventQuestClosed is pushed as a job here, while the main quest path calls its
    /// equivalent directly.
    /// </summary>
    public static void SendEventQuestClose(int questRefId)
    {
        ManagerBase<QuestManager>.Instance.LockQuest(questRefId);
        ManagerBase<NetworkManager>.Instance.SendToTS(new EventQuestCloseReq
        {
            EventQuestRef = questRefId
        })
        .Ack<EventQuestCloseAck>((a, context) =>
        {
            if (a.Result == EventQuestResult.OK)
            {
                AssetArgs t = AssetArgs.New()
                    .Set(a.LevelChangeList)
                    .Set(a.MoneyChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList)
                    .Set(a.FameChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t, true));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(Vector2.zero, a.MailChangeList));

                JobHelper.Push(() => ManagerBase<QuestManager>.Instance.OnEventQuestClosed(questRefId));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnEventQuestClose(t));
            }
            else if (a.Result == EventQuestResult.EventQuestTimeUp)
            {
                JobHelper.Push(() => ManagerBase<QuestManager>.Instance.EventQuestRemove(questRefId));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.UnlockQuest(questRefId);
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Delivers goods for a main quest NPC order. It takes the main quest lock and clears it in the
    /// final job, as in SendMainQuestAccept.
    /// </summary>
    public static void SendMainQuestNpcOrderSupply(int npcRef, int questRef)
    {
        ManagerBase<QuestManager>.Instance.MainQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new MainQuestFixedNpcOrderSupplyReq
        {
            CloseNpcRef = npcRef,
            MainQuestRef = questRef
        });
        c.Ack<MainQuestFixedNpcOrderSupplyAck>((_, context) =>
        {
            if (_.Result == MainQuestResult.OK)
            {
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, true));
                // Silo and barn changes are wrapped here and applied with ApplyAssets, not
                // AcquireAssets. This is the only main quest call whose assets take that route.
                AssetArgs t = AssetArgs.New()
                    .Set(_.SiloChangeList)
                    .Set(_.BarnChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.ApplyAssets(t));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMainQuestFixedNpcOrderSupply(t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.MainQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Event quest counterpart of SendMainQuestNpcOrderSupply. It takes a per-quest lock and passes
    /// no flag to ApplyQuestChanges.
    /// </summary>
    public static void SendEventQuestNpcOrderSupply(int npcRef, int questId)
    {
        ManagerBase<QuestManager>.Instance.LockQuest(questId);

        ManagerBase<NetworkManager>.Instance.SendToTS(new EventQuestNpcOrderSupplyReq
        {
            CloseNpcRef = npcRef,
            EventQuestRef = questId
        })
        .Ack<EventQuestNpcOrderSupplyAck>((_, context) =>
        {
            if (_.Result == EventQuestResult.OK)
            {
                JobHelper.PushIf(_.EventQuestChangeList, () => Jobs.ApplyQuestChanges(_.EventQuestChangeList));
                AssetArgs t = AssetArgs.New()
                    .Set(_.SiloChangeList)
                    .Set(_.BarnChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.ApplyAssets(t));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnEventQuestNpcOrderSupply(t));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.UnlockQuest(questId);
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Reports talking to an NPC for a main quest step. The lock is cleared in the final job for
    /// every result.
    /// </summary>
    public static void MainQuestSendNpcTalk(int npcRef, int questRef)
    {
        ManagerBase<QuestManager>.Instance.MainQuestData.isLock = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new MainQuestNpcTalkReq
        {
            MainQuestRef = questRef,
            NpcRef = npcRef
        });
        c.Ack<MainQuestNpcTalkAck>((_, context) =>
        {
            if (_.Result == MainQuestResult.OK)
            {
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, true));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.MainQuestData.isLock = false;
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Asks the server to remove an event quest, using the per-quest lock.
    /// </summary>
    public static void SendEventQuestRemove(int questId)
    {
        ManagerBase<QuestManager>.Instance.LockQuest(questId);
        ManagerBase<NetworkManager>.Instance.SendToTS(new EventQuestRemoveReq
        {
            EventQuestRef = questId
        })
        .Ack<EventQuestRemoveAck>((_, context) =>
        {
            if (_.Result == EventQuestResult.OK)
            {
                JobHelper.PushIf(_.EventQuestChangeList, () => Jobs.ApplyQuestChanges(_.EventQuestChangeList));
            }
            else if (_.Result != EventQuestResult.EventQuestTimeUp && _.Result != EventQuestResult.BadEventQuestRef && _.Result != EventQuestResult.BadEventQuestState)
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.UnlockQuest(questId);
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }

    /// <summary>
    /// Asks for a new time order. No lock is taken before sending.
    /// </summary>
    public static void SendTimeOrderAdd()
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new TimeOrderAddReq())
        .Ack<TimeOrderAddAck>((_, context) =>
        {
            if (_.Result == TimeOrderResult.OK)
            {
                // On OK the job is pushed with Push, not PushIf, so ApplyTimeOrderChanges is
                // queued even when TimeOrderChangeList holds nothing.
                JobHelper.Push(() => Jobs.ApplyTimeOrderChanges(_.TimeOrderChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Time orders are locked per ref through LockTimeOrder and unlocked in the final job for every
    /// result.
    /// </summary>
    public static void SendTimeOrderAccept(int questRefID)
    {
        ManagerBase<QuestManager>.Instance.LockTimeOrder(questRefID);

        ManagerBase<NetworkManager>.Instance.SendToTS(
            new TimeOrderAcceptReq
            {
                TimeOrderRef = questRefID
            })
            .Ack<TimeOrderAcceptAck>((_, context) =>
            {
                if (_.Result == TimeOrderResult.OK)
                {
                    JobHelper.Push(() => Jobs.ApplyTimeOrderChanges(_.TimeOrderChangeList));
                }
                else if (_.Result == QuavaRix.TimeOrderResult.AlreadyExpired)
                {
                    JobHelper.Push(() => ManagerBase<QuestManager>.Instance.UpdateTimeOrder());
                }
                else
                {
                    JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                }

                JobHelper.Push(() =>
                {
                    ManagerBase<QuestManager>.Instance.UnlockTimeOrder(questRefID);
                    ManagerBase<QuestManager>.Instance.isUpdated = true;
                });
            });
    }

    /// <summary>
    /// Closes a time order. Cloth bag, furniture and fame changes are acquired together, mail is
    /// acquired separately, and then the time order changes are applied.
    /// </summary>
    public static void SendTimeOrderClose(int questRefId)
    {
        ManagerBase<QuestManager>.Instance.LockTimeOrder(questRefId);
        ManagerBase<NetworkManager>.Instance.SendToTS(new TimeOrderCloseReq
        {
            TimeOrderRef = questRefId
        })
        .Ack<TimeOrderCloseAck>((_, context) =>
        {
            if (_.Result == TimeOrderResult.OK)
            {
                AssetArgs t = AssetArgs.New()
                    .Set(_.ClothBagChangeList)
                    .Set(_.FurnitureChangeList)
                    .Set(_.FameChangeList);

                JobHelper.PushIf(!t.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, t, true));
                JobHelper.PushIf(_.MailChangeList, Jobs.AcquireMail(Vector2.zero, _.MailChangeList));

                JobHelper.Push(() => Jobs.ApplyTimeOrderChanges(_.TimeOrderChangeList));
            }
            else if (_.Result == QuavaRix.TimeOrderResult.AlreadyExpired)
            {
                JobHelper.Push(() => ManagerBase<QuestManager>.Instance.UpdateTimeOrder());
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            JobHelper.Push(() =>
            {
                ManagerBase<QuestManager>.Instance.UnlockTimeOrder(questRefId);
                ManagerBase<QuestManager>.Instance.isUpdated = true;
            });
        });
    }
}

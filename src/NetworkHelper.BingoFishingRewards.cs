/*
 * Sends player actions to the server and applies the replies for bingo, shellfish, animals,
 * fishing, gacha, mail, adverts, achievements, coupons, the town name, tickets, random boxes,
 * market review rewards, avatar preferences, the ticket shop and aquariums. Each method fills a
 * request object, sends it with NetworkManager.SendToTS, and attaches a typed acknowledgement
 * callback to the returned NetJobContext. On a success result the callback pushes jobs that apply
 * the server's change lists, often gathering money, barn, silo and similar lists into one
 * AssetArgs that feeds both the apply job and an EventLogManager call. Any other result pushes a
 * warning built from the result's enum name. Some methods also push a caller continuation outside
 * the result check, so it runs on every outcome.
 */
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using AvatarPreference = QuavaRix.AvatarPreference;

public static partial class NetworkHelper
{
    /// <summary>
    /// Collects a completed bingo line. The three FX ids are not sent; they only steer the reward
    /// effects on the client.
    /// </summary>
    public static void SendBingoLineCollect(short lineNo, long coinFxID, long crystalFxID, long stuffFxID)
    {
        BingoLineCollectReq payload = new BingoLineCollectReq();
        payload.LineNo = lineNo;
        // In the PushIf calls below, the job argument, such as
        // Jobs.ApplyBingoChange(a.BingoChangeList), is built before PushIf runs; only the push
        // depends on the first argument. The lambda forms used elsewhere delay the call itself.
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<BingoLineCollectAck>((BingoLineCollectAck a, NetJobContext context) =>
        {
            if (a.Result == BingoResult.Success)
            {
                JobHelper.PushIf(a.BingoChangeList, Jobs.ApplyBingoChange(a.BingoChangeList));

                // The same stuffFxID is used for both barn and silo effects, so items reaching
                // either storage share one effect.
                AssetArgs assetArgs = AssetArgs.New()
                        .Set(a.MoneyChangeList)
                        .Set(a.BarnChangeList)
                        .Set(a.SiloChangeList)
                        .Set(a.TicketChangeList)
                        .SetCoinFxID(coinFxID)
                        .SetCrystalFxID(crystalFxID)
                        .SetBarnFxID(stuffFxID)
                        .SetSiloFxID(stuffFxID);
                // The apply job is pushed only when some change list produced content; the event
                // log below still gets the same AssetArgs, even when it is empty.
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
                // The lambda captures lineNo and assetArgs, so the log runs later with the values
                // from this reply.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnBingoLineCollect(lineNo, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Asks the server to open the bingo board and applies any returned bingo changes. nextFun is
    /// optional, and when given it runs whether the request succeeded or failed.
    /// </summary>
    public static void SendBingoOpen(GOAction nextFun = null)
    {
        BingoOpenReq payload = new BingoOpenReq();
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<BingoOpenAck>((BingoOpenAck a, NetJobContext context) =>
        {
            if (a.Result == BingoResult.Success)
            {
                JobHelper.PushIf(a.BingoChangeList, Jobs.ApplyBingoChange(a.BingoChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // This sits outside the result check, so a caller waiting on nextFun is not left stuck
            // after a failure.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Collects the listed shellfish. The raw acknowledgement goes to ackHandler after the result
    /// handling, so the caller can read it on any outcome.
    /// </summary>
    public static void SendShellfishCollect(List<int> shellfishNoList, Action<ShellfishCollectAck> ackHandler)
    {
        ShellfishCollectReq payload = new ShellfishCollectReq();
        payload.ShellfishNoList = shellfishNoList;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<ShellfishCollectAck>((ShellfishCollectAck _, NetJobContext context) =>
        {
            if (_.Result == ShellfishResult.Success)
            {
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                // The quest job is wrapped in a lambda, so ApplyQuestChanges is called only when
                // the job runs. The bingo and achievement jobs next to it are built right away.
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
            }
            else if (_.Result == ShellfishResult.OverflowStorage)
            {
                JobHelper.Push(() => ManagerBase<UIManager>.Instance.StorageFull(StuffType.Barn));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // Pushed for every result, including OverflowStorage and other failures.
            JobHelper.PushIf(ackHandler, () => ackHandler(_));
        });
    }

    /// <summary>
    /// Collects from an animal. position is not sent; on success it places the reward pickup effect
    /// in the field.
    /// </summary>
    public static void SendAnimalKick(long animalId, Vector3 position)
    {
        AnimalCollectReq payload = new AnimalCollectReq();
        // AnimalNo is an int, so the long id is narrowed here. The event log later reads this same
        // narrowed value back from the payload.
        payload.AnimalNo = (int)animalId;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AnimalCollectAck>((AnimalCollectAck _, NetJobContext context) =>
        {
            if (_.Result == AnimalResult.Success)
            {
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

                AssetArgs assetArgs = AssetArgs.New()
                        .Set(_.MoneyChangeList)
                        .Set(_.SiloChangeList)
                        .Set(_.BarnChangeList);
                // Rewards are shown through a field acquisition at the animal's position rather
                // than ApplyAssets, and this job is pushed even when assetArgs is empty.
                JobHelper.Push(Jobs.AcquireAssetsInField(position, 1.0f, assetArgs, true));

                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.PushIf(_.AnimalChangeList, Jobs.ApplyAnimalChange(_.AnimalChangeList));
                // Logs with payload.AnimalNo, the request field captured by the closure, not the
                // original long animalId.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAnimalKick(payload.AnimalNo, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Plays a fishing attempt with a float ref and habitat. ackHandler runs only on success;
    /// errorHandler, which defaults to null, is pushed only on failure, ahead of the warning.
    /// </summary>
    public static void SendFishing(int fishingFloatRefID, QuavaRix.Blueprint.FishHabitat habitat, Core.Action ackHandler, Core.Action errorHandler = null)
    {
        // The town id is read before the request goes out and is captured for the event log, so
        // the log uses the town that was current when the cast was sent.
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;

        // Both guidebook "new" flags are cleared before sending and are not restored on failure.
        // Any new fish or record has to come back through FishBookChangeList.
        ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebookNewFish = false;
        ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebookNewRecord = false;

        FishingReq payload = new FishingReq();
        payload.FishingFloatRef = fishingFloatRefID;
        payload.Habitat = habitat;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<FishingAck>((FishingAck _, NetJobContext context) =>
        {
            if (_.Result == FishResult.Success)
            {
                // Only barn changes come from fishing, so only they go into the asset bundle.
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(_.BarnChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(_.FishKeepnetChangeList, Jobs.ApplyKeepnetChange(_.FishKeepnetChangeList));
                JobHelper.PushIf(_.FishBookChangeList, Jobs.ApplyFishGuideBookChange(_.FishBookChangeList));

                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));

                // Fishing state changes are applied after the rewards, keepnet, guidebook, bingo,
                // quest and achievement changes are pushed, and before ackHandler.
                JobHelper.PushIf(_.AvatarFishingChangeList, Jobs.ApplyFishingChanges(_.AvatarFishingChangeList));

                // ackHandler is pushed after all the apply jobs, so it is queued behind the data
                // updates from this reply.
                JobHelper.Push(ackHandler);

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnFishingPlay(townID, fishingFloatRefID, assetArgs));
            }
            else
            {
                JobHelper.Push(errorHandler);
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Fillets a fish of the given ref, grade and size. rewardCount is not sent and is used only
    /// for the event log.
    /// </summary>
    public static void SendFishFillet(int fishRefID, short grade, int size, int rewardCount)
    {
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;

        FishFilletReq payload = new FishFilletReq();
        payload.FishRef = fishRefID;
        payload.FishSize = size;
        payload.Grade = grade;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<FishFilletAck>((FishFilletAck a, NetJobContext context) =>
        {
            if (a.Result == FishResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList);
                // Fillet output can land in silo or barn, so both lists are bundled.
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(a.FishKeepnetChangeList, Jobs.ApplyKeepnetChange(a.FishKeepnetChangeList));
                JobHelper.PushIf(a.AchievementChangeList, Jobs.ApplyAchievementChange(a.AchievementChangeList));

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnFishingFillet(townID, fishRefID, grade, rewardCount, assetArgs));
            }
            else if (a.Result == FishResult.OverflowStorage)
            {
                JobHelper.Push(() => ManagerBase<UIManager>.Instance.StorageFull(StuffType.Barn));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Asks the server to renew the gacha and applies the returned gacha changes. Nothing else is
    /// updated here.
    /// </summary>
    public static void SendGachaRenew()
    {
        GachaRenewReq payload = new GachaRenewReq();
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<GachaRenewAck>((GachaRenewAck a, NetJobContext context) =>
        {
            if (a.Result == GachaResult.Success)
            {
                JobHelper.PushIf(a.GachaChangeList, Jobs.ApplyGachaChange(a.GachaChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Runs one gacha pick. Unlike the other methods, it uses AckAsJob with an untyped payload that
    /// is cast to GachaPickAck.
    /// </summary>
    public static void SendGachaStart(GOAction<GachaPickAck> ackHandler)
    {
        GachaPickReq request = new GachaPickReq();
        ManagerBase<NetworkManager>.Instance.SendToTS(request).AckAsJob((object payload, NetJobContext context) =>
        {
            GachaPickAck po = (GachaPickAck)payload;
            if (po.Result == GachaResult.Success)
            {
                // PickCount and the picked box's state are written straight onto the cached avatar
                // Gacha inside the callback, not through a pushed job. So they are already updated
                // before any job pushed below runs.
                Gacha gacha = ManagerBase<DataManager>.Instance.GetMyAvatar().Gacha;
                gacha.PickCount = po.PickCount;
                // The box is matched by BoxNo; only the first match from List.Find gets the new
                // state.
                gacha.BoxList.Find(obj => (obj.BoxNo == po.BoxNo)).BoxState = po.BoxState;

                JobHelper.PushIf(po.AchievementChangeList, Jobs.ApplyAchievementChange(po.AchievementChangeList));
                JobHelper.PushIf(po.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(po.GoalItemEventChangeList));
                JobHelper.PushIf(po.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(po.GoalAchieveEventChangeList));

                // ackHandler gets the whole acknowledgement, so it can read the pick result
                // itself.
                JobHelper.Push(() => ackHandler.Do(po));
            }
            else
            {
                // The UI is returned to its basic state right away in the callback; only the
                // warning is pushed as a job.
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                JobHelper.Push(Jobs.WarningMessage(po.Result.ToString(), po));
            }
        });
    }

    /// <summary>
    /// Marks mails as read and claims their attachments. Eight kinds of asset change lists are
    /// bundled because a mail can carry any of them.
    /// </summary>
    public static void SendMailRead(List<int> mailIdList)
    {
        MailReadReq payload = new MailReadReq();
        payload.MailNoList = mailIdList;
        // The context is held in a local before Ack is attached; the effect is the same as the
        // chained form used elsewhere.
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(payload);
        c.Ack<MailReadAck>((MailReadAck a, NetJobContext context) =>
        {
            if (a.Result == MailResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.SpecialtyChangeList)
                    .Set(a.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
                // Mail state changes are pushed after the asset job, so attachments are applied
                // before the mail list is updated.
                JobHelper.PushIf(a.MailChangeList, Jobs.ApplyMailChange(a.MailChangeList));

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMailRead(assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims the reward for a watched advert. The money reward is shown with an acquisition effect
    /// at Vector2.zero instead of an on-screen position.
    /// </summary>
    public static void SendAdvertRewardCollect(int advertRefID)
    {
        AdvertRewardCollectReq payload = new AdvertRewardCollectReq();
        payload.AdvertRef = advertRefID;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AdvertRewardCollectAck>((AdvertRewardCollectAck a, NetJobContext context) =>
        {
            if (a.Result == AdvertResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    ;
                JobHelper.Push(Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                JobHelper.PushIf(a.AdvertChangeList, Jobs.ApplyAdvertChange(a.AdvertChangeList));

                // true marks a completed reward collection. SendAdvertAbandon and
                // SendAvdvertFailRewardCollect log through the same call with false.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAdvertRewardCollect(advertRefID, true, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Abandons an advert. No assets are involved, so only advert state is updated.
    /// </summary>
    public static void SendAdvertAbandon(int advertRefID)
    {
        AdvertAbandonReq payload = new AdvertAbandonReq();
        payload.AdvertRef = advertRefID;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AdvertAbandonAck>((AdvertAbandonAck a, NetJobContext context) =>
        {
            if (a.Result == AdvertResult.Success)
            {
                JobHelper.PushIf(a.AdvertChangeList, Jobs.ApplyAdvertChange(a.AdvertChangeList));

                // Logged as a reward collection with false and no asset arguments, so abandoning
                // shares the collection log event.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAdvertRewardCollect(advertRefID, false));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims the reward given when an advert did not finish. It pays money like a normal
    /// collection but logs with false.
    /// </summary>
    public static void SendAvdvertFailRewardCollect(int advertRefID)
    {
        AdvertFailRewardCollectReq payload = new AdvertFailRewardCollectReq();
        payload.AdvertRef = advertRefID;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AdvertFailRewardCollectAck>((AdvertFailRewardCollectAck a, NetJobContext context) =>
        {
            if (a.Result == AdvertResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    ;
                JobHelper.Push(Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

                JobHelper.PushIf(a.AdvertChangeList, Jobs.ApplyAdvertChange(a.AdvertChangeList));

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAdvertRewardCollect(advertRefID, false, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims an achievement reward. pos is where the asset pickup effect plays; mail rewards use
    /// Vector2.zero.
    /// </summary>
    public static void SendAchievementRewardCollect(int achievementRef, int groupRef, Vector2 pos)
    {
        AchievementRewardCollectReq payload = new AchievementRewardCollectReq();
        payload.AchievementRef = achievementRef;
        payload.GroupRef = groupRef;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AchievementRewardCollectAck>((AchievementRewardCollectAck a, NetJobContext context) =>
        {
            if (a.Result == AchievementResult.Success)
            {
                // Achievement state is pushed first, before the rewards.
                JobHelper.PushIf(a.AchievementChangeList, Jobs.ApplyAchievementChange(a.AchievementChangeList));

                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.LevelChangeList)
                    .Set(a.MoneyChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList)
                    ;
                // Rewards delivered as mail are pushed before the direct asset pickup.
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(Vector2.zero, a.MailChangeList));
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(pos, assetArgs, false));

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAchievementRewardCollect(achievementRef, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Redeems a coupon code. On success the rewards arrive only as mail; each known failure result
    /// maps to its own localization key in a prohibition alert.
    /// </summary>
    public static void SendCouponRewardCollect(string code, GOAction nextFun)
    {
        CouponRewardCollectReq payload = new CouponRewardCollectReq();
        payload.Code = code;
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(payload);
        c.Ack<CouponRewardCollectAck>((CouponRewardCollectAck a, NetJobContext context) =>
        {
            if (a.Result == CouponResult.Success)
            {
                // No AssetArgs or event log here; coupon rewards are delivered only through
                // MailChangeList.
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(Vector2.zero, a.MailChangeList));
            }
            else if (a.Result == CouponResult.BadCode)
            {
                JobHelper.Push(() => ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Coupon_Alert_BadCode"));
            }
            else if (a.Result == CouponResult.ExpiredCode)
            {
                JobHelper.Push(() => ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Coupon_Alert_ExpiredCode"));
            }
            else if (a.Result == CouponResult.AlreadyRewardedPack)
            {
                JobHelper.Push(() => ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Coupon_Alert_AlreadyReward"));
            }
            else if (a.Result == CouponResult.UnderflowRemainCount)
            {
                JobHelper.Push(() => ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Coupon_Alert_Underflow"));
            }
            else
            {
                // Any result without a dedicated alert falls back to the generic warning.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // nextFun runs after every result, including all the alert branches.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Renames the town. On success it applies the locally sent name; the reply carries no name
    /// back.
    /// </summary>
    public static void SendTownNameChange(string townName)
    {
        TownNameChangeReq payload = new TownNameChangeReq();
        payload.TownName = townName;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<TownNameChangeAck>((TownNameChangeAck a, NetJobContext context) =>
        {
            if (a.Result == TownResult.Success)
            {
                JobHelper.Push(Jobs.ApplyTownNameChange(townName));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Buys tickets right away for money. nextFun is pushed only on success, so a caller waiting on
    /// it gets no callback after a failure.
    /// </summary>
    public static void SendTicketItemBuyNow(int ticketRef, int count, Core.Action nextFun)
    {
        TicketItemBuyNowReq payload = new TicketItemBuyNowReq();
        payload.TicketRef = ticketRef;
        payload.Count = count;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<TicketItemBuyNowAck>((TicketItemBuyNowAck a, NetJobContext context) =>
        {
            if (a.Result == TicketResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.TicketChangeList)
                    ;
                // Unlike most methods here, ApplyAssets is pushed without an IsEmpty check.
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
                JobHelper.Push(nextFun);

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnTicketItemBuyNow(assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Opens a random box by ref. Only ticket changes are bundled, and nextFun runs on every
    /// result.
    /// </summary>
    public static void SendRandomBoxOpen(int randomBoxRef, GOAction nextFun)
    {
        RandomBoxOpenReq payload = new RandomBoxOpenReq();
        payload.RandomBoxRef = randomBoxRef;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<RandomBoxOpenAck>((RandomBoxOpenAck a, NetJobContext context) =>
        {
            if (a.Result == RandomBoxResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.TicketChangeList)
                    ;
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(a.RandomBoxChangeList, Jobs.ApplyRandomBoxChanges(a.RandomBoxChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Collects the random box reward and shows it in the "RandomBox Reward Widget". No asset
    /// changes are applied here; the reward data and the whole acknowledgement go to the widget's
    /// ResetLayout.
    /// </summary>
    public static void SendRandomBoxRewardCollect(GOAction nextFun)
    {
        RandomBoxRewardCollectReq payload = new RandomBoxRewardCollectReq();
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<RandomBoxRewardCollectAck>((RandomBoxRewardCollectAck _, NetJobContext context) =>
        {
            if (_.Result == RandomBoxResult.Success)
            {

                // Both the widget lookup and the layout reset are done inside the job, so the
                // widget is shown when the job runs rather than in the network callback.
                JobHelper.Push(() =>
                {
                    RandomBoxRewardWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("RandomBox Reward Widget") as RandomBoxRewardWidget;
                    widget.ResetLayout(_.RandomBoxReward, _);
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // Pushed on every result, after the widget job on success.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Spends crystals to skip the random box cooldown. The client sends the cost, and the server
    /// reply supplies the actual money change.
    /// </summary>
    public static void SendRandomBoxCoolTimeSkip(int costCrystal, GOAction nextFun)
    {
        RandomBoxCoolTimeSkipReq payload = new RandomBoxCoolTimeSkipReq();
        payload.CostCrystal = costCrystal;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<RandomBoxCoolTimeSkipAck>((RandomBoxCoolTimeSkipAck _, NetJobContext context) =>
        {
            if (_.Result == RandomBoxResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(_.MoneyChangeList)
                    ;
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(_.RandomBoxChangeList, Jobs.ApplyRandomBoxChanges(_.RandomBoxChangeList));
                // The event log reads the raw MoneyChangeList from the reply, not the AssetArgs
                // bundle.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.RandomBoxCoolTimeSkip, _.MoneyChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    /// <summary>
    /// Claims a market review reward for the given market type. Money is applied with
    /// ApplyAvatarMoneyChange directly rather than through AssetArgs.
    /// </summary>
    public static void SendMarketReviewRewardCollect(MarketType marketType)
    {
        MarketReviewRewardCollectReq payload = new MarketReviewRewardCollectReq();
        payload.Type = marketType;
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(payload);
        c.Ack < MarketReviewRewardCollectAck>((MarketReviewRewardCollectAck _, NetJobContext context) =>
        {
            if (_.Result == MarketReviewResult.Success)
            {
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.MarketReviewRewardCollect, _.MoneyChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Updates avatar preferences on the server, then mirrors the sent list into the local avatar,
    /// not values from the reply.
    /// </summary>
    public static void SendAvatarPreferenceUpdate(List<AvatarPreference> avatarPreferenceList)
    {
        AvatarPreferenceUpdateReq payload = new AvatarPreferenceUpdateReq();
        payload.AvatarPreferenceList = avatarPreferenceList;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AvatarPreferenceUpdateAck>((AvatarPreferenceUpdateAck a, NetJobContext context) =>
        {
            if (a.Result == AvatarPreferenceUpdateResult.Success)
            {
                // The locally sent list is applied only after a success result, so the local
                // preferences stay unchanged if the server rejects them.
                JobHelper.PushIf(avatarPreferenceList, () =>
                {
                    foreach (AvatarPreference obj in avatarPreferenceList)
                    {
                        // Entries are written in list order by Type, so if two entries share a
                        // Type, the later one's Active value wins.
                        ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarPreferences[obj.Type] = obj.Active;
                    }
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Buys a ticket shop item. position anchors both the asset and mail acquisition effects;
    /// nextFun is optional.
    /// </summary>
    public static void SendTicketShopItemBuy(Vector2 position, int itemRef, Core.Action nextFun = null)
    {
        TicketShopItemBuyReq payload = new TicketShopItemBuyReq();
        payload.ItemRef = itemRef;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<TicketShopItemBuyAck>((TicketShopItemBuyAck a, NetJobContext context) =>
        {
            if (a.Result == TicketShopItemResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList)
                    ;
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(position, assetArgs, false));

                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));

                // The prop data refresh is deferred to a job and runs only while the player is in
                // their own town.
                JobHelper.Push(() =>
                {
                    if (ManagerBase<DataManager>.Instance.IsInMyTown())
                    {
                        ManagerBase<DataManager>.Instance.GetPropManage().RefreshDataList();
                    }
                });

                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnTicketShopBuy(assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // Both shop widgets are refreshed after every result, and each one is updated only if
            // it is currently active.
            JobHelper.Push(() =>
            {
                if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Event Shop Widget"))
                {
                    ManagerBase<WidgetManager>.Instance.GetWidget<EventShopWidget>("Event Shop Widget").UpdateView();
                }
                if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Ticket Shop Widget"))
                {
                    ManagerBase<WidgetManager>.Instance.GetWidget<TicketShopWidget>("Ticket Shop Widget").UpdateView();
                }
            });

            // nextFun is called directly inside the lambda, which PushIf guards, and is pushed on
            // every result.
            JobHelper.PushIf(nextFun, () => nextFun());
        });
    }

    /// <summary>
    /// Places an aquarium by ref at a grid position and facing. ackHandler is pushed on every
    /// result, so a placement UI can close even after a failure.
    /// </summary>
    public static void SendAquariumAdd(int aquariumRefID, GrPos pos, QuavaRix.Blueprint.Direction dir, GOAction ackHandler)
    {
        AquariumAddReq payload = new AquariumAddReq();
        payload.AquariumRef = aquariumRefID;
        payload.Pos = pos;
        payload.Direction = dir;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AquariumAddAck>((AquariumAddAck _, NetJobContext context) =>
        {
            if (_.Result == AquariumResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(_.MoneyChangeList)
                    ;
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(_.AquariumChangeList, Jobs.ApplyAquariumChange(_.AquariumChangeList));

                // The construction log receives the aquarium change list from the reply along with
                // the money spent.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAquariumConstruct(_.AquariumChangeList, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // Pushed directly, with no null check in this method.
            JobHelper.Push(ackHandler);
        });
    }

    /// <summary>
    /// Moves the aquarium to a new position and facing. Only aquarium changes are applied, with no
    /// cost and no event log.
    /// </summary>
    public static void SendAquariumMove(GrPos pos, QuavaRix.Blueprint.Direction dir)
    {
        AquariumMoveReq payload = new AquariumMoveReq();
        payload.Pos = pos;
        payload.Direction = dir;
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(payload);
        c.Ack<AquariumMoveAck>((AquariumMoveAck a, NetJobContext context) =>
        {
            if (a.Result == AquariumResult.Success)
            {
                JobHelper.PushIf(a.AquariumChangeList, Jobs.ApplyAquariumChange(a.AquariumChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Upgrades an aquarium, spending money and barn items. nextFun is pushed whatever the result.
    /// </summary>
    public static void SendAquariumUpgrade(int aquariumRefID, Core.Action nextFun)
    {
        AquariumUpgradeReq payload = new AquariumUpgradeReq();
        payload.AquariumRef = aquariumRefID;
        ManagerBase<NetworkManager>.Instance.SendToTS(payload).Ack<AquariumUpgradeAck>((AquariumUpgradeAck _, NetJobContext context) =>
        {
            if (_.Result == AquariumResult.Success)
            {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(_.MoneyChangeList)
                    .Set(_.BarnChangeList)
                    ;
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(_.AquariumChangeList, Jobs.ApplyAquariumChange(_.AquariumChangeList));

                // Upgrades are logged through the same construction event as placement.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnAquariumConstruct(_.AquariumChangeList, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            JobHelper.Push(nextFun);
        });
    }

}

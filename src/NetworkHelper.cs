/*
 * Builds request messages, sends them through the NetworkManager singleton to either the DS or the
 * TS endpoint, and attaches a handler for each reply. Most reply handlers do their work by pushing
 * jobs through JobHelper, so state changes happen in those jobs rather than in the network
 * callback itself. Auth, booking, register, unregister and town-visit replies are passed to the
 * caller's IAuthContext. Handlers for game actions check a result code, then push jobs that apply
 * the server's change lists, update DataManager state, write event logs or show alerts. Level
 * rewards are collected one level per request, with each success sending the request for the next
 * level.
 */
using QuavaRix.Blueprint;

public static partial class NetworkHelper
{
    public static void SendAuth(IAuthContext authCtx)
    {
        // The DS auth request is built from the same sources as the TS auth request in
        // SendTSAccountAuth: the context's avatar and connection mode, GameConfig, and the
        // account's country and language codes.
        ManagerBase<NetworkManager>.Instance.SendToDS(new QuavaRix.DSAccountAuthReq()
        {
            AvatarId = authCtx.AvatarID,
            Version = GameConfig.GetApplicationVersion(),
            MarketType = GameConfig.Build.MarketType,
            Info = GameConfig.GetClientInfo(),
            ConnectionMode = authCtx.ConnectionMode,
            DeviceCountryCode = GameManager.Account.DeviceCountryCode,
            MccCountryCode = GameManager.Account.MccCountryCode,
            IpCountryCode = GameManager.Account.IpCountryCode,
            DeviceLangCode = GameManager.Account.DeviceLanguage
        }).Ack(new NetJobHandler((payload, context) =>
        {
            JobHelper.Push(() =>
            {
                LCon.Log("=> OnDSAuthAck ({0})", authCtx.ToString());
                // This is a direct cast, so a payload of any other type throws
                // InvalidCastException inside the pushed job.
                authCtx.OnDSAccountAuthAck((QuavaRix.DSAccountAuthAck)payload);
            });
        }));
    }

    public static void SendTownBooking(long townId, IAuthContext authCtx)
    {
        LCon.Log("=> SendTownBooking");
        // The context only receives the booking reply; what happens next is up to
        // OnDSTownBookingAck.
        ManagerBase<NetworkManager>.Instance.SendToDS(new QuavaRix.DSTownBookingReq() { TownId = townId }).Ack(
            new NetJobHandler((payload, context) =>
            {
                JobHelper.Push(() =>
                {
                    LCon.Log("=> OnDSTownBooking ({0})", authCtx.ToString());
                    authCtx.OnDSTownBookingAck((QuavaRix.DSTownBookingAck)payload);
                });
            }));
    }

    public static void SendTSAccountAuth(IAuthContext authCtx)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.TSAccountAuthReq()
        {
            AvatarId = authCtx.AvatarID,
            Version = GameConfig.GetApplicationVersion(),
            MarketType = GameConfig.Build.MarketType,
            Info = GameConfig.GetClientInfo(),
            ConnectionMode = authCtx.ConnectionMode,
            DeviceCountryCode = GameManager.Account.DeviceCountryCode,
            MccCountryCode = GameManager.Account.MccCountryCode,
            IpCountryCode = GameManager.Account.IpCountryCode,
            DeviceLangCode = GameManager.Account.DeviceLanguage
        }).Ack(new NetJobHandler((payload, context) =>
        {
            JobHelper.Push(() =>
            {
                LCon.Log("=> OnTSAccountAuth ({0})", authCtx.ToString());
                // The TS auth reply goes to the same context that supplied the avatar ID and
                // connection mode for the request.
                authCtx.OnTSAccountAuthAck((QuavaRix.TSAccountAuthAck)payload);
            });
        }));
    }

    public static void SendTSAccountBye()
    {
        // No Ack is attached, so nothing on this side waits for or reacts to a reply.
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.TSAccountByeReq());
    }

    public static void SendAvatarRegister(long avatarID, QuavaRix.Blueprint.Gender gender, QuavaRix.AvatarOutfit outfit, short timeZone, QuavaRix.AvatarRegisterRandomType randomOutfit, IAuthContext authCtx, Core.Action ackHandler)
    {
        // The gender, outfit and random-outfit values are captured by the reply lambda, so the
        // creation log records what this client asked for, not anything read back from the server.
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarRegisterReq()
        {
            AvatarId = avatarID,
            Gender = gender,
            Outfit = outfit,
            RandomOutfit = randomOutfit,
            UiLangCode = Locale.Current.Lang
        }).Ack<QuavaRix.AvatarRegisterAck>((_, context) =>
        {
            JobHelper.Push(() =>
            {
                // The last argument is true only when the random type is Outfit; any other random
                // type is logged as false.
                ManagerBase<EventLogManager>.Instance.OnAvatarCreate(gender, outfit.HairRef, outfit.HairColorRef, outfit.FaceRef, outfit.SkinColorRef, outfit.BodyRef, randomOutfit == QuavaRix.AvatarRegisterRandomType.Outfit);
                authCtx.OnAvatarRegisterAck(_);
                // The caller's ackHandler runs only on a non-success result, and only after the
                // context has seen the ack.
                if (_.Result != QuavaRix.AvatarRegisterResult.Success)
                    ackHandler();
            });
        });
    }

    public static void SendAvatarUnregister(IAuthContext authCtx)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarUnregisterReq() { AvatarId = authCtx.AvatarID }).Ack(new NetJobHandler((payload, context) =>
        {
            JobHelper.Push(() =>
            {
                // Unlike the direct casts above, the as cast passes null to the context if the
                // payload is some other type.
                authCtx.OnAvatarUnregisterAck(payload as QuavaRix.AvatarUnregisterAck);
            });
        }));
    }

    public static void SendAvatarTownLoginVisit(long avatarID, long townID, IAuthContext authCtx, long sessionID)
    {
        // The login session ID is stored and OnBeforeTownLoad runs before the request is sent, so
        // both are already in place when the reply arrives.
        ManagerBase<DataManager>.Instance.GetGameSession().LoginSessionID = sessionID;
        ManagerBase<DataManager>.Instance.OnBeforeTownLoad();

        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarTownLoginVisitReq()
        {
            AvatarId = avatarID,
            TownId = townID,
            ChatChannelRef = (short)ManagerBase<DataManager>.Instance.chatChannel,
            FacebookId = FacebookHelper.GetUserId(),
            UiLangCode = Locale.Current.Lang
        }).Ack<QuavaRix.AvatarTownLoginVisitAck>((ack, context) =>
        {
            // Unlock and Resume run directly in the reply callback, ahead of the jobs pushed
            // below.
            JobHelper.Unlock();
            JobHelper.Resume();

            LCon.Log("=> OnAvatarTownLoginVisit ({0})", authCtx.ToString());
            LCon.Log("   ServerTime: {0}", ManagerBase<NetworkManager>.Instance.Now);

            // OnAvatarTownLoginVisitAck returns a job that is pushed as-is, so it is queued before
            // the town-visit event log job.
            JobHelper.Push(authCtx.OnAvatarTownLoginVisitAck(ack));
            JobHelper.Push(() =>
            {
                ManagerBase<EventLogManager>.Instance.OnTownVisit(townID);
            });
        });
    }

    public static void SendTownLoadFinished()
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.TownLoadFinishedReq())
        .Ack(new NetJobHandler((payload, context) =>
        {
            JobHelper.Push(() =>
            {
                // The flag is set before the spawn notice is sent, in the same job.
                ManagerBase<DataManager>.Instance.townLoadFinished = true;
                var character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
                // The notice carries the P2P group ID read from DataManager at the moment the job
                // runs.
                character.GetComponent<CharacterNetSync>().NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
            });
        }));
    }

    public static void SendAvatarNicknameChange(string nickname, GOAction<QuavaRix.NicknameResult> ackHandler)
    {
        // The current nickname is read before the request is sent. The success job later
        // overwrites it, and this captured copy is what lets the log record the old name.
        string oldNickname = ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname;

        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarNicknameChangeReq()
        {
            NewNickname = nickname
        }).Ack<QuavaRix.AvatarNicknameChangeAck>((_, context) =>
        {
            if (_.Result == QuavaRix.NicknameResult.Success)
            {
                // The server's nickname and money change lists are pushed ahead of the local
                // updates, so a crystal cost is applied before the name change is logged.
                JobHelper.PushIf(_.NicknameChangeList, Jobs.ApplyAvatarNicknameChange(_.NicknameChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(() =>
                {
                    // The new name is written to the avatar, the resident record and the hub. The
                    // world event is raised only after those writes.
                    ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname = nickname;
                    ManagerBase<DataManager>.Instance.GetResident().ChangeNickname(nickname);
                    CylarixHubMain.Instance.SetGameNickName(nickname, ManagerBase<DataManager>.Instance.GetMyAvatar().Level);
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.TOWN_NAME_CHNAGED);

                    ManagerBase<EventLogManager>.Instance.OnNicknameChange(oldNickname, nickname, _.MoneyChangeList);
                });
            }
            else if (_.Result == QuavaRix.NicknameResult.BadNickname)
            {
                JobHelper.Push(() =>
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_BadNickname");
                });
            }
            else if (_.Result == QuavaRix.NicknameResult.DuplicatedNickname)
            {
                JobHelper.Push(() =>
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_DuplicatedNickname");
                });
            }
            else if (_.Result == QuavaRix.NicknameResult.UnderflowCrystal)
            {
                JobHelper.Push(() =>
                {
                    ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // The caller's handler receives the result whichever branch ran. It is pushed after
            // that branch's own jobs, and PushIf is given the handler itself as its condition.
            JobHelper.PushIf(ackHandler, () =>
            {
                ackHandler.Do(_.Result);
            });
        });
    }

    public static void SendAvatarGreetingChange(string newGreeting)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarGreetingChangeReq() { NewGreeting = newGreeting })
        .Ack<QuavaRix.AvatarGreetingChangeAck>((ack, context) =>
        {
            if (ack.Result == QuavaRix.AvatarGreetingChangeResult.Success)
            {
                JobHelper.Push(() =>
                {
                    ResidentData r = ManagerBase<DataManager>.Instance.GetResident();
                    // The greeting is applied only when a resident record exists; otherwise the
                    // server-accepted greeting is not stored locally.
                    if (r != null)
                        r.Greeting = newGreeting;
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
            }
        });
    }

    public static void SendAvatarPreview(long avatarId)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.AvatarPreviewReq() { AvatarId = avatarId })
        .Ack<QuavaRix.AvatarPreviewAck>((ack, context) =>
        {
            // Only a successful preview is applied; any other result is dropped without a message.
            if (ack.Result == QuavaRix.PreviewResult.Success)
            {
                JobHelper.Push(Jobs.ApplyAvatarSocialInfo(avatarId, ack.Preview));
            }
        });
    }

    public static void SendLevelRewardCollect(int oldLevel, int newLevel)
    {
        // Equal or reversed levels send nothing, which also ends the chain started by the
        // recursive call below.
        if (oldLevel >= newLevel)
            return;

        // Only one level is claimed per request. For example, oldLevel 3 and newLevel 5 first
        // sends Level 4.
        int curLevel = oldLevel + 1;

        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.LevelRewardCollectReq() { Level = (short)(curLevel) })
        .Ack<QuavaRix.LevelRewardCollectAck>((_, context) =>
        {
            if (_.Result == QuavaRix.LevelRewardCollectResult.Success)
            {
                JobHelper.Push(() =>
                {
                    // If the board order widget is open, the UI is switched back to its basic
                    // state before the new reward level is recorded.
                    if (ManagerBase<WidgetManager>.Instance.GetWidget<WidgetBase>("Board Order Widget") != null)
                    {
                        ManagerBase<UIManager>.Instance.ChangeToBasicState();
                    }

                    ManagerBase<DataManager>.Instance.GetMyAvatar().RewardLevel = curLevel;
                    CylarixHubPlugin.UserLog("stat.level", curLevel.ToString(), null, null);
                    CylarixHubMain.Instance.SetGameNickName(ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname, curLevel);
                    FunplusAdapter.TraceLevelUp(oldLevel, curLevel);
                });

                // The asset arguments are built once when the reply arrives. The same object is
                // shared by the level-change log, the asset application and the level-up UI below.
                var assetArgs = AssetArgs.New()
                    .Set(_.LevelChangeList).Set(_.MoneyChangeList).Set(_.BarnChangeList).Set(_.SiloChangeList)
                    .Set(_.TicketChangeList).Set(_.FurnitureChangeList).Set(_.ArtifactChangeList);

                JobHelper.Push(() =>
                {
                    ManagerBase<EventLogManager>.Instance.OnLevelChanged(curLevel, assetArgs);
                });
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                // The level-up UI gets coin, crystal and heart deltas and the acquired items,
                // artifacts and tickets, all derived from the shared asset arguments.
                JobHelper.PushUI(false, UIJobs.LevelUp(curLevel, DataHelper.GetCoinDelta(assetArgs.Money), DataHelper.GetCrystalDelta(assetArgs.Money), DataHelper.GetHeartDelta(assetArgs.Money), 
                    DataHelper.GetAcquiredItems(assetArgs.Silos, assetArgs.Barns, assetArgs.Furnitures), DataHelper.GetAcquiredArtifacts(assetArgs.Artifacts), DataHelper.GetAcquiredTickets(assetArgs.Tickets)));

                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.PushIf(_.SideQuestChangeList, () => Jobs.ApplyQuestChanges(_.SideQuestChangeList, false));
                JobHelper.PushIf(_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(_.GoalItemEventChangeList));
                JobHelper.PushIf(_.LevelChanceShopChangeList, Jobs.ApplyLevelChanceShopChange(_.LevelChanceShopChangeList));
                JobHelper.PushIf(_.FactoryChangeList, Jobs.ApplyFactoryChange(_.FactoryChangeList));
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));
                JobHelper.PushIf(_.LivestockChangeList, Jobs.ApplyLivestockChanges(_.LivestockChangeList));
                JobHelper.PushIf(_.TreeChangeList, Jobs.ApplyTreeChange(_.TreeChangeList));

                // Continuing the example: after Level 4 succeeds, curLevel 4 is below 5, so
                // SendLevelRewardCollect(4, 5) is queued and sends Level 5. After that, 5 is not
                // below 5, so the next tutorial starts. A failed reply at any step stops the
                // chain, and the tutorial does not start.
                if (curLevel < newLevel)
                {
                    // The recursive step is pushed with true, while the tutorial step uses false.
                    JobHelper.PushUI(true, () => 
                    {
                        SendLevelRewardCollect(curLevel, newLevel);
                    });
                }
                else
                {
                    JobHelper.PushUI(false, () => 
                    {
                        ManagerBase<CutsceneManager>.Instance.StartNextTutorial();
                    });
                }
            }
        });
    }

    public static void SendSiteOpen(int slotId)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.SiteOpenReq() { FieldSlotRef = slotId })
        .Ack<QuavaRix.SiteOpenAck>((ack, context) =>
        {
            if (ack.Result == QuavaRix.SiteOpenResult.Success)
            {
                // Only level and barn changes count as assets here; the site change list is pushed
                // on its own, even when the asset arguments are empty.
                var assetArgs = AssetArgs.New().Set(ack.LevelChangeList).Set(ack.BarnChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
                JobHelper.Push(Jobs.ApplySiteChange(ack.SiteChangeList));
                JobHelper.PushIf(ack.AchievementChangeList, Jobs.ApplyAchievementChange(ack.AchievementChangeList));

                JobHelper.Push(() =>
                {
                    ManagerBase<EventLogManager>.Instance.OnSiteOpen(slotId, assetArgs);
                });
            }
        });
    }

    public static void SendShopItemUpdate(int buildingNo)
    {
        // BadShopSchedule is ignored without a message; any other failure shows a warning.
        NetJobContext ctx = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.ShopItemUpdateReq() { ShopNo = buildingNo });
        ctx.Ack<QuavaRix.ShopItemUpdateAck>((ack, context) =>
        {
            if (ack.Result == QuavaRix.ShopResult.Success)
            {
                JobHelper.PushIf(ack.ShopChangeList, Jobs.ApplyShopChange(ack.ShopChangeList));
            }
            else if (ack.Result != QuavaRix.ShopResult.BadShopSchedule)
            {
                JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
            }
        });
    }

    public static void SendShopItemUpdateNow(int buildingNo, int costCrystal, Core.Action underflowCrystalHandler)
    {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.ShopItemUpdateNowReq() { ShopNo = buildingNo, CostCrystal = costCrystal })
        .Ack<QuavaRix.ShopItemUpdateNowAck>((_, context) =>
        {
            if (_.Result == QuavaRix.ShopResult.Success)
            {
                JobHelper.PushIf(_.ShopChangeList, Jobs.ApplyShopChange(_.ShopChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(() =>
                {
                    ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.ShopItemUpdateNow, _.MoneyChangeList);
                });
            }
            else if (_.Result == QuavaRix.ShopResult.UnderflowCrystal)
            {
                // Running out of crystals hands control to the caller's handler instead of showing
                // the generic warning.
                JobHelper.Push(underflowCrystalHandler);
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    public static void SendShopItemBuy(int buildingNo, int slotNo, string itemType, int itemRef, int grade, string currencyType, int currencyCount, Core.Action nextFun, Core.Action overflowHandler)
    {
        // The town ID is read when the request is sent and captured for the furniture purchase
        // log.
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.ShopItemBuyReq() { ShopNo = buildingNo, SlotNo = slotNo, ItemRef = itemRef }).Ack<QuavaRix.ShopItemBuyAck>((_, context) =>
        {
            if (_.Result == QuavaRix.ShopResult.Success)
            {
                var assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.FurnitureChangeList).Set(_.ClothBagChangeList);
                // Purchased money, furniture and cloth bag changes are acquired at the player
                // character's position at the moment the reply arrives.
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssetsInField(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().transform.position, 0.0f, assetArgs));

                JobHelper.PushIf(_.ShopChangeList, Jobs.ApplyShopChange(_.ShopChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));

                // The furniture log job is pushed only when the reply carries furniture changes,
                // and it uses the shared asset arguments.
                JobHelper.PushIf(_.FurnitureChangeList, () =>
                {
                    ManagerBase<EventLogManager>.Instance.OnShopFurnitureItemBuy(townID, itemRef, grade, assetArgs);
                });

                JobHelper.Push(() =>
                {
                    Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[itemRef];
                    FunplusAdapter.TraceShopTrade(buildingNo.ToString(), itemType, itemRef, 1, currencyType, currencyCount);
                });

                // The caller's continuation runs only after a successful purchase, behind the
                // shop, quest and logging jobs.
                JobHelper.Push(nextFun);
            }
            else if (_.Result == QuavaRix.ShopResult.OverflowBagItem)
            {
                // This alert is raised directly in the reply callback, not through a pushed job;
                // the caller's overflow handler is pushed afterwards.
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_OverflowClothBag");
                JobHelper.Push(overflowHandler);
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }
}

public static partial class NetworkHelper {
    /// <summary>
    /// Sends a claim for one step of a money-accumulation reward. The ack lambda captures eventId,
    /// category, period and stepNo, so the event log gets the same values that were sent, after the
    /// round trip. Position is used only to place the asset acquisition on screen.
    /// </summary>
    public static void SendMoneyAccumulationEventRewardCollect(int eventId, QuavaRix.Blueprint.MoneyAccumulationEventCategory category, QuavaRix.Blueprint.MoneyAccumulationEventPeriod period, short stepNo, UnityEngine.Vector2 position) {
        // SendToTS returns a NetJobContext, and Ack registers the typed response handler on it.
        // The lambda therefore runs later, when the matching ack arrives, not during this call.
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.MoneyAccumulationEventRewardCollectReq { 
            MoneyAccumulationEventRef = eventId, 
            Category = category, 
            Period = period, 
            StepNo = stepNo 
        }).Ack<QuavaRix.MoneyAccumulationEventRewardCollectAck>((QuavaRix.MoneyAccumulationEventRewardCollectAck a, NetJobContext context) => {
            // Any result other than Success takes the else branch and only queues a warning, so a
            // rejected claim changes no client state.
            if (a.Result == QuavaRix.MoneyAccumulationEventResult.Success) {
                // Eight change lists are merged into one AssetArgs, so one acquisition job covers
                // every reward kind. The same instance is handed to the event log below, so what
                // is logged is what was acquired.
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList)
                    .Set(a.SpecialtyChangeList);
                // Jobs.AcquireAssets is evaluated as an argument before PushIf runs, so the job
                // object is built even when every list is empty. Only its queuing depends on
                // IsEmpty.
                JobHelper.PushIf(assetArgs.IsEmpty() == false, Jobs.AcquireAssets(position, assetArgs, false));
                // Mail is acquired at Vector2.zero, not at the claim position used for the assets.
                // PushIf is given the mail list itself as its condition.
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(UnityEngine.Vector2.zero, a.MailChangeList));
                // Logging is wrapped in a delegate so that it runs as a separate job, pushed after
                // the asset and mail jobs.
                JobHelper.Push(delegate {
                    ManagerBase<EventLogManager>.Instance.OnMoneyAccumulationEventRewardCollect(eventId, category, period, stepNo, assetArgs);
                });
            } else {
                // The warning text is the name of the result enum value, and the whole ack is
                // passed along with it.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims one step of a goal-item reward, keyed by the sale item reference. Unlike the
    /// money-accumulation claim, the ack also carries goal-item progress changes. The merged assets
    /// here use seven lists, with no specialty list.
    /// </summary>
    public static void SendGoalItemEventRewardCollect(int SaleItemRefID, short step, UnityEngine.Vector2 position) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.GoalItemEventRewardCollectReq {
            SaleItemRef = SaleItemRefID,
            Step = step
        }).Ack<QuavaRix.GoalItemEventRewardCollectAck>((QuavaRix.GoalItemEventRewardCollectAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.GoalItemEventResult.Success) {
                // Progress changes are pushed before the reward assets, so the event state job is
                // queued first.
                JobHelper.PushIf(a.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(a.GoalItemEventChangeList));
                AssetArgs assetArgs = AssetArgs.New().Set(a.MoneyChangeList).Set(a.SiloChangeList).Set(a.BarnChangeList).Set(a.ClothBagChangeList).Set(a.FurnitureChangeList).Set(a.TicketChangeList).Set(a.ArtifactChangeList);
                JobHelper.PushIf(assetArgs.IsEmpty() == false, Jobs.AcquireAssets(position, assetArgs, false));
                // Here mail is acquired at the same position as the assets.
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                JobHelper.Push(delegate {
                    // SaleItemRefID and step come from the enclosing call through the closure, not
                    // from the ack.
                    ManagerBase<EventLogManager>.Instance.OnGoalItemEventRewardCollect(SaleItemRefID, step, assetArgs);
                });
            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims one step of a goal-achieve event. It has the same shape as the goal-item claim but is
    /// keyed by the event reference, and it merges eight lists, including the specialty list.
    /// </summary>
    public static void SendGoalAchieveEventRewardCollect(int goalAchieveEventRefID, short step, UnityEngine.Vector2 position) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.GoalAchieveEventRewardCollectReq {
            GoalAchieveEventRef = goalAchieveEventRefID,
            Step = step
        }).Ack<QuavaRix.GoalAchieveEventRewardCollectAck>((QuavaRix.GoalAchieveEventRewardCollectAck a, NetJobContext context)=> {
            if (a.Result == QuavaRix.GoalAchieveEventResult.Success) {
                // Event progress changes are pushed ahead of the reward jobs, as in the goal-item
                // claim.
                JobHelper.PushIf(a.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(a.GoalAchieveEventChangeList));

                AssetArgs assetArgs = AssetArgs.New()
                    .Set(a.MoneyChangeList)
                    .Set(a.SiloChangeList)
                    .Set(a.BarnChangeList)
                    .Set(a.ClothBagChangeList)
                    .Set(a.FurnitureChangeList)
                    .Set(a.TicketChangeList)
                    .Set(a.ArtifactChangeList)
                    .Set(a.SpecialtyChangeList);
                // The acquisition job is built whether or not the merged args are empty. Only the
                // push is conditional.
                JobHelper.PushIf(assetArgs.IsEmpty() == false, Jobs.AcquireAssets(position, assetArgs, false));
                JobHelper.PushIf(a.MailChangeList, Jobs.AcquireMail(position, a.MailChangeList));
                // The log job receives the same AssetArgs instance that was used for acquisition.
                JobHelper.Push(delegate {
                    ManagerBase<EventLogManager>.Instance.OnGoalAchieveEventRewardCollect(goalAchieveEventRefID, step, assetArgs);
                });
            } else {
                // On failure nothing from the ack is applied. Only the warning is queued.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Registers a Facebook id with the server. The success branch is empty, so only a failure
    /// result leads to a queued job, the warning.
    /// </summary>
    public static void SendFacebookAccountRegister(long facebookId) {
        // The context is kept in c and Ack is attached in the next statement. The effect is the
        // same as chaining the two calls.
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacebookAccountRegisterReq {
            FacebookId= facebookId
        });
        c.Ack<QuavaRix.FacebookAccountRegisterAck>((QuavaRix.FacebookAccountRegisterAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FacebookResult.Success) {
            }
            else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    public static void SendFacebookAccountUnregister() {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacebookAccountUnregisterReq { 
        }).Ack<QuavaRix.FacebookAccountUnregisterAck>((QuavaRix.FacebookAccountUnregisterAck a, NetJobContext context) => {
            // On success three separate jobs are queued in order: reset the friend-list checksum,
            // clear the cached friend list, then refresh the Facebook GUI. The refresh is pushed
            // after both state changes.
            if (a.Result == QuavaRix.FacebookResult.Success) {
                JobHelper.Push(delegate {
                    // The checksum is set to 0L. In SendFacebookFriendListUpdate the checksum is
                    // stored only after the server accepts a list.
                    ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendListChecksum = 0L;
                });

				JobHelper.Push(() => {
				    // Clear empties the existing FriendList in place rather than replacing it.
				    ManagerBase<DataManager>.Instance.GetFBFriend().FriendList.Clear();
				});

                JobHelper.Push(delegate {
                    // FacebookHelper.UpdateGUI is pushed last, after the checksum and friend-list
                    // jobs.
                    FacebookHelper.UpdateGUI();
                });
            }
            else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Uploads the caller's list of Facebook friend ids together with a checksum. The checksum is
    /// written to the avatar only in the success branch, so a rejected upload keeps the previous
    /// value.
    /// </summary>
    public static void SendFacebookFriendListUpdate(long checksum, System.Collections.Generic.List<long> facebookIdList) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacebookFriendListUpdateReq {
            Checksum = checksum, 
            IdList = facebookIdList 
        }).Ack<QuavaRix.FacebookFriendListUpdateAck>((QuavaRix.FacebookFriendListUpdateAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FacebookResult.Success) {
                JobHelper.Push(delegate {
                    // The checksum written here is the captured argument, not a value from the
                    // ack.
                    ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendListChecksum = checksum;
                });

                JobHelper.Push(delegate {
                    // The widget is looked up by its name. If the lookup returns null, the refresh
                    // is skipped, and the checksum job queued before it is unaffected.
                    // UpdateSyncedData receives the literal 1.
                    FriendWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FriendWidget>("Friend Widget");
                    if (widget != null) {
                        widget.UpdateSyncedData(1);
                    }
                });
            }
            else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Claims a Facebook-friend reward identified by rewardRef. On success the avatar's
    /// FacebookFriendRewardRef is incremented by one, for example from 3 to 4, rather than set from
    /// rewardRef or the ack.
    /// </summary>
    public static void SendFacebookFriendRewardCollect(int rewardRef) {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacebookFriendRewardCollectReq {
            RewardRef = rewardRef
        });
        // The ack parameter is named with an underscore and is used throughout as the response.
        c.Ack<QuavaRix.FacebookFriendRewardCollectAck>((QuavaRix.FacebookFriendRewardCollectAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FacebookResult.Success) {
                AssetArgs assetArgs = AssetArgs.New()
                    .Set(_.MoneyChangeList)
                    .Set(_.TicketChangeList);
                // Assets are acquired at Vector2.zero because this method takes no screen
                // position.
                JobHelper.PushIf(assetArgs.IsEmpty() == false, Jobs.AcquireAssets(UnityEngine.Vector2.zero, assetArgs, false));
                // The increment, the GUI refresh and the event log share one job. The refresh
                // therefore reads the incremented reference.
                JobHelper.Push(delegate {
                    ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendRewardRef++;
                    FacebookHelper.UpdateGUI();
                    ManagerBase<EventLogManager>.Instance.OnFacebookFriendRewardCollect(_.MoneyChangeList, _.TicketChangeList);
                });
            }
            else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    public static void SendFacebookFriendList(short pageNo) {
        // The flag is set synchronously before the request goes out, so it is already true while
        // the page is being fetched.
        ManagerBase<DataManager>.Instance.GetFBFriend().IsServerSyncing = true;

        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacebookFriendPaperReq {
            PageNo = pageNo 
        });
        // The ack is handled in three ways: success applies the page, BadPageNo or BadExipreAt
        // ends syncing quietly, and any other result ends syncing with a warning.
        c.Ack<QuavaRix.FacebookFriendPaperAck>((QuavaRix.FacebookFriendPaperAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FriendResult.Success) {
                // FriendPaper holds the page content. In the success branch this method leaves
                // IsServerSyncing as it is and records LastPageNo from the ack.
                JobHelper.PushIf(_.FriendPaper, Jobs.ApplyFBFriendList(_.FriendPaper));

                JobHelper.Push(delegate {
                     ManagerBase<DataManager>.Instance.GetFBFriend().LastPageNo = _.LastPageNo;
                 });
            }
            else if (_.Result == QuavaRix.FriendResult.BadPageNo || _.Result == QuavaRix.FriendResult.BadExipreAt) {
                // These two results clear the syncing flag without a warning. If the friend widget
                // is active, it is told that there is no synced data.
                JobHelper.Push(delegate {
                    ManagerBase<DataManager>.Instance.GetFBFriend().IsServerSyncing = false;
                    // IsWidgetActive is checked first, so GetWidget and UpdateNoSyncedData are
                    // called only while the widget is active.
                    if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Friend Widget")) {
                        ManagerBase<WidgetManager>.Instance.GetWidget<FriendWidget>("Friend Widget").UpdateNoSyncedData();
                    }
                });
            }
            else {
                // Any other failure also clears the flag, and then a warning is queued, in that
                // order.
                JobHelper.Push(delegate {
                    ManagerBase<DataManager>.Instance.GetFBFriend().IsServerSyncing = false;
                });
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }
	
	/// <summary>
	/// Places a new facility at pos, facing dir. nextFun is pushed after the if/else, so the
	/// caller's continuation is queued on success and on failure. It comes after the change jobs or
	/// after the warning.
	/// </summary>
	public static void SendFacilityAdd(int facilityRefId, QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir, GOAction nextFun) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacilityAddReq { 
            FacilityRef = facilityRefId, 
            Pos = pos, 
            Direction = dir 
        }).Ack<QuavaRix.FacilityAddAck>((QuavaRix.FacilityAddAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FacilityResult.Success) {
                // Facility changes are pushed before money changes.
                JobHelper.PushIf(a.FacilityChangeList, Jobs.ApplyFacilityChange(a.FacilityChangeList));
                JobHelper.PushIf(a.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(a.MoneyChangeList));
            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.Push(nextFun);
        });
    }

    /// <summary>
    /// Moves a facility. There is no continuation parameter, so the outcome shows only through the
    /// applied changes or a warning.
    /// </summary>
    public static void SendFacilityMove(int facilityNo, QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir) {
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacilityMoveReq { 
            FacilityNo = facilityNo, 
            Pos = pos, 
            Direction = dir 
        });
        c.Ack<QuavaRix.FacilityMoveAck>((QuavaRix.FacilityMoveAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FacilityResult.Success) {
                JobHelper.PushIf(_.FacilityChangeList, Jobs.ApplyFacilityChange(_.FacilityChangeList));
                // Quest changes are wrapped in a delegate, so Jobs.ApplyQuestChanges is called
                // only when that job runs. ApplyFacilityChange, by contrast, is called right away
                // to build its job.
                JobHelper.PushIf(_.MainQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                });
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    /// <summary>
    /// Completes construction of a facility. ackHandler is pushed last for every result.
    /// </summary>
    public static void SendFacilityComplete(int facilityNo, int facilityRefId, Core.Action ackHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacilityCompleteReq { 
            FacilityNo = facilityNo 
        }).Ack<QuavaRix.FacilityCompleteAck>((QuavaRix.FacilityCompleteAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FacilityResult.Success) {
                // Barn changes go through ApplyAssets rather than AcquireAssets. The job is pushed
                // with Push, not PushIf, so it is queued even when the barn list holds nothing.
                AssetArgs a = AssetArgs.New().Set(_.BarnChangeList);
                JobHelper.Push(Jobs.ApplyAssets(a));

                // The caller's facilityRefId is passed along with the ack's field point changes.
                JobHelper.PushIf(_.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(_.FieldPointChangeList, facilityRefId));
                JobHelper.PushIf(_.FacilityChangeList, Jobs.ApplyFacilityChange(_.FacilityChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                });
                // Side quest changes are deferred in the same way as main quest changes, in their
                // own delegate pushed after them.
                JobHelper.PushIf(_.SideQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.SideQuestChangeList, false);
                });
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(ackHandler);
        });
    }

    /// <summary>
    /// Spends crystals to skip a facility's remaining time, with costCrystalSum sent in the
    /// request. There are three outcomes: Success applies the changes and logs money,
    /// UnderflowCrystal runs underflowCrystalHandler instead of a warning, and anything else warns.
    /// ackHandler is pushed after any of them.
    /// </summary>
    public static void SendFacilityTimeSkip(int facilityNo, int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FacilityTimeSkipReq { 
            FacilityNo = facilityNo,
            CostCrystalSum = costCrystalSum
        }).Ack<QuavaRix.FacilityTimeSkipAck>((QuavaRix.FacilityTimeSkipAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FacilityResult.Success) {
                JobHelper.PushIf(_.FacilityChangeList, Jobs.ApplyFacilityChange(_.FacilityChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.Push(delegate {
                    // The money change is logged under the FacilityCompleteNow source.
                    ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.FacilityCompleteNow, _.MoneyChangeList);
                });
            } else if (_.Result == QuavaRix.FacilityResult.UnderflowCrystal) {
                // underflowCrystalHandler is queued as a job rather than invoked directly. It is
                // pushed before ackHandler.
                JobHelper.Push(underflowCrystalHandler);
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(ackHandler);
        });
    }
	
	/// <summary>
	/// Places a factory. The shape matches SendFacilityAdd, with an added event log of factoryRefId
	/// and the money changes. nextFun is pushed on every result.
	/// </summary>
	public static void SendFactoryAdd(int factoryRefId, QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir, GOAction nextFun) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryAddReq { 
            FactoryRef = factoryRefId, 
            Pos = pos, 
            Direction = dir 
        }).Ack<QuavaRix.FactoryAddAck>((QuavaRix.FactoryAddAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                JobHelper.PushIf(_.FactoryChangeList, Jobs.ApplyFactoryChange(_.FactoryChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.Push(delegate {
                    ManagerBase<EventLogManager>.Instance.OnFactoryAdd(factoryRefId, _.MoneyChangeList);
                });
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(nextFun);
        });
    }

    public static void SendFactoryMove(long factoryId, QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir) {
        // FactoryNo is an int, so the long factoryId is narrowed by the cast. In an unchecked
        // context, values outside the int range wrap. The factory requests below use the same
        // cast.
        NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryMoveReq { 
            FactoryNo = (int)factoryId, 
            Pos = pos, 
            Direction = dir 
        });
        // Only factory changes are applied on success. There is no continuation and no quest
        // handling.
        c.Ack<QuavaRix.FactoryMoveAck>((QuavaRix.FactoryMoveAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FactoryResult.Success) {
                JobHelper.PushIf(a.FactoryChangeList, Jobs.ApplyFactoryChange(a.FactoryChangeList));
            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    public static void SendFactoryRemove(long factoryId, int factoryRefID) {
        // The request carries only the factory number. factoryRefID is used solely for the event
        // log.
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryRemoveReq
        { FactoryNo = (int)factoryId
        }).Ack<QuavaRix.FactoryRemoveAck>((QuavaRix.FactoryRemoveAck a, NetJobContext context) =>
        {
            if (a.Result == QuavaRix.FactoryResult.Success)
            {
                JobHelper.PushIf(a.FactoryChangeList, Jobs.ApplyFactoryChange(a.FactoryChangeList));
                JobHelper.Push(
                   delegate
                   {
                       // The removal is logged in a separate job pushed after the factory change
                       // job.
                       ManagerBase<EventLogManager>.Instance.OnFactoryRemove(factoryRefID);
                   });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }


    /// <summary>
    /// Completes a factory build. Unlike the crystal-paid version, it has no money changes and no
    /// underflow branch. ackHandler is pushed for every result.
    /// </summary>
    public static void SendFactoryComplete(long factoryId, Core.Action ackHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryCompleteReq
        { 
            FactoryNo = (int)factoryId 
        }).Ack<QuavaRix.FactoryCompleteAck>((QuavaRix.FactoryCompleteAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                JobHelper.PushIf(_.FactoryChangeList, Jobs.ApplyFactoryChange(_.FactoryChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                });
                JobHelper.PushIf(_.SideQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.SideQuestChangeList, false);
                });
                // The achievement change job is built immediately and queued after both deferred
                // quest jobs.
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(ackHandler);
        });
    }

    /// <summary>
    /// Completes a factory at once for crystals. Success pushes factory, money, quest and
    /// achievement changes, then the money log. UnderflowCrystal runs its handler, and ackHandler
    /// is pushed after any branch.
    /// </summary>
    public static void SendFactoryCompleteNow(long factoryId, int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryCompleteNowReq { 
            FactoryNo = (int)factoryId, 
            CostCrystalSum = costCrystalSum
        }).Ack<QuavaRix.FactoryCompleteNowAck>((QuavaRix.FactoryCompleteNowAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                JobHelper.PushIf(_.FactoryChangeList, Jobs.ApplyFactoryChange(_.FactoryChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.PushIf(_.MainQuestChangeList,
                                  delegate {
                                        Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                                  });
                JobHelper.PushIf(_.SideQuestChangeList,
                                  delegate {
                                        Jobs.ApplyQuestChanges(_.SideQuestChangeList, false);
                                  });
                JobHelper.PushIf(_.AchievementChangeList,
                                  Jobs.ApplyAchievementChange(_.AchievementChangeList));

                JobHelper.Push(delegate {
                    // The money change is logged under FactoryCompleteNow, after all the change
                    // jobs.
                    ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.FactoryCompleteNow, _.MoneyChangeList);
                });

            } else if (_.Result == QuavaRix.FactoryResult.UnderflowCrystal) {
                JobHelper.Push(underflowCrystalHandler);
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(ackHandler);
        });
    }

    /// <summary>
    /// Buys more factory capacity. On success the applied capacity is _.Capacity from the ack, not
    /// the capacity argument. Every outcome ends with a job that fetches the factory and calls
    /// Lock(false).
    /// </summary>
    public static void SendFactoryCapacityUpgrade(long factoryId, int factoryRefID, short capacity, Core.Action underflowCrystalHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryCapacityUpgradeReq { 
            FactoryNo = (int)factoryId, 
            Capacity = capacity 
        }).Ack<QuavaRix.FactoryCapacityUpgradeAck>((QuavaRix.FactoryCapacityUpgradeAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                // ApplyFactoryCapaUpgrade is keyed by the long factoryId, not by the narrowed int
                // that was sent.
                JobHelper.Push(Jobs.ApplyFactoryCapaUpgrade(factoryId, _.Capacity));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(delegate {
                    ManagerBase<EventLogManager>.Instance.OnFactoryCapacityUpgrade(factoryRefID, _.MoneyChangeList);
                });

            } else if (_.Result == QuavaRix.FactoryResult.UnderflowCrystal) {
                JobHelper.Push(underflowCrystalHandler);
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(
                delegate {
                    // The factory is fetched when this job runs, not when the request was sent.
                    FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
                    data.Lock(false);
                });
        });
    }

    /// <summary>
    /// Adds a product to a factory's queue. On success the silo and barn changes are pushed first,
    /// then the product add with the whole ack.
    /// </summary>
    public static void SendFactoryProductAdd(long factoryId, int factoryRefID, int itemRefId) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryProductAddReq { 
            FactoryNo = (int)factoryId, 
            ItemRef = itemRefId 
        }).Ack<QuavaRix.FactoryProductAddAck>((QuavaRix.FactoryProductAddAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FactoryResult.Success) {
                JobHelper.Push(Jobs.ApplyAssets(AssetArgs.New().Set(a.SiloChangeList).Set(a.BarnChangeList)));
                // The whole ack is passed, together with the captured factoryId and itemRefId.
                JobHelper.Push(Jobs.ApplyFactoryProductAdd(a, factoryId, itemRefId));

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            // This job is pushed on both branches, so Lock(false) is called whatever the result.
            JobHelper.Push(delegate { 
                FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
                data.Lock(false);
                });
        });
    }

    /// <summary>
    /// Collects finished products. Before the request is sent, each id in factoryProductIdList is
    /// added to the factory product's Locks. The final job removes them again for every result and
    /// then calls Lock(false) on the factory.
    /// </summary>
    public static void SendFactoryProductCollect(AssetBasketData assetBasket, long factoryId, int factoryRefID, System.Collections.Generic.List<long> factoryProductIdList, System.Collections.Generic.Dictionary<int, int> productQtys) {
        FactoryProductData productData = ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryId);
        productData.Locks.AddRange(factoryProductIdList);

        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryProductCollectReq { 
            FactoryNo = (int)factoryId, 
            ProductNoList = factoryProductIdList 
        }).Ack<QuavaRix.FactoryProductCollectAck>((QuavaRix.FactoryProductCollectAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                 
                // Bingo changes are queued first, ahead of the asset acquisition.
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                
                // The caller's assetBasket is merged with the server's level, silo, barn and skill
                // changes. This AcquireAssets call passes true as its third argument, where the
                // other calls here pass false.
                AssetArgs a = AssetArgs.New()
                    .Set(assetBasket)
                    .Set(_.LevelChangeList)
                    .Set(_.SiloChangeList)
                    .Set(_.BarnChangeList)
                    .Set(_.SkillChangeList);
                JobHelper.PushIf(a.IsEmpty() == false, Jobs.AcquireAssets(UnityEngine.Vector2.zero, a, true));
                
                JobHelper.PushIf(_.FactoryChangeList, Jobs.ApplyFactoryChange(_.FactoryChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                });
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
                
                // ApplyFactoryProductCollect is pushed last in the success branch, with the same
                // id list that was sent.
                JobHelper.Push(Jobs.ApplyFactoryProductCollect(factoryId, factoryProductIdList));
            } else {
                // On failure a collect-fail job is queued before the warning.
                JobHelper.Push(Jobs.ApplyFactoryProductCollectFail(factoryId));
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(delegate {
                // productData is fetched again when the job runs and reassigned to the captured
                // local. Each Remove drops one matching entry, so the ids added by AddRange are
                // removed one for one. Sending [5, 7] adds 5 and 7 and this loop removes 5 and 7.
                // A duplicated id is added twice and removed twice.
                productData = ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryId);
                factoryProductIdList.ForEach(delegate(long factoryProductId) {
                   productData.Locks.Remove(factoryProductId);
                });

                FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
                data.Lock(false);
            });
        });
    }

    /// <summary>
    /// Skips a product's timer with a ticket. nextFun.Do(true) runs on success and Do(false) on
    /// AlreadyFinishProduct. Other failures only warn, and nextFun is not called. Lock(false)
    /// follows every outcome.
    /// </summary>
    public static void SendFactoryProductTimeSkip(long factoryId, int factoryRefId, long productId, int ticketRef, GOAction<bool> nextFun) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryProductTimeSkipReq { 
            FactoryNo = (int)factoryId, 
            ProductNo = productId, 
            TicketRef = ticketRef
        }).Ack<QuavaRix.FactoryProductTimeSkipAck>((QuavaRix.FactoryProductTimeSkipAck a, NetJobContext context) => {
            if (a.Result == QuavaRix.FactoryResult.Success) {
                AssetArgs assetArgs = AssetArgs.New().Set(a.TicketChangeList);
                // Ticket changes are applied through ApplyAssets before the timer skip job.
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
                JobHelper.Push(Jobs.ApplyFactoryProductTimeSkip(a, factoryId, productId));
                JobHelper.Push(delegate {
                    // The continuation is pushed after the ticket and timer skip jobs and before
                    // the event log job.
                    nextFun.Do(true);
                });

                JobHelper.Push(delegate {
                    // The log receives the same ticket AssetArgs that was applied.
                    ManagerBase<EventLogManager>.Instance.OnFactoryProductTimeSkip(factoryRefId, assetArgs);
                });

            } else if (a.Result == QuavaRix.FactoryResult.AlreadyFinishProduct) {
                JobHelper.Push(delegate {
                    nextFun.Do(false);
                });

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            JobHelper.Push(
                delegate {
                    FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
                    data.Lock(false);
                });
        });
    }

    /// <summary>
    /// Finishes a product at once for crystals. Success applies the finish and the money changes
    /// and logs them. UnderflowCrystal runs its handler, and other results warn. Lock(false)
    /// follows every outcome.
    /// </summary>
    public static void SendFactoryProductFinishNow(long factoryId, int factoryRefID, long productId, int costCrystalSum, Core.Action underflowCrystalHandler) {
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FactoryProductFinishNowReq { 
            FactoryNo = (int)factoryId, 
            ProductNo = productId, 
            CostCrystalSum = costCrystalSum
        }).Ack<QuavaRix.FactoryProductFinishNowAck>((QuavaRix.FactoryProductFinishNowAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FactoryResult.Success) {
                // The whole ack is passed with the captured factory and product ids. The money
                // changes are applied in a separate job after it.
                JobHelper.Push(Jobs.ApplyFactoryProductFinishNow(_, factoryId, productId));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.Push(delegate {
                    // The log entry carries the factory reference as extra data through
                    // EventLog.WithData.
                    ManagerBase<EventLogManager>.Instance.OnMoneyChanged(
                        EventSources.FactoryProductFinishNow,
                        EventLog.WithData(EventKeys.FactoryRef, factoryRefID),
                        _.MoneyChangeList);
                });
            } else if (_.Result == QuavaRix.FactoryResult.UnderflowCrystal) {
                JobHelper.Push(underflowCrystalHandler);
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(
               delegate
               {
                   FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
                   data.Lock(false);
               });
        });
    }
    
    //農場
    public static void SendFarmAdd(int farmRefId, QuavaRix.GrPos pos, GOAction nextFun) {
        // Places a farm at pos. Unlike facilities and factories, there is no direction. Success
        // applies farm, money, main quest and achievement changes and then logs money. nextFun is
        // pushed for every result.
        ManagerBase<NetworkManager>.Instance.SendToTS(new QuavaRix.FarmAddReq { 
            FarmRef = farmRefId, 
            Pos = pos 
        }).Ack<QuavaRix.FarmAddAck>((QuavaRix.FarmAddAck _, NetJobContext context) => {
            if (_.Result == QuavaRix.FarmResult.Success) {
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                JobHelper.PushIf(_.MainQuestChangeList, delegate {
                    Jobs.ApplyQuestChanges(_.MainQuestChangeList, false);
                });
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));

                JobHelper.Push(delegate {
                    // Only the money changes are logged, with no farm reference.
                    ManagerBase<EventLogManager>.Instance.OnFarmAdd(_.MoneyChangeList);
                });
            } else {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(nextFun);
        });
    }
}

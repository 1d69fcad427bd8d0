/*
 * Client-side request senders for quest facility actions, time orders, the raft, ranches,
 * rankings, the fame hall and the road shop. Each method builds one request, sends it with
 * NetworkManager.SendToTS, and registers a typed Ack callback that branches on the result code. On
 * success the callback pushes jobs through JobHelper that apply the returned change lists; on
 * failure it pushes a warning built from the result name. Callers get control back through handler
 * arguments pushed from inside the ack. Some calls hold client state across the round trip: a
 * time-order lock and the raft Locked flag are set before sending and cleared from the ack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Talkative;
using Core;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;

public static partial class NetworkHelper
{
	#region [발송]
    #region [퀘스트]
    /// <summary>
    /// Sends a facility action for a main quest and, on success, applies only the returned
    /// main-quest changes. Nothing is handed back to the caller, so any follow-up must come from
    /// the quest changes themselves.
    /// </summary>
    public static void SendMainQuestFacilityAction(int facilityNo, int mainQuestRef)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(
			new MainQuestFacilityActionReq
			{
				FacilityNo = facilityNo,
                MainQuestRef = mainQuestRef
			});
        
		// The ack parameter is named "_" throughout this file; it is the server response, and
		// context is never read.
		job.Ack<MainQuestFacilityActionAck>((_, context) =>
		{
			if (_.Result == MainQuestResult.Success)
			{
				// The quest job is wrapped in a lambda, so ApplyQuestChanges is only called when
				// the pushed action runs. The Apply* calls elsewhere that are passed without a
				// lambda build their job at once, while the callback is running.
				JobHelper.PushIf(_.MainQuestChangeList,      () => Jobs.ApplyQuestChanges(_.MainQuestChangeList,      false));
			}
			else
			{
				// Every failure in this file goes through the same path: the enum name of the
				// result becomes the message key, and the whole response is passed along with it.
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
	#endregion
	
	#region [타이머오더]
    /// <summary>
    /// Supplies a box of a time order. The order is locked before the request goes out and is
    /// unlocked from the ack. The lock spans the whole round trip.
    /// </summary>
    public static void SendTimeOrderSupply(int timeOrderRef, short boxNo)
    {
        // Must come before SendToTS so the order is already locked while the request is in flight.
        ManagerBase<QuestManager>.Instance.LockTimeOrder(timeOrderRef);
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(
			new TimeOrderSupplyReq
			{
				TimeOrderRef = timeOrderRef,
                BoxNo = boxNo
			});
        
		job.Ack<TimeOrderSupplyAck>((_, context) =>
		{
			if (_.Result == TimeOrderResult.Success)
			{
                JobHelper.PushIf(_.TimeOrderChangeList, () => Jobs.ApplyTimeOrderChanges(_.TimeOrderChangeList));
                // Level, money, silo and barn changes are merged into one AssetArgs, so a single
                // acquire job presents them together.
                AssetArgs args = AssetArgs.New().
                                           Set(_.LevelChangeList).
                                           Set(_.MoneyChangeList).
                                           Set(_.SiloChangeList).
                                           Set(_.BarnChangeList);
                // The acquire job is skipped when the server returned none of the four lists; the
                // true third argument is passed only from this call in the file.
                JobHelper.PushIf(!args.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, args, true));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// Pushed outside the result branch, so the unlock and the isUpdated flag are set after
			// both success and failure. Moving this into the success branch would leave the order
			// locked after any error.
			JobHelper.Push(() => 
			    {
				    ManagerBase<QuestManager>.Instance.UnlockTimeOrder(timeOrderRef);
                    ManagerBase<QuestManager>.Instance.isUpdated = true;
                });   
		});
	}
    #endregion

    #region [기차화물]

    /// <summary>
    /// Asks the server to open the raft; openHandler is run only on success, after the raft changes
    /// are pushed.
    /// </summary>
    public static void SendRaftOpen(Core.Action openHandler)
    {
        NetJobContext          job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftOpenReq());
        
        job.Ack<RaftOpenAck>((_, context) =>
        {
            if (_.Result == RaftResult.Success)
            {
                JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
                
                // UIRaft 열기.
                JobHelper.Push(openHandler);
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
		});
	}

    /// <summary>
    /// Opens the raft immediately for a crystal cost given by the caller. The ack has three
    /// outcomes: success, crystal underflow, or a generic warning.
    /// </summary>
    public static void SendRaftOpenNow(int crystal, Core.Action ackHandler, Core.Action underflowCrystalHandler)
    {
        NetJobContext          job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftOpenNowReq
			{
				CostCrystal = crystal
			});
        
		job.Ack<RaftOpenNowAck>((_, context) =>
		{
			if (_.Result == RaftResult.Success)
			{
				// Raft and money changes are pushed before ackHandler, so the handler is pushed
				// after the state updates it may read.
				JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
				JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
				JobHelper.Push(ackHandler);
				// The lambda captures the response, so the event log reads the same
				// MoneyChangeList that was applied above.
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.RaftOpenNow, _.MoneyChangeList));
			}
            else if (_.Result == RaftResult.UnderflowCrystal)
            {
                JobHelper.Push(underflowCrystalHandler);
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
    
    /// <summary>
    /// Asks for help on one raft box. stuffRefID and count are not sent; they are used only for the
    /// event log entry on success.
    /// </summary>
    public static void SendRaftBoxNeedHelp(int boxNo, int stuffRefID, int count, GOAction nextFun)
    {
        NetJobContext          job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftBoxNeedHelpReq
			{
				BoxNo = (short)boxNo
			});
        
		job.Ack<RaftBoxNeedHelpAck>((_, context) =>
		{
			if (_.Result == RaftResult.Success)
			{
				JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRaftCellNeedHelp(stuffRefID, count, boxNo));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
			
            // nextFun is pushed after both success and failure, so a caller chain continues even
            // when the request failed.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
		});
	}


    /// <summary>
    /// Supplies items to one raft box. The three Fx ids are attached to the asset args so the
    /// acquire job knows which effect to play for exp, coin and heart gains.
    /// </summary>
    public static void SendRaftBoxSupply(int boxNo, int stuffRefID, int count, long coinFx, long expFx, long heartFx, GOAction nextFun)
    {
        NetJobContext          job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftBoxSupplyReq
			{
				BoxNo = (short)boxNo
			});
        
		job.Ack<RaftBoxSupplyAck>((_, context) =>
		{
			if (_.Result == RaftResult.Success)
			{
                AssetArgs assetArgs = AssetArgs.New().
                                           Set(_.LevelChangeList).
                                           Set(_.MoneyChangeList).
                                           Set(_.BarnChangeList).
										   Set(_.SiloChangeList).
										   Set(_.TicketChangeList).
                                           SetExpFxID(expFx).
                                           SetCoinFxID(coinFx).
                                           SetHeartFxID(heartFx);
                                           
				// AcquireAssets is called without the extra flag used in SendTimeOrderSupply.
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs));
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
				// raft 에서도 동일한 전문에서 퀘스트값을 주기 때문에 이곳에서도 퀘스트 갱신을 해줘야 한다.
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
				// assetArgs is captured by the lambda, so the log entry records the same merged
				// rewards that were pushed above.
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRaftBoxSupply(stuffRefID, count, boxNo, assetArgs));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
			
            JobHelper.PushIf(nextFun, () => nextFun.Do());
		});
	}

    
    /// <summary>
    /// Closes the current raft and claims its coin and raft-point rewards at the amounts the caller
    /// passes.
    /// </summary>
    public static void SendRaftClose(int rewardCoin, int rewardPoint, bool autoClose)
    {
		// raftData is read before the request and kept by the closure, so the close log receives
		// this same RaftData object.
		RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
		// Locked is set before sending and cleared from the ack. The raft stays locked for the
		// whole round trip.
		raftData.Locked = true;
		
		NetJobContext          job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftCloseReq
			{
				RewardCoin = rewardCoin,
                RewardRaftPoint = rewardPoint
			});
        
		job.Ack<RaftCloseAck>((_, context) =>
		{
			// Pushed before the result check, so the lock is released on success and on failure.
			// It fetches the raft again through GetRaft instead of using the captured reference.
			JobHelper.Push(() => ManagerBase<DataManager>.Instance.GetRaft().Locked = false);
			if (_.Result == RaftResult.Success)
			{
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
				// Fame changes are included here but not barn or silo changes, unlike the box
				// supply paths.
				AssetArgs assetArgs = AssetArgs.New().
				                           Set(_.LevelChangeList).
				                           Set(_.MoneyChangeList).
										   Set(_.TicketChangeList).
										   Set(_.FameChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs));
				// A close can also advance quests, achievements and both goal events. Each is
				// pushed only under PushIf on its own list.
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
				JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
				JobHelper.PushIf(_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(_.GoalItemEventChangeList));
				JobHelper.PushIf(_.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(_.GoalAchieveEventChangeList));
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRaftClose(raftData, autoClose, assetArgs));
			}
			else
			{
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    
    /// <summary>
    /// Supplies a box for another player's help request; the current town id is read before
    /// sending, so the log records the town at request time.
    /// </summary>
    public static void SendRaftBoxSupplyHelp(int boxNo, int stuffRefID, int count, long coinFx, long expFx, long heartFx, GOAction nextFun)
    {
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftBoxSupplyHelpReq
			{
				BoxNo = (short)boxNo
			});
        
		job.Ack<RaftBoxSupplyHelpAck>((_, context) =>
		{
			if (_.Result == RaftResult.Success)
			{
                // Same asset bundle as SendRaftBoxSupply plus fame changes, with the same Fx ids
                // attached.
                AssetArgs assetArgs = AssetArgs.New().
                                           Set(_.LevelChangeList).
                                           Set(_.MoneyChangeList).
                                           Set(_.BarnChangeList).
										   Set(_.SiloChangeList).
                                           Set(_.TicketChangeList).
                                           Set(_.FameChangeList).
                                           SetExpFxID(expFx).
                                           SetCoinFxID(coinFx).
                                           SetHeartFxID(heartFx);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs));
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
				// raft 에서도 동일한 전문에서 퀘스트값을 주기 때문에 이곳에서도 퀘스트 갱신을 해줘야 한다.
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
				// Unlike OnRaftBoxSupply, this log call takes the town id and no box number.
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRaftCellSupplyHelp(townID, stuffRefID, count, assetArgs));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
			
            JobHelper.PushIf(nextFun, () => nextFun.Do());
		});
	}
	
	/// <summary>
	/// Closes a help request on one raft box; townID is read here but only the box number is sent.
	/// </summary>
	public static void SendRaftBoxHelpClose(int boxNo, GOAction nextFun)
    {
        long townID = ManagerBase<DataManager>.Instance.GetTown().ID;
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RaftBoxHelpCloseReq
			{
				BoxNo = (short)boxNo
			});
        
		job.Ack<RaftBoxHelpCloseAck>((_, context) =>
		{
			if (_.Result == RaftResult.Success)
			{
				JobHelper.PushIf(_.RaftChangeList, Jobs.ApplyRaftChange(_.RaftChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

            // As in the other box calls, nextFun is pushed after both success and failure.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
		});
	}
    #endregion

	#region [물탱크]
    /// <summary>
    /// Places a new ranch by reference id at a grid position and direction; the cost comes back as
    /// a money change.
    /// </summary>
    public static void SendRanchAdd(int ranchRefId, GrPos pos, QuavaRix.Blueprint.Direction dir, GOAction nextFun)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RanchAddReq
			{
				RanchRef = ranchRefId,
				Pos = pos,
                Direction = dir
			});
        
		job.Ack<RanchAddAck>((_, context) =>
		{
			if (_.Result == RanchResult.Success)
			{
				JobHelper.PushIf(_.RanchChangeList, Jobs.ApplyRanchChange(_.RanchChangeList));
				JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
				// The event log gets the reference id passed by the caller, not a value from the
				// response.
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRanchAdd(ranchRefId, _.MoneyChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

            // Uses Push instead of the PushIf used for the raft nextFun arguments, and runs after
            // both success and failure.
            JobHelper.Push(nextFun);
		});
	}

    /// <summary>
    /// Moves a placed ranch. There is no callback, so the caller learns of the outcome only through
    /// the applied ranch changes or the warning.
    /// </summary>
    public static void SendRanchMove(int ranchNo, GrPos pos, QuavaRix.Blueprint.Direction dir)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RanchMoveReq
			{
				RanchNo = ranchNo,
				Pos = pos,
                Direction = dir
			});
        
		job.Ack<RanchMoveAck>((_, context) =>
		{
			if (_.Result == RanchResult.Success)
			{
				JobHelper.PushIf(_.RanchChangeList, Jobs.ApplyRanchChange(_.RanchChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    /// <summary>
    /// Removes a ranch by its instance number; only RanchNo goes into the request.
    /// </summary>
    public static void SendRanchRemove(int ranchNo, int ranchRefID)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RanchRemoveReq
			{
				RanchNo = ranchNo
			});
        
		job.Ack<RanchRemoveAck>((_, context) =>
		{
			if (_.Result == RanchResult.Success)
			{
				JobHelper.PushIf(_.RanchChangeList, Jobs.ApplyRanchChange(_.RanchChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
    

    /// <summary>
    /// Finishes a ranch whose build time is over; completion can change both main and side quests.
    /// </summary>
    public static void SendRanchComplete(int ranchNo, Core.Action ackHandler)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RanchCompleteReq
			{
				RanchNo = ranchNo
			});
        
		job.Ack<RanchCompleteAck>((_, context) =>
		{
			if (_.Result == RanchResult.Success)
			{
				JobHelper.PushIf(_.RanchChangeList, Jobs.ApplyRanchChange(_.RanchChangeList));
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                // Side-quest changes go through the same ApplyQuestChanges as main quests, with
                // the same false flag.
                JobHelper.PushIf(_.SideQuestChangeList, () => Jobs.ApplyQuestChanges(_.SideQuestChangeList, false));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// ackHandler is pushed after every result, success or failure.
			JobHelper.Push(ackHandler);
		});
	}

    /// <summary>
    /// Completes a ranch at once for a crystal sum given by the caller.
    /// </summary>
    public static void SendRanchCompleteNow(int ranchNo, int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RanchCompleteNowReq
			{
				RanchNo = ranchNo,
				CostCrystalSum = costCrystalSum
			});
        
		job.Ack<RanchCompleteNowAck>((_, context) =>
		{
			if (_.Result == RanchResult.Success)
			{
				JobHelper.PushIf(_.RanchChangeList, Jobs.ApplyRanchChange(_.RanchChangeList));
				JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                JobHelper.PushIf(_.SideQuestChangeList, () => Jobs.ApplyQuestChanges(_.SideQuestChangeList, false));
				
				// Money is logged under the RanchCompleteNow source, parallel to RaftOpenNow
				// above.
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.RanchCompleteNow, _.MoneyChangeList));
			}
            else if (_.Result == RanchResult.UnderflowCrystal)
            {
                // On underflow the caller's handler runs and no warning is shown.
                JobHelper.Push(underflowCrystalHandler);
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// ackHandler is pushed for all three outcomes, including after
			// underflowCrystalHandler. A caller that passes both gets two callbacks on underflow.
			JobHelper.Push(ackHandler);
		});
	}
	#endregion

    #region [랭킹전시회]
    /// <summary>
    /// Fetches one ranking list for a period and category and stores it in the ranking list data
    /// under that key.
    /// </summary>
    public static void SendRankingRecord(Blueprint.RankingPeriod period, Blueprint.RankingCategory category, GOAction nextFun)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RankingRecordReq
			{
				Period = period,
				Category = category
			});

		job.Ack<RankingRecordAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
				// category and period come from the method arguments, not from the response, so
				// the data is filed under the key that was asked for.
				JobHelper.Push(() => ManagerBase<DataManager>.Instance.GetRankingListData().SetRankingData(category, period, _.Ranking));
                // nextFun is called only on success and is pushed after the store job, so it runs
                // once the list is stored.
                JobHelper.Push(() => nextFun.Do());
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    /// <summary>
    /// Fetches the details of a single ranker by avatar id; only AvatarId is sent.
    /// </summary>
    public static void SendRankingRanker(long avatarId, int rank, GOAction<RankingRanker> ackHandler = null)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RankingRankerReq {
			AvatarId = avatarId
		});

		job.Ack<RankingRankerAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
				// ackHandler is optional; when given it receives the Ranker from the response.
				JobHelper.PushIf(ackHandler, () => ackHandler.Do(_.Ranker));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
    
    
    /// <summary>
    /// Fetches the player's past ranking results. The handler receives the raw list from the
    /// response.
    /// </summary>
    public static void SendRankingResultRecord(GOAction<List<RankingResultRecord>> ackHandler = null)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RankingResultRecordReq());

		job.Ack<RankingResultRecordAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
                // A success response with no list skips the handler without any warning, so
                // callers cannot tell this case apart from a missing callback.
                if (_.ResultRecordList != null)
                {
                    JobHelper.PushIf(ackHandler, () => ackHandler.Do(_.ResultRecordList));
                }
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    /// <summary>
    /// Collects the reward for one ranking turn in the given category. The period is always sent as
    /// Daily, whatever the caller is showing.
    /// </summary>
    public static void SendRankingRewardCollect(Blueprint.RankingCategory category, long turnId, long storageFxID, long coinFxID, long crystalFxID, long heartFxID)
    {
        var req = new RankingRewardCollectReq
            				{
            					Period = Blueprint.RankingPeriod.Daily,
								Category = category,
								TurnId = turnId
            				};
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(req);

		job.Ack<RankingRewardCollectAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
				JobHelper.PushIf(_.RankingChangeList, Jobs.ApplyRankingChanges(_.RankingChangeList));
				// storageFxID is set as both the barn and the silo effect, so either storage plays
				// the same effect.
				AssetArgs assetArgs = AssetArgs.New().
				                           Set(_.MoneyChangeList).
				                           Set(_.BarnChangeList).
										   Set(_.SiloChangeList).
										   Set(_.ClothBagChangeList).
										   Set(_.FurnitureChangeList).
										   SetCrystalFxID(crystalFxID).
				                           SetCoinFxID(coinFxID).
				                           SetHeartFxID(heartFxID).
				                           SetBarnFxID(storageFxID).
				                           SetSiloFxID(storageFxID);
                       
				// This path uses ApplyAssets, where the raft and time-order paths use
				// AcquireAssets with a screen position.
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
				// Rewards can also arrive as mail; those go through AcquireMail at the zero
				// position.
				JobHelper.PushIf(_.MailChangeList, Jobs.AcquireMail(Vector2.zero, _.MailChangeList));
				JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRankingRewardCollect(assetArgs));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
    #endregion

    #region [명예랭킹전시회]
    /// <summary>
    /// Fetches the fame ranking, first applying any fame changes the server attaches to the
    /// response.
    /// </summary>
    public static void SendFameRankingRecord(GOAction nextFun)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new FameRankingRecordReq());

		job.Ack<FameRankingRecordAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
				AssetArgs assetArgs = AssetArgs.New().
					Set(_.FameChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
				// Replaces the whole stored fameRankingData with the response object.
				JobHelper.Push(() => ManagerBase<DataManager>.Instance.GetRankingListData().fameRankingData = _.FameRanking);
                // As with the ranking record, nextFun runs only on success.
                JobHelper.Push(() => nextFun.Do());
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    /// <summary>
    /// Fame counterpart of SendRankingRanker: same request shape, same optional handler.
    /// </summary>
    public static void SendFameRankingRanker(long avatarId, int rank, GOAction<FameRankingRanker> ackHandler = null)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new FameRankingRankerReq {
			AvatarId = avatarId
		});

		job.Ack<FameRankingRankerAck>((_, context) =>
		{
			if (_.Result == RankingResult.Success)
			{
				JobHelper.PushIf(ackHandler, () => ackHandler.Do(_.Ranker));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}
    #endregion

    #region [명예의전당]
    /// <summary>
    /// Loads one hall of the fame hall by number; the data is stored under the hallNo that was
    /// asked for.
    /// </summary>
    public static void SendFameHallRecord(short hallNo, GOAction nextFun)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new FameHallRecordReq
			{
				HallNo = hallNo
			});
        
		job.Ack<FameHallRecordAck>((_, context) =>
		{
			if (_.Result == FameHallResult.Success)
			{
                JobHelper.Push(() => ManagerBase<DataManager>.Instance.GetRankingListData().SetFameHallData(hallNo, _.Hall));
                JobHelper.Push(() => nextFun.Do());
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

	/// <summary>
	/// Adds a comment to a fame hall turn; the text is sent as given by the caller.
	/// </summary>
	public static void SendFameHallComment(long turnID, short hallNo,string comment, GOAction nextFun)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new FameHallCommentAddReq
			{
				TurnId = turnID,
				HallNo = hallNo,
                Text = comment
			});

		job.Ack<FameHallCommentAddAck>((_, context) =>
		{
			// The branch is inverted, and success needs no client-side change.
			if (_.Result != FameHallResult.Success)
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

		    // nextFun is pushed with plain Push after both outcomes, so a caller can reload
		    // comments either way.
		    JobHelper.Push(() => nextFun.Do());
        });
	}

    /// <summary>
    /// Reloads the comments of one fame hall turn and passes them to the ranking widget.
    /// </summary>
    public static void SendFameHallRefreshComment(long turnID, short hallNo, GOAction nextFun)
    {
		NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new FameHallCommentReq
			{
				TurnId = turnID,
				HallNo = hallNo				
			});

		job.Ack<FameHallCommentAck>((_, context) =>
		{
			if (_.Result == FameHallResult.Success)
			{
				JobHelper.Push(() =>
				{
    				// The widget is looked up by its registered name when the job runs. If it has
    				// been closed by then, the lookup returns null and the comments are dropped.
    				RankingWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");
    
                    if (widget != null)
                    {
                        widget.ChangeFameHallCommentData(_.Comment);
                    }
                });
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

		    // nextFun is optional here and is pushed after both outcomes.
		    JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
	}
	#endregion

	#region [노점]
    /// <summary>
    /// Puts items from storage up for sale in a road shop slot at a coin price, with an advertising
    /// state.
    /// </summary>
    public static void SendRoadShopItemSell(short slotNo, int storageItemRefId, int priceCoin, short count, RoadShopItemAdvertState adState)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RoadShopItemSellReq
			{
				SlotNo = slotNo,
                StuffItemRef = storageItemRefId,
                Price = priceCoin,
                Count = count,
                AdvertState = adState
			});
        
		job.Ack<RoadShopItemSellAck>((_, context) =>
		{
			if (_.Result == RoadShopResult.Success)
			{
                // Pushed without a condition, so the advert time is always overwritten by the
                // value in the response.
                JobHelper.Push(Jobs.ApplyMyRoadShopCanAdAt(_.CanAdvertAt));     // 광고를 가능한 시간 갱신.
				JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
				JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
                AssetArgs assetArgs = AssetArgs.New().
				                           Set(_.SiloChangeList).
				                           Set(_.BarnChangeList);
                // Pushed with no IsEmpty check, unlike the raft paths, so an apply job is queued
                // even when both storage lists are absent.
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
                // The log uses the caller's arguments, so it records the requested price and
                // count, not values from the response.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRoadShopItemSell(storageItemRefId, count, priceCoin, slotNo, assetArgs));
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    /// <summary>
    /// Lists items for a trade with a named trader, asking for another item in return instead of
    /// coins.
    /// </summary>
    public static void SendRoadShopItemSellTrade(short slotNo, int storageItemRefId, short count, long traderId, int tradeItemRef, short tradeItemCount, string nickname)
    {
        NetJobContext job = ManagerBase<NetworkManager>.Instance.SendToTS(new RoadShopItemTradeSellReq
			{
				SlotNo = slotNo,
                StuffItemRef = storageItemRefId,
                Count = count,
                TraderId = traderId,
                TradeItemRef = tradeItemRef,
                TradeItemCount = tradeItemCount
			});
        
		job.Ack<RoadShopItemTradeSellAck>((_, context) =>
		{
			if (_.Result == RoadShopResult.Success)
			{
                AssetArgs assetArgs = AssetArgs.New().
                                           Set(_.SiloChangeList).
                                           Set(_.BarnChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));
				JobHelper.PushIf(_.RoadShopChangeList, Jobs.ApplyRoadShopChange(_.RoadShopChangeList));
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
				JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));
								
                // nickname is never sent; it is used only to fill in the success alert text.
                JobHelper.Push(() => ManagerBase<WidgetManager>.Instance.AlertWithString(AlertMessageType.Info, StringUtil.GetUIString("Trade_RegistSuccess", nickname)));
                // The trade log takes the same caller arguments that were sent, plus the merged
                // storage changes.
                JobHelper.Push(() => ManagerBase<EventLogManager>.Instance.OnRoadShopItemSellTrade(storageItemRefId, count, traderId, tradeItemRef, tradeItemCount, slotNo, assetArgs));
            }
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});
	}

    #endregion

	#endregion
}

/*
 * Sends aquarium, board order, chat, one-to-one chat and boat requests to the server and reacts to
 * each reply. Each method builds a request, sends it with NetworkManager.Instance.SendToTS, and
 * registers an Ack callback that branches on the reply's Result value. Inside the callbacks, data
 * updates, UI changes and event logging are pushed onto JobHelper rather than run on the spot, so
 * they run in the order they were queued. Success usually pushes one apply job per change list,
 * some failure results push caller handlers or widgets, and any other result pushes a warning
 * built from the result name. Several methods end by pushing a caller continuation whatever the
 * result was.
 */
using System;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 서버통신 매크로
/// <para> Send 했을때 자주사용되는 부분들을 일원화 시킴 </para>
/// <para> 네이밍 규칙은 Send[RequestTable Name][Activity] 형식으로 사용 </para>
/// </summary>
public static partial class NetworkHelper
{
	// *주의* : 각 매크로는 Send 를 담당하며, Response 의 UI처리는 Jobs 에서 처리해야함.

	// *중요함* UI처리는 다른 보낸 통신이 Callback 되고 난 이후 처리해야 올바르게 동기 되기 때문에 JobHelper 를 사용해서 처리할 것!!!

	// *중요함* 이런 네트워크 매크로는 네트워크 처리뿐 아니라 , TS로직에 대한 오류 검증, 이벤트 조류도 같이방생한다!
	// 따라서, 네트워크 처리를 하고 싶은 부분은 상위인증부인 이곳에서 처리를 해야 할 것이다.

	/// <summary>
	/// 어항 트리트먼트 완료 및 보상 요청
	/// </summary>
	public static void SendAquariumComplete(Core.Action ackHandler)
	{
        // The reply carries no money change, so a success only refreshes aquarium state and fish
        // rewards.
        NetworkManager.Instance.SendToTS(
			new AquariumCompleteReq()
		)
		.Ack<AquariumCompleteAck>((_, context) =>
		{
			if (_.Result == AquariumResult.Success)
			{
				// The apply job is built from the list before PushIf checks it, because C#
				// evaluates both arguments first. The aquarium change job is queued ahead of the
				// fish reward job.
				JobHelper.PushIf(_.AquariumChangeList, Jobs.ApplyAquariumChange(_.AquariumChangeList));
				JobHelper.PushIf(_.FishRewardInfo, Jobs.ApplyAquariumChangeFishReward(_.FishRewardInfo));
			}
			else
			{
				// The warning text is the result enum's name, and the whole reply is passed along
				// with it.
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// response 처리 후 받은 이벤트 발송
            JobHelper.Push(ackHandler);
		});
	}


	/// <summary>
	/// Asks the server to finish the aquarium at once for costCrystalSum crystals. A crystal
	/// shortfall is not shown as a warning; instead the caller's underflowCrystalHandler is queued.
	/// ackHandler is queued last on every path, so it runs after whichever branch's jobs were
	/// queued.
	/// </summary>
	public static void SendAquariumCompleteNow(int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler)
	{
		NetworkManager.Instance.SendToTS(
			new AquariumCompleteNowReq
			{
				CostCrystalSum = costCrystalSum,
			}
		).Ack<AquariumCompleteNowAck>((_, context) =>
		{
			if (_.Result == AquariumResult.Success)
			{
				JobHelper.PushIf(_.AquariumChangeList, Jobs.ApplyAquariumChange(_.AquariumChangeList));
				JobHelper.PushIf(_.FishRewardInfo, Jobs.ApplyAquariumChangeFishReward(_.FishRewardInfo));
				// The money job is queued after the aquarium and reward jobs, so balances refresh
				// last of the three.
				JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
				
				JobHelper.Push(() =>
				{
					// The log reads the same MoneyChangeList that the money job applies, tagged
					// with the AquariumCompleteNow event source.
					ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.AquariumCompleteNow, _.MoneyChangeList);
				});
			}
			else if (_.Result == AquariumResult.UnderflowCrystal)
			{
				JobHelper.Push(underflowCrystalHandler);
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// response 처리 후 받은 이벤트 발송
            JobHelper.Push(ackHandler);
        });
	}

	/// <summary>
	/// 어항 물고기 추가 요청
	/// </summary>
	public static void SendAquariumFishAdd(int fishRefID, short fishGrade, int fishSize)
	{
		// The town ID is read before the send and captured by the callback, so the log reports the
		// town that was current when the request went out.
		var town = ManagerBase<DataManager>.Instance.GetTown();
		long townID = town.ID;

		// Grade and size travel in the request, but only fishRefID and fishGrade reach the event
		// log.
		NetworkManager.Instance.SendToTS(
			new AquariumFishAddReq
			{
				FishRef = fishRefID,
				FishGrade = fishGrade,
				FishSize = fishSize,
			}
		).Ack<AquariumFishAddAck>((_, context) =>
		{
			if (_.Result == AquariumResult.Success)
			{
				JobHelper.PushIf(_.AquariumChangeList, Jobs.ApplyAquariumChange(_.AquariumChangeList));
				// A fish added to the aquarium also changes the keepnet, so both change lists are
				// applied, aquarium first.
				JobHelper.PushIf(_.FishKeepnetChangeList, Jobs.ApplyKeepnetChange(_.FishKeepnetChangeList));
				JobHelper.PushIf(_.FishRewardInfo, Jobs.ApplyAquariumChangeFishReward(_.FishRewardInfo));

				JobHelper.PushIf(_.MainQuestChangeList, () =>
				{
					// ApplyQuestChanges is called inside a lambda, so it runs when the job is
					// reached rather than when the reply arrives.
					Jobs.ApplyQuestChanges(_.MainQuestChangeList);
				});

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnAquariumFishAdd(townID, fishRefID, fishGrade);
				});
			}
			else if (_.Result == AquariumResult.OverflowRiverFishTank
				|| _.Result == AquariumResult.OverflowSeaFishTank)
			{
				JobHelper.Push(() =>
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView<FishingMessageWidget>("Fishing Message Widget",
						GUIViewOption.Default,
						__ => { __.message = FishingMessage.AquariumFull; }
					);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});

    }

	/// <summary>
	/// 어항 물고기 판매 요청
	/// </summary>
	public static void SendAquariumFishSell(int fishNo, int fishRefID, int grade, GOAction ackHandler)
	{
		// The request identifies the fish only by fishNo. fishRefID and grade are kept for the
		// sell log.
		var town = ManagerBase<DataManager>.Instance.GetTown();
		long townID = town.ID;

        NetworkManager.Instance.SendToTS(
			new AquariumFishRemoveReq
			{
				FishNo = fishNo,
			}
		).Ack<AquariumFishRemoveAck>((a, context) =>
		{
			if (a.Result == AquariumResult.Success)
			{
				JobHelper.PushIf(a.AquariumChangeList, Jobs.ApplyAquariumChange(a.AquariumChangeList));
				JobHelper.PushIf(a.FishRewardInfo, Jobs.ApplyAquariumChangeFishReward(a.FishRewardInfo));
				// ackHandler runs only on success, after the aquarium and reward jobs. On failure
				// the caller gets only the warning.
				JobHelper.PushIf(ackHandler, () =>
				{
					ackHandler.Do();
				});

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnAquariumFishSell(townID, fishRefID, grade);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// 어항 생산보상 수령 요청
	/// </summary>
	public static void SendAquariumFishRewardCollect(int reward, Transform target)
	{
		// 통신 중간에 어항 연출 방지 (물고기 품평회, 먹이 공급)
		ManagerBase<BuildingManager>.Instance.FindAquariumController().GetData().Lock(true);
		
		// The town ID is read while the aquarium is already locked and before the send.
		var town = ManagerBase<DataManager>.Instance.GetTown();
		long townID = town.ID;

		NetworkManager.Instance.SendToTS(
			new AquariumFishRewardCollectReq
			{
				Reward = reward,
			}
		).Ack<AquariumFishRewardCollectAck>((_, context) =>
		{
			if (_.Result == AquariumResult.Success)
            {
                JobHelper.PushIf(_.FishRewardInfo, Jobs.ApplyAquariumChangeFishReward(_.FishRewardInfo));
				// The lambda checks target when the job runs, not when the reply arrives. A
				// Transform that is null or destroyed by then falls back to acquiring at
				// Vector2.zero instead of at the target's world position.
				JobHelper.PushIf(_.MoneyChangeList, () => 
				{
					if (target != null)
					{
						JobHelper.Push(Jobs.AcquireAssetsInField(target.position, 1f, AssetArgs.New().Set(_.MoneyChangeList), false));
					}
					else
					{
						JobHelper.Push(Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(_.MoneyChangeList), false));
					}
				});

				JobHelper.Push(() =>
				{
					// The log receives the reply's MoneyChangeList even if the acquisition job
					// above was skipped.
					ManagerBase<EventLogManager>.Instance.OnAquariumFishRewardCollect(townID, _.MoneyChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// The unlock is queued after either branch, so the aquarium stays locked until all
			// jobs queued before it have run.
			JobHelper.Push(() => 
			{
				ManagerBase<BuildingManager>.Instance.FindAquariumController().GetData().Lock(false);
			});
		});
	}

	/// <summary>
	/// 어항 먹이를 주고 추가로 획득한 생산품 수령 요청
	/// </summary>
	public static void SendAquariumFishFeedRewardCollect(FishHabitat habitat, Transform target)
	{
		// The context returned by SendToTS is kept in a local and the Ack is attached in a
		// separate statement; the effect is the same as chaining.
		var cxt = NetworkManager.Instance.SendToTS(
			new AquariumFishFeedRewardCollectReq
			{
				Habitat = habitat,
			}
		);
		cxt.Ack<AquariumFishFeedRewardCollectAck>((a, context) =>
		{
			if (a.Result == AquariumResult.Success)
			{
				// Only aquarium state is refreshed here. The reply's other fields are not read.
				JobHelper.PushIf(a.AquariumChangeList, Jobs.ApplyAquariumChange(a.AquariumChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

    /// <summary>
    /// 어항 먹이 공급 요청
    /// </summary>
    public static void SendAquariumFishFeed(FishHabitat habitat)
    {
		var town = ManagerBase<DataManager>.Instance.GetTown();
		long townID = town.ID;

		NetworkManager.Instance.SendToTS(
			new AquariumFishFeedReq
			{
				Habitat = habitat,
			}
		).Ack<AquariumFishFeedAck>((a, context) =>
		{
			if (a.Result == AquariumResult.Success)
			{
				// 먹이 컨테이너에 대한 정보 갱신
				JobHelper.PushIf(a.AquariumFishFeedInfo, Jobs.ApplyAquariumFishFeedChange(a.AquariumFishFeedInfo));

				// 어항생산품정보 갱신
				JobHelper.PushIf(a.AquariumChangeList, Jobs.ApplyAquariumChange(a.AquariumChangeList));

				// 재화 및 생산품 갱신
				var assetArgs = AssetArgs.New()
					.Set(a.MoneyChangeList)
					.Set(a.TicketChangeList)
					;
				// The condition is a bool rather than a list, so the acquisition is queued only
				// when money or ticket changes exist. The same assetArgs object is also handed to
				// the log.
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

				JobHelper.Push(() =>
				{
					// NOTE: enum 값에 의존하지 말고 ref data 상 테이블 하드코딩으로 사용할 것
					ManagerBase<EventLogManager>.Instance.OnAquariumFishFeed(townID, (habitat == FishHabitat.River) ? 0 : 1, assetArgs);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// 게시판 계약 목록 오픈 요청
	/// <para>오픈 이후 목록의 계약이 없으면 결과값으로 타운의 계약패키지 참조값이 반환됨</para>
	/// </summary>
	public static void SendBoardOrderOpen()
	{
		// The request has no fields; the reply's board order changes are applied on success.
		NetworkManager.Instance.SendToTS(
			new BoardOrderOpenReq
			{

			}
		).Ack<BoardOrderOpenAck>((a, context) =>
		{
			if (a.Result == BoardOrderResult.Success)
			{
				JobHelper.PushIf(a.BoardOrderChangeList, Jobs.ApplyBoardOrderChanges(a.BoardOrderChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// 게시판 계약 거절(거절비) 요청
	/// </summary>
	public static void SendBoardOrderRefuse(BoardOrderItemData order, GOAction ackHandler)
	{
		// Only the slot number identifies the order. ackHandler is queued after either branch, and
		// only when it is non-null.
		NetworkManager.Instance.SendToTS(
			new BoardOrderItemRefuseReq
			{
				SlotNo = order.SlotNo,
			}
		).Ack<BoardOrderItemRefuseAck>((a, context) =>
		{
			if (a.Result == BoardOrderResult.Success)
			{
				JobHelper.PushIf(a.BoardOrderChangeList, Jobs.ApplyBoardOrderChanges(a.BoardOrderChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.PushIf(ackHandler, () =>
			{
				ackHandler.Do();
			});
		});
	}

	/// <summary>
	/// 게시판 계약 공급 요청
	/// </summary>
	public static void SendBoardOrderSupply(BoardOrderItemData order, GOAction ackHandler, Core.Action underflowCrystalHandler = null)
	{
		// The avatar is fetched before the send so DeliveringOrder can be set at once. The failure
		// branches clear it through a fresh GetMyAvatar call inside a job.
		var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// DeliveringOrder is set before the request goes out, so the delivery animation can start
		// without waiting for the reply. Both failure branches clear it again.
		myAvatar.DeliveringOrder = order;		// 이 시점에 네트워크가 아닌 비동기 연출이기 때문에...

        NetworkManager.Instance.SendToTS(
			new BoardOrderItemSupplyReq
			{
				SlotNo = order.SlotNo,
			}
		).Ack<BoardOrderItemSupplyAck>((_, context) =>
		{
			if (_.Result == BoardOrderResult.Success)
			{
				// Silo and barn changes are merged into one args object, which is applied without
				// an acquisition animation and reused for the supply log.
				var args = AssetArgs.New()
					.Set(_.SiloChangeList)
					.Set(_.BarnChangeList)
					;
                JobHelper.Push(Jobs.ApplyAssets(args));

                // Bingo, board, quest, achievement and goal event changes are queued in that order
                // after the storage changes.
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

				JobHelper.PushIf(_.BoardOrderChangeList, Jobs.ApplyBoardOrderChanges(_.BoardOrderChangeList));

				JobHelper.PushIf(_.MainQuestChangeList, () =>
				{
					Jobs.ApplyQuestChanges(_.MainQuestChangeList);
				});
				JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));

				JobHelper.PushIf(_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(_.GoalItemEventChangeList));
				JobHelper.PushIf(_.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(_.GoalAchieveEventChangeList));

				// The board's supplied state and the return to the basic UI state are queued after
				// every apply job, so the scene updates once all data is in place.
				JobHelper.Push(() =>
				{
					GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.SetOrderSupplied();
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
				});

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnBoardOrderItemSupply(order.SlotNo, args);
				});
			}
			else if (_.Result == BoardOrderResult.UnderflowCrystal)
			{
				// DeliveringOrder is cleared in a job queued ahead of underflowCrystalHandler, so
				// the handler runs with no delivery in progress.
				JobHelper.Push(() => ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder = null);
				JobHelper.Push(underflowCrystalHandler);
			}
			else
			{
                // Any other failure also clears DeliveringOrder before the warning is shown.
                JobHelper.Push(() =>
                {
                    ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder = null;
                });

				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// response 처리 후 받은 이벤트 발송
			JobHelper.Push(ackHandler);
		});
	}
	/// <summary>
	/// 게시판 계약 보상 수령 요청
	/// </summary>
	public static void SendBoardOrderRewardCollect(BoardOrderItemData order, Vector3 position)
	{
        // This holds whatever order.MaterialList referred to at send time. The collect log uses it
        // instead of reading the order again after board changes are applied.
        var materials = order.MaterialList;

        NetworkManager.Instance.SendToTS(
			new BoardOrderItemCollectReq
			{
				SlotNo = order.SlotNo,
			}
		).Ack<BoardOrderItemCollectAck>((_, context) =>
		{
			if (_.Result == BoardOrderResult.Success)
			{
				JobHelper.PushIf(_.BoardOrderChangeList, Jobs.ApplyBoardOrderChanges(_.BoardOrderChangeList));
				// Level and money changes are merged and acquired at the given world position; the
				// second argument is 1, matching the aquarium reward collect call.
				JobHelper.Push(Jobs.AcquireAssetsInField(position, 1, AssetArgs.New()
					.Set(_.LevelChangeList)
					.Set(_.MoneyChangeList)
					, false));

				JobHelper.Push(() =>
				{
					GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.SetOrderDelivered();
				});

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnBoardOrderItemCollect(order.SlotNo, materials, _.LevelChangeList, _.MoneyChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// order.Locked is cleared after either branch. This method never sets it; it only
			// releases it once the reply's jobs have run.
			JobHelper.Push(() =>
			{
				order.Locked = false;
			});
		});
	}

	/// <summary>
	/// 게시판 계약 냉각시간 스킵 요청
	/// </summary>
	public static void SendBoardOrderSkipCoolTime(BoardOrderItemData order, GOAction ackHandler, Core.Action underflowCrystalHandler)
	{
		// Skipping the cooldown costs crystals. On success the money change is applied before the
		// board changes, and the log receives the same money list.
		NetworkManager.Instance.SendToTS(
			new BoardOrderItemSkipCoolTimeReq
			{
				SlotNo = order.SlotNo,
			}
		)
		.Ack<BoardOrderItemSkipCoolTimeAck>((_, context) =>
		{
			if (_.Result == BoardOrderResult.Success)
			{
				JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
				JobHelper.PushIf(_.BoardOrderChangeList, Jobs.ApplyBoardOrderChanges(_.BoardOrderChangeList));

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnBoardOrderItemSkipCoolTime(order.SlotNo, _.MoneyChangeList);
				});
			}
			else if (_.Result == BoardOrderResult.UnderflowCrystal)
			{
				// A crystal shortfall queues the caller's handler instead of a warning, and
				// ackHandler still follows it.
				JobHelper.Push(underflowCrystalHandler);
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			JobHelper.PushIf(ackHandler, () =>
			{
				ackHandler.Do();
			});
		});
	}


	//
	// 채팅 프로토콜
	//

	public static void SendChatChannelSwitch(int chatChannelRef)
	{
		// The local channel is recorded only after the server accepts the switch, and only inside
		// a job.
		NetworkManager.Instance.SendToTS(
			new ChatChannelSwitchReq
			{
				ChannelRef = chatChannelRef,
			})
		.Ack<ChatChannelSwitchAck>((a, context) =>
		{
			if (a.Result == ChatResult.Success)
			{
				JobHelper.Push(() =>
				{
					// The channel number is stored before the widget refreshes, so the refresh
					// sees the new channel. Global chat is cleared afterward.
					ManagerBase<DataManager>.Instance.chatChannel = chatChannelRef;
					var widget = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");
					if (widget != null)
					{
						widget.RefreshChatChannel();
					}
					ManagerBase<DataManager>.Instance.ClearGloablChat();
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	public static void SendChatChannelSend(string message)
	{
		// The sent message is not added to local chat here. Success only locks the chat widget's
		// input until the reply's CanSendAt time and logs the message.
		NetworkManager.Instance.SendToTS(
			new ChatChannelSendReq
			{
				Message = message,
			})
		.Ack<ChatChannelSendAck>((_, context) =>
		{
			if (_.Result == ChatResult.Success)
			{
				JobHelper.Push(() =>
				{
					var widget = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");
					// When the chat widget is not open, the lock is skipped but the log still
					// happens.
					if (widget != null)
					{
						widget.ChannelLockView(true, _.CanSendAt);
					}

					ManagerBase<EventLogManager>.Instance.OnChatChannel(message);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}
		});

	}

	public static void SendChatGroupSend(string message)
	{
		// Success only logs the message with the current town ID, which is read when the job runs,
		// not captured at send time.
		NetworkManager.Instance.SendToTS(
			new ChatGroupSendReq
			{
				Message = message,
			})
		.Ack<ChatGroupSendAck>((a, context) =>
		{
			if (a.Result == ChatResult.Success)
			{
				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnChatTown(ManagerBase<DataManager>.Instance.GetTown().ID, message);
				});

			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});

	}

	public static void SendChatMegaphoneSend(string message, GOAction nextFun)
	{
		// The megaphone spends tickets: the reply's ticket changes are applied, the same args are
		// logged, and nextFun runs after either branch.
		NetworkManager.Instance.SendToTS(
			new ChatMegaphoneSendReq
			{
				Message = message,
			})
		.Ack<ChatMegaphoneSendAck>((a, context) =>
		{
			if (a.Result == ChatResult.Success)
			{
				var assetArgs = AssetArgs.New()
					.Set(a.TicketChangeList);

				JobHelper.Push(Jobs.ApplyAssets(assetArgs));

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnChatMegaphone(assetArgs);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.PushIf(nextFun, () =>
			{
				nextFun.Do();
			});
		});
	}
	public static void SendChatSpecialMegaphoneSend(string message, GOAction nextFun)
	{
		// This follows the same steps as the regular megaphone, using the special megaphone
		// request, reply and log.
		NetworkManager.Instance.SendToTS(
			new ChatSpecialMegaphoneSendReq
			{
				Message = message,
			})
		.Ack<ChatSpecialMegaphoneSendAck>((a, context) =>
		{
			if (a.Result == ChatResult.Success)
			{
				var assetArgs = AssetArgs.New()
					.Set(a.TicketChangeList);

				JobHelper.Push(Jobs.ApplyAssets(assetArgs));

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnChatSpecialMegaphone(assetArgs);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.PushIf(nextFun, () =>
			{
				nextFun.Do();
			});
		});
	}
	/// <summary>
	/// Both success and TargetPreferenceNotActive open the one-to-one wait widget. The first
	/// argument to SetProposeResult tells which of the two it was.
	/// </summary>
	public static void SendOneToOneChatPropose(long targetAvatarId, Core.Action nextFun = null)
	{
		NetworkManager.Instance.SendToTS(
			new OneToOneChatProposeReq
			{
				TargetAvatarId = targetAvatarId,
			})
		.Ack<OneToOneChatProposeAck>((_, context) =>
		{
			if (_.Result == OneToOneChatResult.Success)
			{
				JobHelper.Push(() =>
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView<OneToOneWaitWidget>("OneToOneWait Widget", GUIViewOption.Default, __ =>
					{
						// On success the widget gets the reply's ProposeExpireAt; the other branch
						// passes DateTime.MinValue with true.
						__.SetProposeResult(false, _.ProposeExpireAt);
					});
				});
			}
			else if(_.Result == OneToOneChatResult.TargetPreferenceNotActive)
			{
				JobHelper.Push(() =>
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView<OneToOneWaitWidget>("OneToOneWait Widget", GUIViewOption.Default, __ =>
					{
						__.SetProposeResult(true, DateTime.MinValue);
					});
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

			// nextFun is queued on every result, after whichever branch's jobs.
			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Success needs no local work here. Only failures are considered.
	/// </summary>
	public static void SendOneToOneChatProposeReply(long proposerId, OneToOneChatReplyType type)
	{
		NetworkManager.Instance.SendToTS(
			new OneToOneChatProposeReplyReq
			{
				ProposerId = proposerId,
				Type = type,
			})
		.Ack<OneToOneChatProposeReplyAck>((a, context) =>
		{
			if (a.Result != OneToOneChatResult.Success)
			{
				// A Deny that meets NotProposeState is silent, since the proposal is already gone.
				// Every other failure, including an Accept in that state, shows a warning.
				if (type == OneToOneChatReplyType.Deny &&
					a.Result == OneToOneChatResult.NotProposeState) // 한쪽에서 취소를 누르면 어쩔수없다, 도망가라, 순서대로, 소장님지시
				{
					// Do nothing
				}
				else
				{
					JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
				}
			}
		});
	}

	public static void SendOneToOneChatSend(string sendMsg)
	{
		// The town ID is captured before the send, but the avatar ID is read again when each job
		// runs.
		var town = ManagerBase<DataManager>.Instance.GetTown();
		long townID = town.ID;

		NetworkManager.Instance.SendToTS(
			new OneToOneChatSendReq
			{
				SendMessage = sendMsg,
			})
		.Ack<OneToOneChatSendAck>((a, context) =>
		{
			if (a.Result == OneToOneChatResult.Success)
			{
				JobHelper.Push(() =>
				{
					// The sent text is echoed into the open one-to-one chat widget as a message
					// from this avatar, but only after the server reports success. When the widget
					// is closed, only the log runs.
					var widget = ManagerBase<WidgetManager>.Instance.GetWidget<OneToOneChatWidget>("OneToOneChat Widget");
					if (widget != null)
					{
						var message = new OneToOneChatMessage();
						message.SendMessage = sendMsg;
						message.SenderId = ManagerBase<DataManager>.Instance.GetMyAvatarID();
						widget.AddNewMessage(message);
					}
				});

				JobHelper.Push(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnChatOneToOne(townID, sendMsg, ManagerBase<DataManager>.Instance.GetMyAvatarID());
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	public static void SendOneToOneChatClose()
	{
		// The request has no fields, and success has no local effect. Only a failure produces a
		// warning.
		NetworkManager.Instance.SendToTS(
			new OneToOneChatCloseReq
			{

			})
		.Ack<OneToOneChatCloseAck>((a, context) =>
		{
			if (a.Result == OneToOneChatResult.Success)
			{
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	public static void SendChatGroupUpdate(ChatGroupState state)
	{
		// The new group state is sent as it is. The reply is checked only to warn on failure, so
		// no local state changes here.
		var cxt = NetworkManager.Instance.SendToTS(
			new ChatGroupUpdateReq
			{
				ChatGroupState = state,
			}
		);
		cxt.Ack<ChatGroupUpdateAck>((a, context) =>
		{
			if (a.Result == ChatResult.Success)
			{
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// The boat purchase reply applies the money change before the town boat changes; nextFun
	/// follows on either branch.
	/// </summary>
	public static void SendAddBoat(int boatRefID, GOAction nextFun)
	{
		NetworkManager.Instance.SendToTS(
			new BoatAddReq
			{
				BoatRef = boatRefID
			}
		)
		.Ack<BoatAddAck>((a, context) =>
		{
			if (a.Result == BoatResult.Success)
			{
				// 재화 갱신
				JobHelper.PushIf(a.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(a.MoneyChangeList));

				// 타운의 보트 정보 갱신
				JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

            JobHelper.PushIf(nextFun, () => 
            {
                nextFun.Do();
            });
		});
	}

	public static void SendBoatBoxSupplyItem(int boatRefID, short boxNo, GOAction nextFun)
	{
		NetworkManager.Instance.SendToTS(
			new BoatBoxSupplyReq
			{
				BoatRef = boatRefID,
				BoxNo = boxNo,
			}

		)
		.Ack<BoatBoxSupplyAck>((_, context) =>
        {
			if (_.Result == BoatResult.Success)
			{
				// 재화 갱신
				var assetArgs = AssetArgs.New()
					.Set(_.BarnChangeList)
					.Set(_.SiloChangeList)
					.Set(_.LevelChangeList)
					.Set(_.FameChangeList)
					;
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

				// 타운의 보트 정보 갱신
				JobHelper.PushIf(_.BoatChangeList, Jobs.ApplyTownBoatChange(_.BoatChangeList));

				// 퀘스트 상태 갱신
				JobHelper.PushIf(_.MainQuestChangeList, () =>
				{
					Jobs.ApplyQuestChanges(_.MainQuestChangeList);
				});
                JobHelper.PushIf(_.SideQuestChangeList, () =>
				{
					Jobs.ApplyQuestChanges(_.SideQuestChangeList);
				});
				
				JobHelper.PushIf(_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(_.GoalItemEventChangeList));
				JobHelper.PushIf(_.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(_.GoalAchieveEventChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
			}

            JobHelper.PushIf(nextFun, () => 
            {
                nextFun.Do();
            });
        });
	}

	public static void SendBoatRun(int boatRefID, GOAction<int> nextFun)
	{

	}

	/// <summary>
	/// Collecting boat rewards merges barn and silo changes into one acquisition job, then updates
	/// the town's boats. nextFun runs after either branch.
	/// </summary>
	public static void SendBoatRewardCollectItem(int boatRefID, GOAction nextFun)
	{
		NetworkManager.Instance.SendToTS(
			new BoatRewardCollectReq
			{
				BoatRef = boatRefID,
			}
		)
		.Ack<BoatRewardCollectAck>((a, context) =>
        {
			if (a.Result == BoatResult.Success)
			{
				// 재화 갱신
				var assetArgs = AssetArgs.New()
					.Set(a.BarnChangeList)
					.Set(a.SiloChangeList)
					;
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));

				// 타운의 보트 정보 갱신-
				JobHelper.PushIf(a.BoatChangeList, Jobs.ApplyTownBoatChange(a.BoatChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

            JobHelper.PushIf(nextFun, () => 
            {
                nextFun.Do();
            });
        });

	}
}

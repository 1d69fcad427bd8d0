/*
 * Sends client requests to the server for house interior edits, letters, livestock and avatar
 * outfits, and turns each acknowledgement into queued jobs. Each method builds a request object,
 * sends it with NetworkManager.SendToTS and attaches an Ack callback. The callback checks the
 * result code. On success it pushes jobs that apply the server's change lists to local data,
 * refresh any open widget and record an event log entry. On failure it pushes a warning message
 * job. All follow-up work goes through JobHelper, so the order of the Push calls inside each
 * callback decides the order in which that work is queued.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class NetworkHelper
{
	/// <summary>
	/// Places a furniture item, given by its reference id, at a grid position and facing. nextFun
	/// is pushed after either branch, so the caller's continuation is queued even when the server
	/// rejects the placement.
	/// </summary>
	public static void SendDecoItemAdd(int itemRefId, GrPos3 pos, Direction dir, GOAction nextFun)
	{
		// The request goes out now; everything inside Ack runs only when the matching reply
		// arrives, so locals and parameters used there are captured by the closures.
		ManagerBase<NetworkManager>.Instance.SendToTS(new DecoItemAddReq
		{
			FurnitureRef = itemRefId,
			Pos = pos,
			Direction = dir
		}).Ack((Action<DecoItemAddAck, NetJobContext>)delegate(DecoItemAddAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				// The same args instance is passed to ApplyAssets and captured by the event log
				// delegate below, so the log receives exactly the asset set that was applied.
				AssetArgs args = AssetArgs.New().Set(ack.FurnitureChangeList);
				JobHelper.Push(Jobs.ApplyAssets(args));
				// Arguments are evaluated before the call, so ApplyDecoItemChange is invoked to
				// build its job even when the list is absent; only the push depends on the guard.
				JobHelper.PushIf(ack.DecoItemChangeList, Jobs.ApplyDecoItemChange(ack.DecoItemChangeList, notiEvent: false));
				JobHelper.PushIf(ack.HouseChangeList, Jobs.ApplyHouseChange(ack.HouseChangeList));
				// The quest update is wrapped in a delegate, so ApplyQuestChanges is not called
				// until the job runs, unlike the eagerly built jobs on the lines above.
				JobHelper.PushIf(ack.MainQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.MainQuestChangeList, callByDialog: false);
				});
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnDecoItemAdd(itemRefId, args);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
			// Runs after the success or warning jobs have been queued, so the continuation comes
			// after them.
			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Moves an already placed item. No continuation is taken; the caller learns nothing back apart
	/// from the local state changes and, on failure, the cleanup of ctrl.
	/// </summary>
	public static void SendDecoItemMove(long decoId, GrPos3 pos, Direction dir, FurnitureController ctrl)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new DecoItemMoveReq
		{
			DecoItemNo = (int)decoId,
			Pos = pos,
			Direction = dir
		}).Ack((Action<DecoItemMoveAck, NetJobContext>)delegate(DecoItemMoveAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				// On success only the deco item change list is applied; a move changes neither
				// assets nor house data here.
				JobHelper.PushIf(a.DecoItemChangeList, Jobs.ApplyDecoItemChange(a.DecoItemChangeList, notiEvent: false));
			}
			else
			{
				// On rejection the indoor placement grid shown by the controller is removed. It is
				// guarded on ctrl, so a null controller skips only this cleanup and the warning
				// still appears.
				JobHelper.PushIf(ctrl, delegate
				{
					ctrl.RemoveIndoorPlaceGrid();
				});
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Removes a placed item and returns its furniture to assets. decoId must match an entry in the
	/// local DecoList: Find returns null when nothing matches, and the logging delegate reads
	/// ItemRef from the result.
	/// </summary>
	public static void SendDecoItemRemove(long decoId, Core.Action nextFun)
	{
		HouseData house = ManagerBase<DataManager>.Instance.GetHouse();
		// Looked up before sending, while the item is still in local data, so the log can report
		// its ItemRef after the server's change lists have been applied.
		DecoItem decoItemData = house.InteriorData.DecoList.Find((DecoItem obj) => obj.ItemNo == decoId);
		ManagerBase<NetworkManager>.Instance.SendToTS(new DecoItemRemoveReq
		{
			DecoItemNo = (int)decoId
		}).Ack((Action<DecoItemRemoveAck, NetJobContext>)delegate(DecoItemRemoveAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				AssetArgs args = AssetArgs.New().Set(a.FurnitureChangeList);
				JobHelper.Push(Jobs.ApplyAssets(args));
				JobHelper.PushIf(a.DecoItemChangeList, Jobs.ApplyDecoItemChange(a.DecoItemChangeList, notiEvent: false));
				JobHelper.PushIf(a.HouseChangeList, Jobs.ApplyHouseChange(a.HouseChangeList));
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnDecoItemRemove(decoItemData.ItemRef, args);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
			// Queued in both branches, as in SendDecoItemAdd.
			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Replaces floor coverings with the given list. ackHandler is pushed on both outcomes, on
	/// success after the change list is applied and before the widget refresh, on failure before
	/// the warning.
	/// </summary>
	public static void SendLinoleumReplace(List<Linoleum> linoleumList, GOAction ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LinoleumReplaceReq
		{
			LinoleumList = linoleumList
		}).Ack((Action<LinoleumReplaceAck, NetJobContext>)delegate(LinoleumReplaceAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.LinoleumChangeList, Jobs.ApplyLinoleumChange(a.LinoleumChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					// The placement widget is refreshed only when it is active, so replacing
					// floors from elsewhere does not create or open it.
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Same flow as SendLinoleumReplace, for wallpaper: apply the change list, call ackHandler,
	/// then refresh the placement widget if it is active.
	/// </summary>
	public static void SendWallpaperReplace(List<WallPaper> wallPaperList, GOAction ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new WallPaperReplaceReq
		{
			WallPaperList = wallPaperList
		}).Ack((Action<WallPaperReplaceAck, NetJobContext>)delegate(WallPaperReplaceAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.WallPaperChangeList, Jobs.ApplyWallpaperChange(a.WallPaperChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Same flow as SendLinoleumReplace, for partitions.
	/// </summary>
	public static void SendPartitionReplace(List<Partition> partitionList, GOAction ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new PartitionReplaceReq
		{
			PartitionList = partitionList
		}).Ack((Action<PartitionReplaceAck, NetJobContext>)delegate(PartitionReplaceAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.PartitionChangeList, Jobs.ApplyPartitionChange(a.PartitionChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Asks the server to clear the whole interior. The returned furniture is applied as assets and
	/// house changes are applied, then ackHandler runs and the placement widget is refreshed.
	/// </summary>
	public static void SendHouseInteriorRemoveAll(Core.Action ackHandler)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new HouseInteriorRemoveAllReq()).Ack((Action<HouseInteriorRemoveAllAck, NetJobContext>)delegate(HouseInteriorRemoveAllAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				AssetArgs args = AssetArgs.New().Set(a.FurnitureChangeList);
				// Guarded on the built args rather than on the raw list, so the asset job is
				// queued only when at least one asset change was collected; the job itself is
				// still created either way.
				JobHelper.PushIf(!args.IsEmpty(), Jobs.ApplyAssets(args));
				JobHelper.PushIf(a.HouseChangeList, Jobs.ApplyHouseChange(a.HouseChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Covers every floor tile with one linoleum reference. Uses the same success and failure
	/// sequence as SendLinoleumReplace.
	/// </summary>
	public static void SendLinoleumAddAll(int linoleumRef, Core.Action ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LinoleumAddAllReq
		{
			FurnitureRef = linoleumRef
		}).Ack((Action<LinoleumAddAllAck, NetJobContext>)delegate(LinoleumAddAllAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.LinoleumChangeList, Jobs.ApplyLinoleumChange(a.LinoleumChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Removes every floor tile of the given linoleum reference, using the same sequence as
	/// SendLinoleumReplace.
	/// </summary>
	public static void SendLinoleumRemoveByRef(int linoleumRef, Core.Action ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LinoleumRemoveByRefReq
		{
			FurnitureRef = linoleumRef
		}).Ack((Action<LinoleumRemoveByRefAck, NetJobContext>)delegate(LinoleumRemoveByRefAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.LinoleumChangeList, Jobs.ApplyLinoleumChange(a.LinoleumChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Covers every wall with one wallpaper reference, following the SendWallpaperReplace sequence.
	/// </summary>
	public static void SendWallPaperAddAll(int wallpaperRef, Core.Action ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new WallPaperAddAllReq
		{
			FurnitureRef = wallpaperRef
		}).Ack((Action<WallPaperAddAllAck, NetJobContext>)delegate(WallPaperAddAllAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.WallPaperChangeList, Jobs.ApplyWallpaperChange(a.WallPaperChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Removes all wallpaper of one reference, following the SendWallpaperReplace sequence.
	/// </summary>
	public static void SendWallPaperRemoveByRef(int wallpaperRef, Core.Action ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new WallPaperRemoveByRefReq
		{
			FurnitureRef = wallpaperRef
		}).Ack((Action<WallPaperRemoveByRefAck, NetJobContext>)delegate(WallPaperRemoveByRefAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.WallPaperChangeList, Jobs.ApplyWallpaperChange(a.WallPaperChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Removes all partitions of one reference, following the SendPartitionReplace sequence.
	/// </summary>
	public static void SendPartitionRemoveByRef(int partitionRef, Core.Action ackHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new PartitionRemoveByRefReq
		{
			FurnitureRef = partitionRef
		}).Ack((Action<PartitionRemoveByRefAck, NetJobContext>)delegate(PartitionRemoveByRefAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.PartitionChangeList, Jobs.ApplyPartitionChange(a.PartitionChangeList));
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget").ApplyFurnitureChanged();
					}
				});
			}
			else
			{
				JobHelper.Push(ackHandler);
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Posts a letter with the given text at a grid position. No continuation is taken; the UI is
	/// updated through the HUD refresh and the applied change lists.
	/// </summary>
	public static void SendLetterAdd(string text, GrPos pos)
	{
		// Read when the request is sent, not when the ack arrives, so the event log records the
		// town the letter was written in.
		long townID = ManagerBase<DataManager>.Instance.GetTown().ID;
		ManagerBase<NetworkManager>.Instance.SendToTS(new LetterAddReq
		{
			Text = text,
			Pos = pos
		}).Ack((Action<LetterAddAck, NetJobContext>)delegate(LetterAddAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.LetterPaperInfo, delegate
				{
					// Replaces the avatar's letter paper info with the server's copy instead of
					// adjusting it locally.
					ManagerBase<DataManager>.Instance.GetMyAvatar().LetterPaper = ack.LetterPaperInfo;
				});
				JobHelper.PushIf(ack.LetterChangeList, Jobs.ApplyLetterChange(ack.LetterChangeList));
				JobHelper.PushIf(ack.BingoChangeList, Jobs.ApplyBingoChange(ack.BingoChangeList));
				JobHelper.PushIf(ack.MainQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.MainQuestChangeList, callByDialog: false);
				});
				JobHelper.Push(delegate
				{
					MainHUDWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
					// The cast to UnityEngine.Object makes the comparison use Unity's overloaded
					// equality, so a widget that has been destroyed is treated like null and
					// skipped.
					if ((Object)widget != (Object)null)
					{
						// Refreshes the side menu's droppable buttons for the grid the player
						// character is on, since a letter now occupies a spot.
						widget.GetLSideMenu().UpdateDroppableButtons(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().currentGrid);
					}
				});
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnLetterAdd(townID, text);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
		});
	}

	/// <summary>
	/// Marks a letter as read and, when the server returns its detail, opens the letter view in
	/// read mode.
	/// </summary>
	public static void SendLetterRead(int letterNo)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LetterReadReq
		{
			LetterNo = letterNo
		}).Ack((Action<LetterReadAck, NetJobContext>)delegate(LetterReadAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.LetterChangeList, Jobs.ApplyLetterChange(ack.LetterChangeList));
				JobHelper.PushIf(ack.LetterDetail, delegate
				{
					// The setup delegate receives the widget, so the letter is passed to it as
					// part of opening the view rather than after a separate lookup.
					ManagerBase<UIManager>.Instance.ChangeToGUIView("Letter Widget", GUIViewOption.Default, delegate(LetterWidget widget)
					{
						widget.SetReadMode(letterNo, ack.LetterDetail);
					});
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
		});
	}

	/// <summary>
	/// Deletes a letter. nextFun is pushed in both branches, after the change list or the warning.
	/// </summary>
	public static void SendLetterRemove(int letterNo, Core.Action nextFun)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LetterRemoveReq
		{
			LetterNo = letterNo
		}).Ack((Action<LetterRemoveAck, NetJobContext>)delegate(LetterRemoveAck a, NetJobContext context)
		{
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.LetterChangeList, Jobs.ApplyLetterChange(a.LetterChangeList));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Buys letter paper immediately for crystalCost crystals. The cost is sent by the client, and
	/// the money change list from the server is both applied and logged.
	/// </summary>
	public static void SendLetterPaperAddNow(int crystalCost, GOAction nextFun)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LetterPaperAddNowReq
		{
			CostCrystal = crystalCost
		}).Ack((Action<LetterPaperAddNowAck, NetJobContext>)delegate(LetterPaperAddNowAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(ack.MoneyChangeList));
				JobHelper.PushIf(ack.LetterPaperInfo, delegate
				{
					ManagerBase<DataManager>.Instance.GetMyAvatar().LetterPaper = ack.LetterPaperInfo;
					// The write button is updated only when the letter view is open, after the new
					// paper info is stored, so the button reflects the new paper count.
					if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Letter Widget"))
					{
						ManagerBase<WidgetManager>.Instance.GetWidget<LetterWidget>("Letter Widget").UpdateWriteButtonView();
					}
				});
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.LetterPaperAddNow, ack.MoneyChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
			// nextFun is a GOAction invoked through Do() inside a guarded delegate, and it runs
			// after either outcome.
			JobHelper.PushIf(nextFun, delegate
			{
				nextFun.Do();
			});
		});
	}

	/// <summary>
	/// Buys livestock for a ranch. ackHandler is pushed only on success; a failure shows a warning
	/// and never calls it.
	/// </summary>
	public static void SendLivestockBuy(int livestockRef, int ranchNo, GOAction ackHandler)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LivestockBuyReq
		{
			LivestockRef = livestockRef,
			RanchNo = ranchNo
		}).Ack((Action<LivestockBuyAck, NetJobContext>)delegate(LivestockBuyAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.LivestockChangeList, Jobs.ApplyLivestockChanges(ack.LivestockChangeList));
				JobHelper.PushIf(ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(ack.MoneyChangeList));
				JobHelper.PushIf(ack.MainQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.MainQuestChangeList, callByDialog: false);
				});
				// Side quest changes are applied as well as main quest changes; of the methods
				// here, only this one handles both.
				JobHelper.PushIf(ack.SideQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.SideQuestChangeList, callByDialog: false);
				});
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					// Logged after ackHandler has been queued, so the caller's handling comes
					// before the event log entry.
					ManagerBase<EventLogManager>.Instance.OnLivestockBuy(livestockRef, ack.MoneyChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
		});
	}

	/// <summary>
	/// Feeds the listed livestock. Only targetList is sent; assetBasket is used locally for the
	/// acquire effect, and ranchRefID is used only for the event log.
	/// </summary>
	public static void SendLivestockFeedPut(AssetBasketData assetBasket, int ranchRefID, List<RanchLiveStock> targetList, Core.Action ackHandler)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LivestockFeedPutReq
		{
			RanchLiveStockList = targetList
		}).Ack((Action<LivestockFeedPutAck, NetJobContext>)delegate(LivestockFeedPutAck ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.LivestockChangeList, Jobs.ApplyLivestockChanges(ack.LivestockChangeList));
				// The caller's assetBasket and the server's barn changes go into one argument set,
				// and the effect starts at Vector2.zero, not at a particular animal.
				JobHelper.PushIf(ack.BarnChangeList, Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(assetBasket).Set(ack.BarnChangeList), isRareEffect: false));
				JobHelper.PushIf(ack.MainQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.MainQuestChangeList, callByDialog: false);
				});
				JobHelper.Push(ackHandler);
				JobHelper.Push(delegate
				{
					// Logs the number of animals fed as targetList.Count, the list as it was sent.
					ManagerBase<EventLogManager>.Instance.OnLivestockFeed(ranchRefID, targetList.Count, ack.BarnChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
		});
	}

	/// <summary>
	/// Finishes livestock production immediately for crystals. ctrl is locked from the moment of
	/// sending until after the reply's jobs are queued. The result type is LivestockResult, not
	/// ResultCode, so a lack of crystals can be routed to its own handler.
	/// </summary>
	public static void SendLivestockProductFinishNow(short livestockNo, int ranchNo, int crystalCost, LivestockController ctrl, GOAction successFun, GOAction underflowCrystalHandler)
	{
		// Set before the request is sent. It is cleared only by the job pushed at the end of the
		// callback, so the controller stays locked for the whole round trip.
		ctrl.Locked = true;
		ManagerBase<NetworkManager>.Instance.SendToTS(new LivestockProductFinishNowReq
		{
			LivestockNo = livestockNo,
			RanchNo = ranchNo,
			CostCrystalSum = crystalCost
		}).Ack((Action<LivestockProductFinishNowAck, NetJobContext>)delegate(LivestockProductFinishNowAck ack, NetJobContext context)
		{
			if (ack.Result == LivestockResult.Ok)
			{
				JobHelper.PushIf(ack.LivestockChangeList, Jobs.ApplyLivestockChanges(ack.LivestockChangeList));
				JobHelper.PushIf(ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(ack.MoneyChangeList));
				JobHelper.PushIf(successFun, delegate
				{
					successFun.Do();
				});
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.LivestockProductFinishNow, ack.MoneyChangeList);
				});
			}
			else if (ack.Result == LivestockResult.UnderflowCrystal)
			{
				// Not enough crystals calls underflowCrystalHandler instead of showing a warning.
				// If no handler is given, nothing is shown for this case.
				JobHelper.PushIf(underflowCrystalHandler, delegate
				{
					underflowCrystalHandler.Do();
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
			// Pushed after every branch, so the unlock comes after the success, underflow or
			// warning jobs.
			JobHelper.Push(delegate
			{
				ctrl.Locked = false;
			});
		});
	}

	/// <summary>
	/// Collects products from the listed livestock. livestockQtys is used only for logging.
	/// ackHandler receives the raw LivestockResult for every outcome, including failures, so the
	/// caller can tell success from storage overflow.
	/// </summary>
	public static void SendLivestockProductCollect(AssetBasketData assetBasket, List<RanchLiveStock> targetList, Dictionary<int, int> livestockQtys, Action<LivestockResult> ackHandler)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new LivestockProductCollectReq
		{
			RanchLiveStockList = targetList
		}).Ack((Action<LivestockProductCollectAck, NetJobContext>)delegate(LivestockProductCollectAck ack, NetJobContext context)
		{
			if (ack.Result == LivestockResult.Ok)
			{
				JobHelper.PushIf(ack.BingoChangeList, Jobs.ApplyBingoChange(ack.BingoChangeList));
				JobHelper.PushIf(ack.LivestockChangeList, Jobs.ApplyLivestockChanges(ack.LivestockChangeList));
				JobHelper.PushIf(ack.MainQuestChangeList, delegate
				{
					Jobs.ApplyQuestChanges(ack.MainQuestChangeList, callByDialog: false);
				});
				JobHelper.PushIf(ack.AchievementChangeList, Jobs.ApplyAchievementChange(ack.AchievementChangeList));
				JobHelper.Push(delegate
				{
					// Uses the first target to choose where the acquire effect starts, so
					// targetList must not be empty. The lookup happens when the job runs; if no
					// controller is found, the effect starts at Vector3.zero.
					LivestockController ctrl = ManagerBase<LivestockManager>.Instance.FindController(targetList[0].RanchNo, targetList[0].LivestockNo);
					// The caller's basket and the server's level, silo, barn and skill changes are
					// merged into one argument set, so one effect shows all rewards from the
					// collection.
					JobHelper.Run(Jobs.AcquireAssetsInField((ctrl != null) ? ctrl.GetGameObject().transform.position : Vector3.zero, 1f, AssetArgs.New().Set(assetBasket).Set(ack.LevelChangeList)
						.Set(ack.SiloChangeList)
						.Set(ack.BarnChangeList)
						.Set(ack.SkillChangeList), true));
				});
				JobHelper.Push(delegate
				{
					ManagerBase<EventLogManager>.Instance.OnLivestockProductCollect(livestockQtys, ack.BarnChangeList, ack.SiloChangeList);
				});
			}
			else if (ack.Result == LivestockResult.OverflowStorage)
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
			// Queued after the result-specific jobs, so the caller sees the result once those jobs
			// are in the queue.
			JobHelper.PushIf(ackHandler, delegate
			{
				ackHandler(ack.Result);
			});
		});
	}

	/// <summary>
	/// Changes the avatar's base look (gender, face, skin colour, hair, hair colour) through the
	/// free request. The ack arrives as an untyped payload and is cast with as.
	/// </summary>
	public static void SendOutfitOriginReplace(Gender gender, int faceRef, int skinColorRef, int hairRef, int hairColorRef)
	{
		NetJobContext netJobContext = ManagerBase<NetworkManager>.Instance.SendToTS(new OutfitOriginReplaceReq
		{
			Gender = gender,
			FaceRef = faceRef,
			HairColorRef = hairColorRef,
			HairRef = hairRef,
			SkinColorRef = skinColorRef
		});
		netJobContext.Ack((NetJobHandler)delegate(object payload, NetJobContext context)
		{
			// as yields null for any payload that is not an OutfitOriginReplaceAck, so this
			// handler relies on the server replying with that type.
			OutfitOriginReplaceAck po = payload as OutfitOriginReplaceAck;
			if (po.Result == ResultCode.Ok)
			{
				// Checked directly instead of through PushIf, which gives the same effect: the
				// outfit job is queued only when a change list exists.
				if (po.OutfitChangeList != null)
				{
					JobHelper.Push(Jobs.ApplyAvatarOutfit(po.OutfitChangeList));
				}
				JobHelper.Push(delegate
				{
					// Stores the server's flag for whether the base outfit has been replaced, then
					// retakes the avatar picture so it shows the new look. The log gets null
					// because this path has no money change.
					ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitOriginReplaced = po.OutfitOriginReplaced;
					ManagerBase<UIManager>.Instance.TakeMyAvatarPicture();
					ManagerBase<EventLogManager>.Instance.OnOutfitOriginReplace(null);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(po.Result.ToString(), po));
			}
		});
	}

	/// <summary>
	/// Paid variant of SendOutfitOriginReplace using the second request type. It applies and logs
	/// the money change list, and it does not update the OutfitOriginReplaced flag.
	/// </summary>
	public static void SendOutfitOriginReplaceCrystal(Gender gender, int faceRef, int skinColorRef, int hairRef, int hairColorRef)
	{
		NetJobContext netJobContext = ManagerBase<NetworkManager>.Instance.SendToTS(new OutfitOriginReplaceReq2
		{
			Gender = gender,
			FaceRef = faceRef,
			HairColorRef = hairColorRef,
			HairRef = hairRef,
			SkinColorRef = skinColorRef
		});
		netJobContext.Ack((Action<OutfitOriginReplaceAck2, NetJobContext>)delegate(OutfitOriginReplaceAck2 ack, NetJobContext context)
		{
			if (ack.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(ack.OutfitChangeList, Jobs.ApplyAvatarOutfit(ack.OutfitChangeList));
				JobHelper.PushIf(ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(ack.MoneyChangeList));
				JobHelper.Push(delegate
				{
					ManagerBase<UIManager>.Instance.TakeMyAvatarPicture();
					ManagerBase<EventLogManager>.Instance.OnOutfitOriginReplace(ack.MoneyChangeList);
				});
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(ack.Result.ToString(), ack));
			}
		});
	}

	/// <summary>
	/// Equips an item by reference. equipHandler is pushed only on success and after the outfit
	/// change list, so it runs against the updated outfit.
	/// </summary>
	public static void SendOutfitAdd(int equipmentRef, GOAction equipHandler)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new OutfitAddReq
		{
			EquipmentRef = equipmentRef
		}).Ack((NetJobHandler)delegate(object payload, NetJobContext context)
		{
			// Same untyped payload handling as SendOutfitOriginReplace; the payload is expected to
			// be an OutfitAddAck.
			OutfitAddAck a = payload as OutfitAddAck;
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.OutfitChangeList, Jobs.ApplyAvatarOutfit(a.OutfitChangeList));
				JobHelper.Push(equipHandler);
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

	/// <summary>
	/// Clears the given equipment socket. unequipHandler is optional and is pushed only on success,
	/// after the outfit change list.
	/// </summary>
	public static void SendOutfitRemove(Socket socket, GOAction unequipHandler = null)
	{
		ManagerBase<NetworkManager>.Instance.SendToTS(new OutfitRemoveReq
		{
			Socket = socket
		}).Ack((NetJobHandler)delegate(object payload, NetJobContext context)
		{
			OutfitRemoveAck a = payload as OutfitRemoveAck;
			if (a.Result == ResultCode.Ok)
			{
				JobHelper.PushIf(a.OutfitChangeList, Jobs.ApplyAvatarOutfit(a.OutfitChangeList));
				JobHelper.Push(unequipHandler);
			}
			else
			{
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}
}

/*
 * Client-side request senders for outfit and beauty edits, the cloth cabinet and bag, cloth
 * collection rewards, packages, paid sale items and shops, and the pond fishing contest. Most
 * methods build a request object, send it with SendToTS, and register an Ack handler typed to the
 * matching reply. The handler checks Result. On success it queues JobHelper jobs that apply the
 * server's change lists to local data, refresh widgets and log through EventLogManager. On most
 * failures it queues a warning built from the result name. The class keeps no fields; shared state
 * lives in the managers reached through ManagerBase<T>.Instance, and caller callbacks are queued
 * from inside the handler.
 */
using UnityEngine;
using System;
using Core;

public static partial class NetworkHelper
{

	/// <summary>
	/// 덧칠.
	/// </summary>
	public static void SendOutfitBeautyReplace(int faceRefId, int skinColorRefID, int hairRefId, int hairColorRefID)
	{
		// Sends the four chosen refs in one request. On success, the outfit, newly bought beauty
		// items and money changes are queued first. Then a job retakes the avatar picture and a
		// job logs the change with the refs captured from the parameters, so the picture is queued
		// after the data updates.
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.OutfitBeautyReplaceReq{
				SkinColorRef = skinColorRefID,
				FaceRef = faceRefId,
				HairColorRef = hairColorRefID,
				HairRef = hairRefId,
	    		}).
			Ack<QuavaRix.OutfitBeautyReplaceAck> (delegate(QuavaRix.OutfitBeautyReplaceAck _, NetJobContext context) {
			if (_.Result == QuavaRix.OutfitBeautyReplaceResult.Success) {
				// Because C# evaluates arguments before the call, Jobs.ApplyAvatarOutfit is
				// invoked with the list even when the list is absent. Only the push itself is
				// gated by PushIf's first argument. The same holds for every PushIf in this class
				// that receives a Jobs.X(...) call directly.
				JobHelper.PushIf (_.OutfitChangeList, Jobs.ApplyAvatarOutfit (_.OutfitChangeList));
				JobHelper.PushIf (_.NewBoughtList, Jobs.ApplyBeautyBougthChange(_.NewBoughtList));
				JobHelper.PushIf (_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange (_.MoneyChangeList));
				JobHelper.Push (delegate() {
					ManagerBase<UIManager>.Instance.TakeMyAvatarPicture();
				});
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnOutfitBeautyReplace(
						hairRefId, hairColorRefID, faceRefId, skinColorRefID, _.MoneyChangeList);
				});
			} else {
				// Any non-success result becomes a warning whose text is the enum member's name,
				// passed together with the reply object.
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
});
	}
	
	
	
	/// <summary>
	/// On success it queues the cabinet and bag change lists, then the caller's equipHandler, so
	/// the handler is queued after both inventories are updated. On failure the handler is never
	/// queued.
	/// </summary>
	public static void SendClothCabinetAddItem(int equipmentRef, GOAction equipHandler)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.ClothCabinetItemAddReq{
			EquipmentRef = equipmentRef,
		}).
			Ack<QuavaRix.ClothCabinetItemAddAck> (delegate(QuavaRix.ClothCabinetItemAddAck a, NetJobContext context) {
			if (a.Result == QuavaRix.ClothCabinetResult.Success) {
				JobHelper.PushIf (a.ClothCabinetChangeList, Jobs.ApplyClothCabinetItems (a.ClothCabinetChangeList));
				JobHelper.PushIf (a.ClothBagChangeList, Jobs.ApplyClothBagItems (a.ClothBagChangeList));
				JobHelper.Push(equipHandler);
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
		});
	}
	
	/// <summary>
	/// Sends a cabinet item removal request for equipmentRef. On success it applies the cabinet and
	/// bag change lists in the same order as the add path, then queues equipHandler.
	/// </summary>
	public static void SendClothBagAddItem(int equipmentRef, GOAction equipHandler)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.ClothCabinetItemRemoveReq{
			EquipmentRef = equipmentRef,
		}).
			Ack<QuavaRix.ClothCabinetItemRemoveAck> (delegate(QuavaRix.ClothCabinetItemRemoveAck a, NetJobContext context) {
			if (a.Result == QuavaRix.ClothCabinetResult.Success) {
				JobHelper.PushIf (a.ClothCabinetChangeList, Jobs.ApplyClothCabinetItems (a.ClothCabinetChangeList));
				JobHelper.PushIf (a.ClothBagChangeList, Jobs.ApplyClothBagItems (a.ClothBagChangeList));
				JobHelper.Push(equipHandler);
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
		});
	}
	
	/// <summary>
	/// The reward money goes through AcquireAssets at Vector2.zero with false as its last flag,
	/// instead of a plain apply. The collection state change and the caller's handler are queued
	/// after it.
	/// </summary>
	public static void SendClothCollectionReward(int collectionRefID, GOAction equipHandler)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.ClothCollectionRewardCollectReq{
				CollectionRef = collectionRefID,
		}).
			Ack<QuavaRix.ClothCollectionRewardCollectAck> (delegate(QuavaRix.ClothCollectionRewardCollectAck a, NetJobContext context) {
			if (a.Result == QuavaRix.ClothCollectionRewardCollectResult.Success) {
				JobHelper.PushIf (a.MoneyChangeList, Jobs.AcquireAssets (Vector2.zero, AssetArgs.New ().Set (a.MoneyChangeList), false));
				JobHelper.PushIf (a.ClothCollectionChangeList, Jobs.ApplyClothCollectionChange (a.ClothCollectionChangeList));
				JobHelper.Push(equipHandler);
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
		});
	}
	
	public static void SendPackageAdd(string text, int refID, short itemCount, QuavaRix.GrPos pos)
	{
		// The town ID is read once, before the request is sent. The log job at the end therefore
		// records the town current at send time, even if the town changes before the reply
		// arrives.
		long townID = ManagerBase<DataManager> .Instance.GetTown().ID;
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PackageAddReq{
				Text = text,
				ItemRef = refID,
				ItemCount = itemCount,
				Pos = pos,
		}).
			Ack<QuavaRix.PackageAddAck> (delegate(QuavaRix.PackageAddAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PackageResult.Success) {
				JobHelper.PushIf (_.PackageChangeList, Jobs.ApplyPackageChange (_.PackageChangeList));
				// Silo, barn and ticket changes are merged into one AssetArgs. That object is
				// pushed without a PushIf gate, and the same instance is later handed to the
				// logger.
				AssetArgs assetArgs = AssetArgs.New().Set(_.SiloChangeList).Set(_.BarnChangeList).Set(_.TicketChangeList);
				JobHelper.Push(Jobs.ApplyAssets (assetArgs));
				JobHelper.Push(delegate() {
					// Refreshes the left side menu's droppable buttons for the player's current
					// grid cell after the items are removed from storage. If the HUD widget isn't
					// found by that name, the refresh is skipped.
					MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
					if (mainHUD != null) {
						// Update Droppable Buttons
						mainHUD.GetLSideMenu().UpdateDroppableButtons(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().currentGrid);
					}
				});
				JobHelper.Push(delegate() {
					EventLogManager.Instance.OnPackageAdd(
						townID, _.PackageChangeList, text, assetArgs);
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}
	
	/// <summary>
	/// Read only applies package list changes and then opens the viewer. It queues no log job.
	/// </summary>
	public static void SendPackageRead(int packageNo) {
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PackageReadReq{
				PackageNo = packageNo,
		}).
			Ack<QuavaRix.PackageReadAck> (delegate(QuavaRix.PackageReadAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PackageResult.Success) {
				JobHelper.PushIf (_.PackageChangeList, Jobs.ApplyPackageChange (_.PackageChangeList));
				// The viewer opens only when the reply carries PackageDetail. The widget callback
				// receives the packageNo captured from the request, not a number taken from the
				// reply.
				JobHelper.PushIf (_.PackageDetail, delegate() {
					ManagerBase<UIManager> .Instance.ChangeToGUIView<PackageWidget> ("Package Widget", GUIViewOption.Default, delegate(PackageWidget __) {
				   		__.SetReadMode(packageNo, _.PackageDetail);
					});
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}

	/// <summary>
	/// nextFun is pushed after both the success and failure paths. A caller's continuation
	/// therefore runs whatever the server answers, after any warning or change jobs already queued.
	/// </summary>
	public static void SendPackageRemove(int packageNo, Core.Action nextFun) {
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PackageRemoveReq{
			PackageNo = packageNo,
		}).
			Ack<QuavaRix.PackageRemoveAck> (delegate(QuavaRix.PackageRemoveAck a, NetJobContext context) {
			if (a.Result == QuavaRix.PackageResult.Success) {
				JobHelper.PushIf(a.PackageChangeList, Jobs.ApplyPackageChange(a.PackageChangeList));
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnPackageRemove(packageNo);
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
			JobHelper.Push(nextFun);
		});
	}
	
	public static void SendPackageCollect(int packageNo, long storageFxID, GOAction nextFun) {
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PackageItemCollectReq{
			PackageNo = packageNo,
		}).
			Ack<QuavaRix.PackageItemCollectAck> (delegate(QuavaRix.PackageItemCollectAck a, NetJobContext context) {
			if (a.Result == QuavaRix.PackageResult.Success) {
				JobHelper.PushIf (a.PackageChangeList, Jobs.ApplyPackageChange (a.PackageChangeList));
				// The same storageFxID is used as the effect source for both silo and barn
				// changes, so collected items of either kind animate from one storage object.
				AssetArgs assetArgs = AssetArgs.New().Set(a.SiloChangeList).Set(a.BarnChangeList).
					SetSiloFxID(storageFxID).SetBarnFxID(storageFxID);
				JobHelper.Push(Jobs.ApplyAssets (assetArgs));
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnPackageCollect(
						packageNo, assetArgs);
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
			// As in SendPackageRemove, the continuation is queued on every result, but here it is
			// gated on nextFun and invoked through Do().
			JobHelper.PushIf(nextFun, delegate() { nextFun.Do(); });
		});
	}
	
	/// <summary>
	/// Handles the server's verification of a paid sale item. The retry flag changes both the
	/// messages shown and which failures are reported. ackHandler receives the raw result in every
	/// branch.
	/// </summary>
	public static void SendSaleItemPaymentCollect(
		int SaleItemRef, 
		QuavaRix.PaymentInfo paymentInfo, Core.Action<QuavaRix.SaleItemPaymentResult> ackHandler, bool retry = false)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.SaleItemPaymentCollectReq{
				SaleItemRef = SaleItemRef,
			PaymentInfo = paymentInfo,
		}).
			Ack<QuavaRix.SaleItemPaymentCollectAck> (delegate(QuavaRix.SaleItemPaymentCollectAck _, NetJobContext context) {
			if (_.Result == QuavaRix.SaleItemPaymentResult.Success) {
				// Seven change lists are merged so that one AcquireAssets job shows everything
				// granted. The IsEmpty check at the next push skips that job when the purchase
				// gave no direct assets, for example when everything arrives as mail.
				AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).
					Set(_.ClothBagChangeList).Set(_.FurnitureChangeList).Set(_.TicketChangeList).Set(_.ArtifactChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets (Vector2.zero, assetArgs, false));
				JobHelper.PushIf (_.MailChangeList, Jobs.AcquireMail (Vector2.zero, _.MailChangeList));
				JobHelper.PushIf (_.ChanceShopChangeList, Jobs.ApplyChanceShopChange (_.ChanceShopChangeList));
				JobHelper.PushIf (_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange (_.GoalItemEventChangeList));
				JobHelper.PushIf (_.LevelChanceShopChangeList, Jobs.ApplyLevelChanceShopChange (_.LevelChanceShopChangeList));
				JobHelper.PushIf (_.PaymentFirstEventChangeList, Jobs.ApplyPaymentFirstEventChanges (_.PaymentFirstEventChangeList));
				JobHelper.PushIf (_.SpecialItemEventChangeList, Jobs.ApplySpecialItemEventChange (_.SpecialItemEventChangeList));
				JobHelper.PushIf (_.MoneyAccumulationEventChangeList, Jobs.ApplyMoneyAccumulationEventChanges (_.MoneyAccumulationEventChangeList));
				
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnMoneyPaymentCollect(
						SaleItemRef, _.Result, paymentInfo, _.PaymentFirstEventChangeList, assetArgs, _.MailChangeList);
		        });
				
				// Only a retried payment that now succeeds gets the retry-success alert; a
				// first-try success shows nothing beyond the asset jobs.
				if (retry)
				{
	                string alertMessage = StringUtil.GetUIString("Alert_PaymentRetrySuccess");
	                JobHelper.Push(Jobs.ErrorMessage(alertMessage));
				}
			} else if (_.Result == QuavaRix.SaleItemPaymentResult.DuplicatedOrderId) {
				// A duplicated order ID builds the asset set and logs it, but applies nothing
				// locally and shows no alert. Only the log and the ackHandler are queued.
				AssetArgs assetArgs = AssetArgs.New()
					.Set(_.MoneyChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList)
						.Set(_.ClothBagChangeList).Set(_.FurnitureChangeList).Set(_.ArtifactChangeList)
						.Set(_.TicketChangeList);

				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnMoneyPaymentCollect(
					SaleItemRef, _.Result, paymentInfo, _.PaymentFirstEventChangeList, assetArgs, _.MailChangeList);
				});

			} else if (!retry || 
			  (_.Result == QuavaRix.SaleItemPaymentResult.VerificationError)) {
				// Failed payments are logged with null event and mail lists and an empty
				// AssetArgs, since nothing was granted.
				JobHelper.Push (delegate() {
				 	EventLogManager.Instance.OnMoneyPaymentCollect(
					SaleItemRef, _.Result, paymentInfo, null, AssetArgs.New(), null);
				});
				
				// This job pushes the error message as a further job when it runs, rather than
				// queuing it directly. The alert key depends on whether this was a retry.
				JobHelper.Push (delegate() {
					string alertMessage = StringUtil.GetUIString(retry ? "Alert_PaymentRetryError" : "Alert_PaymentError");
					JobHelper.Push (Jobs.ErrorMessage(alertMessage));
					DCon.LogWarning(_.Result.ToString() + " (@OnError)");
				});
			}
			// Queued after every branch above, so the caller's result handler comes after any
			// change, log or alert jobs from the same reply.
			JobHelper.PushIf(ackHandler, delegate() {
				ackHandler(_.Result); 
			});
		});
	}
	
	/// <summary>
	/// A non-payment purchase for the special item event. It takes no retry flag and no callback,
	/// and reports failure only through the standard warning.
	/// </summary>
	public static void SendSpecialItemEventBuy(int SaleItemRef)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.SpecialItemEventBuyReq{
				SaleItemRef = SaleItemRef,
		}).
			Ack<QuavaRix.SpecialItemEventBuyAck> (delegate(QuavaRix.SpecialItemEventBuyAck a, NetJobContext context) {
			if (a.Result == QuavaRix.SpecialItemEventResult.Success) {
				AssetArgs assetArgs = AssetArgs.New().Set(a.MoneyChangeList).Set(a.SiloChangeList).Set(a.BarnChangeList).
					Set(a.ClothBagChangeList).Set(a.FurnitureChangeList).Set(a.TicketChangeList).Set(a.ArtifactChangeList);
				// The AcquireAssets job is skipped when the seven merged lists hold nothing. Mail
				// and event changes are gated on their own lists.
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets (Vector2.zero, assetArgs, false));
				JobHelper.PushIf (a.MailChangeList, Jobs.AcquireMail (Vector2.zero, a.MailChangeList));
				JobHelper.PushIf (a.SpecialItemEventChangeList, Jobs.ApplySpecialItemEventChange (a.SpecialItemEventChangeList));
				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnSpecialItemEventBuy(SaleItemRef, assetArgs);
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
		});
	}
	
	/// <summary>
	/// Both parameters are optional. With no ackHandler, only the state, log and warning jobs are
	/// queued.
	/// </summary>
	public static void SendGoalItemEventBuy(
		int SaleItemRef, Core.Action<QuavaRix.GoalItemEventResult> ackHandler = null, bool retry = false)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.GoalItemEventBuyReq{
				SaleItemRef = SaleItemRef,
		}).
			Ack<QuavaRix.GoalItemEventBuyAck> (delegate(QuavaRix.GoalItemEventBuyAck _, NetJobContext context) {
			if (_.Result == QuavaRix.GoalItemEventResult.Success) {
				AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).
					Set(_.ClothBagChangeList).Set(_.FurnitureChangeList).Set(_.TicketChangeList).Set(_.ArtifactChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets (Vector2.zero, assetArgs, false));
				JobHelper.PushIf (_.MailChangeList, Jobs.AcquireMail (Vector2.zero, _.MailChangeList));
				JobHelper.PushIf (_.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange (_.GoalItemEventChangeList));
				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnGoalItemEventBuy(SaleItemRef, assetArgs);
		        });
				
				// As in the payment path, only a retry that succeeds shows the retry-success
				// alert.
				if (retry)
				{
	                string alertMessage = StringUtil.GetUIString("Alert_PaymentRetrySuccess");
	                JobHelper.Push(Jobs.ErrorMessage(alertMessage));
				}
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
			
			// Uses an explicit null check instead of PushIf; the handler job is queued only when a
			// handler was supplied, after success or failure jobs.
			if (ackHandler != null) {
				JobHelper.Push (delegate() {
					ackHandler(_.Result);
				});
			}
		});
	}
	
	/// <summary>
	/// retry has no default here, unlike the goal item and level chance shop variants, so every
	/// caller must state it.
	/// </summary>
	public static void SendChanceShopBuy(
		int SaleItemRef, Core.Action<QuavaRix.ChanceShopResult> ackHandler, bool retry)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.ChanceShopBuyReq{
				SaleItemRef = SaleItemRef,
				}).
			Ack<QuavaRix.ChanceShopBuyAck> (delegate(QuavaRix.ChanceShopBuyAck _, NetJobContext context) {
			if (_.Result == QuavaRix.ChanceShopResult.Success) {
				AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).
					Set(_.ClothBagChangeList).Set(_.FurnitureChangeList).Set(_.TicketChangeList).Set(_.ArtifactChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets (Vector2.zero, assetArgs, false));
				JobHelper.PushIf (_.MailChangeList, Jobs.AcquireMail (Vector2.zero, _.MailChangeList));
				JobHelper.PushIf (_.ChanceShopChangeList, Jobs.ApplyChanceShopChange (_.ChanceShopChangeList));
				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnChanceShopBuy(SaleItemRef, assetArgs);
				});
				
				if (retry)
				{
	                string alertMessage = StringUtil.GetUIString("Alert_PaymentRetrySuccess");
	                JobHelper.Push(Jobs.ErrorMessage(alertMessage));
				}
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
			// The caller gets the result on every outcome, queued after the warning or the asset
			// jobs.
			JobHelper.PushIf(ackHandler, delegate() {
				ackHandler(_.Result); 
			});
		});
	}
	
	/// <summary>
	/// The request reuses the SaleItemRef field to carry the chance shop ref.
	/// </summary>
	public static void SendChanceShopOpen(int chanceShopRef)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.ChanceShopOpenReq{
				SaleItemRef = chanceShopRef,
		}).
			Ack ((NetJobHandler)delegate(object payload, NetJobContext context) {
			QuavaRix.ChanceShopOpenAck a = (QuavaRix.ChanceShopOpenAck)payload;
		    if (a.Result == QuavaRix.ChanceShopResult.Success) {
				// Unlike PushIf, this null check also prevents ApplyChanceShopChange from being
				// called when the list is absent.
				if (a.ChanceShopChangeList != null) {
					JobHelper.Push (Jobs.ApplyChanceShopChange (a.ChanceShopChangeList));
				}
				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnChanceShopOpen(chanceShopRef);
				});
			} else if (a.Result == QuavaRix.ChanceShopResult.AlreadyOpenChanceShop
			    || a.Result == QuavaRix.ChanceShopResult.AlreadyExpired
			    || a.Result == QuavaRix.ChanceShopResult.AlreadyBuyChanceShop
			    || a.Result == QuavaRix.ChanceShopResult.AlreadyOpenOtherChanceShop) {
				// 이미 늦었어요.
				DCon.LogError(a.Result.ToString());
			} else {
			    JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
		    }
		});
	}
	
	/// <summary>
	/// A successful level chance shop purchase is logged through OnChanceShopBuy, the same log call
	/// used by the regular chance shop.
	/// </summary>
	public static void SendLevelChanceShopBuy(
		int SaleItemRef, Core.Action<QuavaRix.LevelChanceShopResult> ackHandler = null, bool retry = false)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.LevelChanceShopBuyReq{
				SaleItemRef = SaleItemRef,
		}).
			Ack<QuavaRix.LevelChanceShopBuyAck> (delegate(QuavaRix.LevelChanceShopBuyAck _, NetJobContext context) {
			if (_.Result == QuavaRix.LevelChanceShopResult.Success) {
				AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).
					Set(_.ClothBagChangeList).Set(_.FurnitureChangeList).Set(_.TicketChangeList).Set(_.ArtifactChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets (Vector2.zero, assetArgs, false));
				JobHelper.PushIf (_.MailChangeList, Jobs.AcquireMail (Vector2.zero, _.MailChangeList));
				JobHelper.PushIf (_.LevelChanceShopChangeList, Jobs.ApplyLevelChanceShopChange (_.LevelChanceShopChangeList));
				
				JobHelper.Push (delegate() {
				EventLogManager.Instance.OnChanceShopBuy(SaleItemRef, assetArgs);
				});
				
				if (retry)
				{
	                string alertMessage = StringUtil.GetUIString("Alert_PaymentRetrySuccess");
	                JobHelper.Push(Jobs.ErrorMessage(alertMessage));
				}
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
			JobHelper.PushIf(ackHandler, delegate() {
				ackHandler(_.Result); 
			});
		});
		
	}
	
	/// <summary>
	/// Fetches the contest paper and stores it on the game session inside a job, so the write
	/// happens in queue order with other jobs.
	/// </summary>
	public static void SendPondFishingContestPaper()
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingContestPaperReq{
		}).
			Ack<QuavaRix.PondFishingContestPaperAck> (delegate(QuavaRix.PondFishingContestPaperAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PondFishingContestResult.Success) {
				JobHelper.Push (delegate() {
					ManagerBase<DataManager>.Instance.GetGameSession().FishingPaper = new PondFishingPaperData()
					{
						ExpireAt = _.PaperItemList != null ? _.PaperExpireAt : ManagerBase<NetworkManager>.Instance.Now + TimeSpan.FromSeconds(60),
						Items = _.PaperItemList,
					};
					
					// The widget is refreshed only when it exists and is expanded; otherwise the
					// new paper is read the next time it is shown.
					PondFishingWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PondFishingWidget>("Pond Fishing Widget");
					if (widget != null && widget.IsExpanded()) {
						widget.UpdatePondFishingInfo();
					}
				});
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}
	
	public static void SendPondFishingContestOpen()
	{
		// The town ID is taken before sending, for the same reason as in SendPackageAdd.
		long townID = ManagerBase<DataManager> .Instance.GetTown().ID;
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingContestOpenReq{
		}).
			Ack<QuavaRix.PondFishingContestOpenAck> (delegate(QuavaRix.PondFishingContestOpenAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PondFishingContestResult.Success) {
				JobHelper.PushIf (_.PondFishingContestChangeList, Jobs.ApplyPondFishingContestChange (_.PondFishingContestChangeList, false));
				JobHelper.PushIf (_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
				// Wrapping ApplyQuestChanges in a delegate defers the call until the job runs,
				// unlike the neighbouring pushes, which build their jobs immediately.
				JobHelper.PushIf (_.MainQuestChangeList, delegate() { Jobs.ApplyQuestChanges (_.MainQuestChangeList, false); });
				JobHelper.PushIf (_.AchievementChangeList, Jobs.ApplyAchievementChange (_.AchievementChangeList));
				
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnPondFishingContestOpen(townID);
				});
				
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}
	
	public static void SendPondFishingContestJoin()
	{
		long townID = ManagerBase<DataManager> .Instance.GetTown().ID;
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingContestJoinReq{
		}).
			Ack<QuavaRix.PondFishingContestJoinAck> (delegate(QuavaRix.PondFishingContestJoinAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PondFishingContestResult.Success) {
				// Joining applies contest, pond fishing, bingo and quest changes, in that order,
				// before the log job. Opening applies achievements instead of pond fishing
				// changes.
				JobHelper.PushIf (_.PondFishingContestChangeList, Jobs.ApplyPondFishingContestChange (_.PondFishingContestChangeList, false));
				JobHelper.PushIf (_.PondFishingChangeList, Jobs.ApplyPondFishingChanges (_.PondFishingChangeList));
				JobHelper.PushIf (_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
				JobHelper.PushIf (_.MainQuestChangeList, delegate() { Jobs.ApplyQuestChanges (_.MainQuestChangeList, false); });
				
				JobHelper.Push (delegate() {
					EventLogManager.Instance.OnPondFishingContestJoin(townID);
				});
				
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}
	
	public static void SendPondFishingContestRewardInfo()
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingContestRewardInfoReq{
		}).
			Ack<QuavaRix.PondFishingContestRewardInfoAck> (delegate(QuavaRix.PondFishingContestRewardInfoAck _, NetJobContext context) {
			if (_.Result == QuavaRix.PondFishingContestResult.Success) {
				// A successful reply without a Reward means there is nothing to claim, so the
				// town's join state is set to NotJoined.
				if (_.Reward != null) {
					JobHelper.Push(delegate() {
						// The join state and the reward are stored before the action cue is
						// queued, so the cue job sees HasReward when it runs.
						ManagerBase<DataManager>.Instance.GetTown().FishingContestJoinState = TownData.PondFishingContestJoinState.HasReward;
						ManagerBase<DataManager>.Instance.GetTown().FishingContestReward = _.Reward;
						
						JobHelper.Push(Jobs.ApplyPondFishingActionCue());
						
						// If the fishing widget is already active, only its reward section is
						// refreshed. Otherwise a UI job opens it, following the note in the else
						// branch.
						if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Pond Fishing Widget")) {
							ManagerBase<WidgetManager>.Instance.GetWidget<PondFishingWidget>("Pond Fishing Widget").UpdateRewardInfo();
						} else {
							// 팝업 컨텐츠가 활성화되어 있지 않은 상태인 경우 자동으로 열어준다. 닫으면 메인HUD.
							JobHelper.PushUI(false, delegate() {
								ManagerBase<UIManager>.Instance.ChangeToGUIView("Pond Fishing Widget", GUIViewOption.Default, null);
							});
						}
					});
				} else {
					JobHelper.Push (delegate() {
						ManagerBase<DataManager>.Instance.GetTown().FishingContestJoinState = TownData.PondFishingContestJoinState.NotJoined;
					});
				}
			} else {
				JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
			}
		});
	}
	
	/// <summary>
	/// Collecting resets the join state to NotJoined first, then grants level and fame, applies
	/// fishing changes and queues the action cue again.
	/// </summary>
	public static void SendPondFishingContestRewardCollect(CharacterBase playerCharacter)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingContestRewardCollectReq{
		}).
			Ack<QuavaRix.PondFishingContestRewardCollectAck> (delegate(QuavaRix.PondFishingContestRewardCollectAck a, NetJobContext context) {
			if (a.Result == QuavaRix.PondFishingContestResult.Success) {
				JobHelper.Push (delegate() {
					ManagerBase<DataManager>.Instance.GetTown().FishingContestJoinState = TownData.PondFishingContestJoinState.NotJoined;
				});
				// Level and fame changes are merged so one AcquireAssets job presents them. The
				// job is skipped when both are empty.
				AssetArgs assetArgs = AssetArgs.New().Set(a.LevelChangeList).Set(a.FameChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, assetArgs, false));
				JobHelper.PushIf (a.AvatarFishingChangeList, Jobs.ApplyFishingChanges (a.AvatarFishingChangeList));
				JobHelper.Push(Jobs.ApplyPondFishingActionCue());
			} else {
				JobHelper.Push (Jobs.WarningMessage (a.Result.ToString (), a));
			}
		});
	}
	
	public static void SendPondFishingPlayBegin(
		int sizeUpHit, GOAction<int, int> fishingHandler, GOAction cancelHandler)
	{
		ManagerBase<NetworkManager>.Instance.
			SendToTS (new QuavaRix.PondFishingPlayBeginReq{
		}).
			Ack<QuavaRix.PondFishingPlayBeginAck> (delegate(QuavaRix.PondFishingPlayBeginAck _, NetJobContext context) {
			// On success the caller's handler receives the fish ref and size chosen by the server,
			// and the action cue is queued after it.
			if (_.Result == QuavaRix.PondFishingContestResult.Success) {
				JobHelper.PushIf (fishingHandler, delegate {
					fishingHandler.Do(_.FishRef, _.FishSize); 
				});
				JobHelper.Push(Jobs.ApplyPondFishingActionCue());
			} else {
				// NotOpened is left without a warning, but cancelHandler is still queued, so the
				// caller can undo its begin state on every failure.
				if (_.Result != QuavaRix.PondFishingContestResult.NotOpened) {
					JobHelper.Push (Jobs.WarningMessage (_.Result.ToString (), _));
				}
				JobHelper.Push(cancelHandler);
			}
		});
	}
}

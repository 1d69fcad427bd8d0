/*
 * Sends shop, theme-shop, furniture, building, storage, currency, tutorial and bingo requests to
 * the server and handles each typed acknowledgement. Every method follows the same pattern: it
 * builds a request, passes it to NetworkManager.SendToTS, and registers an Ack callback on the
 * returned NetJobContext for the matching ack type. On a Success result the callback pushes
 * JobHelper jobs that apply the server's change lists to local state, then jobs for event logging
 * and caller callbacks. On other results it usually pushes a warning job. The caller's
 * continuation delegates are pushed after the apply jobs, so they come after the state updates in
 * push order.
 */
using UnityEngine;
using QuavaRix;
using Core;
using System;
using System.Collections.Generic;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class NetworkHelper
{
	/// <summary>
	/// Collects a shop slot's reward, then shows the money gained as a field acquisition at
	/// position. nextFun is pushed after both branches, so it is called on success and on failure.
	/// </summary>
	public static void SendShopItemRewardCollect(int buildingNo, int slotNo, Vector3 position, Core.Action nextFun = null) {
		// SendToTS returns the job context that the ack handler below is attached to; nothing in
		// this method blocks while it waits for the reply.
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new ShopItemRewardCollectReq() { ShopNo = buildingNo, SlotNo = slotNo });
		c.Ack<ShopItemRewardCollectAck>((Ack,context)=>{
			if(Ack.Result == ShopResult.Success) {
				// AssetArgs gathers the money change list so one acquisition job can play it; when
				// the ack carries no money changes the args stay empty and no acquisition job is
				// pushed.
				AssetArgs assetArgs = AssetArgs.New().Set(Ack.MoneyChangeList);
				// The job is built from its arguments before PushIf checks the condition, so
				// Jobs.AcquireAssetsInField runs even when the args are empty; only the push
				// depends on the flag.
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssetsInField(position, 0, assetArgs, false));
			
				JobHelper.PushIf(Ack.ShopChangeList, Jobs.ApplyShopChange(Ack.ShopChangeList));

				// The logging call is wrapped in a lambda so it runs as a queued job after the
				// asset and shop jobs pushed above, rather than at once inside the ack handler.
				JobHelper.Push(()=> {
					ManagerBase<EventLogManager>.Instance.OnShopItemRewardCollect(buildingNo, Ack.MoneyChangeList);
				});
			} else {
				// Non-success results are shown as a warning built from the enum name of the
				// result, with the full ack passed along.
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
			}

			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Buys a theme-shop pick and applies the artifact, specialty and ticket changes together, then
	/// the goal event changes. The caller gets nextFun on success or failFun on failure, never
	/// both.
	/// </summary>
	public static void SendThemeShopBuy(int themeShopPickRef, int themeShopRef, GOAction nextFun, GOAction failFun) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new ThemeShopBuyReq() { ThemeShopPickRef = themeShopPickRef, ThemeShopRef = themeShopRef });
        c.Ack<ThemeShopBuyAck>((Ack,context)=>{
            if(Ack.Result == ThemeShopResult.Success) {
				AssetArgs c1 = AssetArgs.New().Set(Ack.ArtifactChangeList).Set(Ack.SpecialtyChangeList).Set(Ack.TicketChangeList);
				JobHelper.PushIf(!c1.IsEmpty(), Jobs.ApplyAssets(c1));
				JobHelper.PushIf(Ack.GoalItemEventChangeList, Jobs.ApplyGoalItemEventChange(Ack.GoalItemEventChangeList));
				JobHelper.PushIf(Ack.GoalAchieveEventChangeList, Jobs.ApplyGoalAchieveEventChange(Ack.GoalAchieveEventChangeList));

				// The Do call is wrapped in a lambda so nextFun runs when the job runs, and only
				// when nextFun was supplied.
				JobHelper.PushIf(nextFun, ()=>{nextFun.Do();});

				// The store widget is looked up by name when the job runs; it may have been closed
				// by then, which is why the null check guards the pick notification.
				JobHelper.Push(()=>{
					PropStoreWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
					if(widget != null)
						widget.OnPickThemeShop(Ack, Ack.PickedSetItemRefList);
				});

            } else {
                JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
				JobHelper.PushIf(failFun, ()=>{failFun.Do();});
            }
        });
	}

	/// <summary>
	/// Exchanges theme-shop currency; unlike the buy path it plays the acquired artifacts and
	/// specialties at pos rather than applying them silently.
	/// </summary>
	public static void SendThemeShopExchange(int themeShopExchangeRef, Vector3 pos, GOAction nextFun, GOAction failFun) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new ThemeShopExchangeReq() { ThemeShopExchangeRef = themeShopExchangeRef });
        c.Ack<ThemeShopExchangeAck>((a,context)=>{
            if(a.Result == ThemeShopResult.Success) {
				AssetArgs c1 = AssetArgs.New().Set(a.ArtifactChangeList).Set(a.SpecialtyChangeList);
				JobHelper.PushIf(!c1.IsEmpty(), Jobs.AcquireAssets(pos, c1, false));

				JobHelper.PushIf(nextFun, ()=>{nextFun.Do();});

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
				JobHelper.PushIf(failFun, ()=>{failFun.Do();});
            }
        });
	}

	/// <summary>
	/// Buys a furniture item, applying money and furniture changes as one asset set, then any main
	/// quest changes.
	/// </summary>
	public static void SendFurnitureItemBuy(int furnitureRef, GOAction nextFun, GOAction failFun){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new FurnitureItemBuyReq() { FurnitureRef = furnitureRef });
        c.Ack<FurnitureItemBuyAck>((Ack,context)=>{
            if(Ack.Result == FurnitureResult.Success) {
				AssetArgs assetArgs = AssetArgs.New()
					.Set(Ack.MoneyChangeList)
					.Set(Ack.FurnitureChangeList);
				
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
				// Here the PushIf job is a lambda that calls Jobs.ApplyQuestChanges when it runs,
				// rather than a job built at once like the other change lists.
				JobHelper.PushIf(Ack.MainQuestChangeList, ()=>{Jobs.ApplyQuestChanges(Ack.MainQuestChangeList, false);});
				// The same assetArgs instance is captured for the log, so the log sees the money
				// and furniture changes that were applied.
				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnFurnitureItemBuy(assetArgs);
				});
				JobHelper.PushIf(nextFun, ()=>{nextFun.Do();});
            } else {
                JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
				JobHelper.PushIf(failFun, ()=>{failFun.Do();});
            }
        });
	}

	/// <summary>
	/// Collects a furniture collection reward. equipHandler is pushed only on success; on failure
	/// the caller gets just the warning.
	/// </summary>
	public static void SendFurnitureCollectionReward(int collectionRefID, GOAction equipHandler) { 
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new FurnitureCollectionRewardCollectReq(){CollectionRef = collectionRefID});
		c.Ack<FurnitureCollectionRewardCollectAck>((a,context)=>{
			if(a.Result == FurnitureCollectionResult.Success) {
				// Rewards are acquired at the zero vector because this call has no screen position
				// to start from.
				JobHelper.PushIf(a.MoneyChangeList, Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(a.MoneyChangeList), false));
				JobHelper.PushIf(a.FurnitureCollectionChangeList, Jobs.ApplyFurnitureCollectionChange(a.FurnitureCollectionChangeList));

				JobHelper.Push(equipHandler);
			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}

    public static void SendEquipmentItemBuy(List<int> equipmentRefList, Transform target, GOAction nextFun, GOAction failFun)
    {
    }

	/// <summary>
	/// Moves a shop to a grid position and facing. Local shop state changes only through the
	/// server's ShopChangeList, so a rejected move leaves the client layout as it was.
	/// </summary>
	public static void SendShopMove(int shopNo, GrPos pos, QuavaRix.Blueprint.Direction dir) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new ShopMoveReq() { ShopNo = shopNo, Pos = pos, Direction = dir });
        c.Ack<ShopMoveAck>((a,context)=>{
            if(a.Result == ShopResult.Success) {
				JobHelper.PushIf(a.ShopChangeList, Jobs.ApplyShopChange(a.ShopChangeList));

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
	}
							
	/// <summary>
	/// Upgrades a shop, paying from money and barn items. ackHandler gets the result on both
	/// branches and is pushed before nextFun. For example, a failed upgrade pushes the warning,
	/// then ackHandler with the failure code, then nextFun.
	/// </summary>
	public static void SendShopUpgrade(int buildingNo, Core.Action nextFun, Core.Action<QuavaRix.ShopResult> ackHandler = null) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new ShopUpgradeReq() { ShopNo = buildingNo });
		c.Ack<ShopUpgradeAck>((Ack,context) => {
			if(Ack.Result == ShopResult.Success) {
                AssetArgs assetArgs = AssetArgs.New().Set(Ack.MoneyChangeList).Set(Ack.BarnChangeList);
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

				JobHelper.PushIf(Ack.ShopChangeList, Jobs.ApplyShopChange(Ack.ShopChangeList));

				JobHelper.Push(()=> {
					// Upgrades are logged through the construct event with the shop changes and
					// the assets spent.
					ManagerBase<EventLogManager>.Instance.OnShopConstruct(Ack.ShopChangeList, assetArgs);
				});
			} else {
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
			}

			JobHelper.PushIf(ackHandler, ()=>{ackHandler(Ack.Result);});

			JobHelper.Push(nextFun);
		});
	}

	/// <summary>
	/// Starts a slot-building upgrade. It has no caller callback, so callers learn of the outcome
	/// only through the applied slot-building and money changes.
	/// </summary>
	public static void SendSlotBuildingUpgrade(int slotBuildingNo){
		var c = ManagerBase<NetworkManager>.Instance.SendToTS (new SlotBuildingUpgradeReq(){
			SlotBuildingNo = slotBuildingNo
		});
		c.Ack<SlotBuildingUpgradeAck>((Ack,context) => {
			if(Ack.Result == SlotBuildingResult.Success){
				JobHelper.PushIf(Ack.SlotBuildingChangeList, Jobs.ApplySlotBuildingChange(Ack.SlotBuildingChangeList));
				JobHelper.PushIf(Ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(Ack.MoneyChangeList));
				JobHelper.Push(()=> {
					ManagerBase<EventLogManager>.Instance.OnSlotBuildingConstruct(Ack.SlotBuildingChangeList, Ack.MoneyChangeList);
				});
			}
			else{
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(),Ack));
			}
		});
	}

	/// <summary>
	/// Finishes a slot building when its timer is done; completion may also bring raft changes.
	/// ackHandler is pushed whatever the result.
	/// </summary>
	public static void SendSlotBuildingComplete(int slotBuildingNo, Core.Action ackHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS (new SlotBuildingCompleteReq(){
			SlotBuildingNo = slotBuildingNo
		});

		c.Ack<SlotBuildingCompleteAck>((Ack,context) => {
			if(Ack.Result == SlotBuildingResult.Success){
				JobHelper.PushIf(Ack.SlotBuildingChangeList, Jobs.ApplySlotBuildingChange(Ack.SlotBuildingChangeList));
				JobHelper.PushIf(Ack.RaftChangeList, Jobs.ApplyRaftChange(Ack.RaftChangeList));
			}
			else{
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(),Ack));
			}

			JobHelper.Push(ackHandler);
		});
	}

	/// <summary>
	/// Finishes a slot building at once for crystals. costCrystalSum is the client's expected price
	/// and is sent to the server. An UnderflowCrystal result goes to underflowCrystalHandler with
	/// no warning; any other failure shows a warning.
	/// </summary>
	public static void SendSlotBuildingCompleteNow(int slotBuildingNo, int costCrystalSum, Core.Action ackHandler, Core.Action underflowCrystalHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS (new SlotBuildingCompleteNowReq(){
			SlotBuildingNo = slotBuildingNo,
			CostCrystalSum = costCrystalSum
		});

		c.Ack<SlotBuildingCompleteNowAck>((Ack,context) => {
			if(Ack.Result == SlotBuildingResult.Success){
				JobHelper.PushIf(Ack.SlotBuildingChangeList, Jobs.ApplySlotBuildingChange(Ack.SlotBuildingChangeList));
				JobHelper.PushIf(Ack.RaftChangeList, Jobs.ApplyRaftChange(Ack.RaftChangeList));
				JobHelper.PushIf(Ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(Ack.MoneyChangeList));

				JobHelper.Push(()=> {
					ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.SlotBuildingCompleteNow, Ack.MoneyChangeList);
				});
			}
			else if(Ack.Result == SlotBuildingResult.UnderflowCrystal) {
				// Push is given underflowCrystalHandler directly, not through PushIf, unlike the
				// null-checked handlers in the storage and coin purchases.
				JobHelper.Push(underflowCrystalHandler);
			}
			else{
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(),Ack));
			}

			// ackHandler runs after whichever branch was taken, so callers can use it to end a
			// pending UI state.
			JobHelper.Push(ackHandler);
		});
	}

	/// <summary>
	/// Moves a warehouse. Warehouse, house and beauty-shop moves follow the same pattern as the
	/// shop move, each applying only its own change list.
	/// </summary>
	public static void SendWareHouseMove(int wareHouseNo, QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new WareHouseMoveReq() { WareHouseNo = wareHouseNo, Pos = pos, Direction = dir });
        c.Ack<WareHouseMoveAck>((a,context)=>{
            if(a.Result == WareHouseResult.Success) {
				JobHelper.PushIf(a.WareHouseChangeList, Jobs.ApplyWareHouseChange(a.WareHouseChangeList));

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });		
	}

	/// <summary>
	/// The house is not identified in the request, only its new position and direction.
	/// </summary>
	public static void SendHouseMove(QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new HouseMoveReq() { Pos = pos, Direction = dir });
        c.Ack<HouseMoveAck>((a,context)=>{
            if(a.Result == HouseResult.Success) {
				JobHelper.PushIf(a.HouseChangeList, Jobs.ApplyHouseChange(a.HouseChangeList));

            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });		
	}

	/// <summary>
	/// Upgrades the house. Barn and furniture changes form one asset set, and the same set is
	/// logged with the house changes. ackHandler is pushed on both branches.
	/// </summary>
	public static void SendHouseUpgrade(int houseRefID, Core.Action ackHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new HouseUpgradeReq(){HouseRef = houseRefID});
		c.Ack<HouseUpgradeAck>((Ack,context)=>{
			if(Ack.Result == HouseResult.Success){
				var changedAssets = AssetArgs.New();
				changedAssets.Set(Ack.BarnChangeList);
				changedAssets.Set(Ack.FurnitureChangeList);
				// Written as an explicit if instead of PushIf, so the ApplyAssets job is only
				// built when there is something to apply.
				if(changedAssets.IsEmpty() == false){
					JobHelper.Push(Jobs.ApplyAssets(changedAssets));
				}

				JobHelper.PushIf(Ack.HouseChangeList, Jobs.ApplyHouseChange(Ack.HouseChangeList));

				JobHelper.Push(()=> {
					ManagerBase<EventLogManager>.Instance.OnHouseUpgrade(Ack.HouseChangeList, changedAssets);
				});
			}else{
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(),Ack));
			}
			JobHelper.Push(ackHandler);
		});
	}
	public static void SendBeautyShopMove(QuavaRix.GrPos pos, QuavaRix.Blueprint.Direction dir){
		var c = ManagerBase<NetworkManager>.Instance.SendToTS(new BeautyShopMoveReq(){Pos=pos,Direction=dir});
		c.Ack<BeautyShopMoveAck>((a,context)=>{
			if(a.Result == BeautyShopResult.Success){
				JobHelper.PushIf(a.BeautyShopChangeList, Jobs.ApplyBeautyShopChange(a.BeautyShopChangeList));
			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}
	/// <summary>
	/// Upgrades the beauty shop. Unlike the shop upgrade, ackHandler is only pushed on success, so
	/// it always receives Success. nextFun is pushed on both branches.
	/// </summary>
	public static void SendBeautyShopUpgrade(Core.Action nextFun, Core.Action<BeautyShopResult> ackHandler = null){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new BeautyShopUpgradeReq());
		c.Ack<BeautyShopUpgradeAck>((Ack,context)=>{
			if(Ack.Result == BeautyShopResult.Success){
				JobHelper.PushIf(Ack.BeautyShopChangeList, Jobs.ApplyBeautyShopChange(Ack.BeautyShopChangeList));
				JobHelper.PushIf(ackHandler, ()=>{ackHandler(Ack.Result);});

				JobHelper.Push(()=> {
					// No asset set is passed to the log, because this ack handler reads no money
					// change list.
					ManagerBase<EventLogManager>.Instance.OnBeautyShopConstruct(Ack.BeautyShopChangeList, null);
				});

			} else {
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
			}

			JobHelper.Push(nextFun);
		});
	}
	/// <summary>
	/// Completes the beauty-shop construction and pushes ackHandler whatever the result.
	/// </summary>
	public static void SendBeautyShopComplete(Core.Action ackHandler){
		NetJobContext c1 = ManagerBase<NetworkManager>.Instance.SendToTS(new BeautyShopCompleteReq());
		c1.Ack<BeautyShopCompleteAck>((a,context)=>{
			if(a.Result == BeautyShopResult.Success){
				JobHelper.PushIf(a.BeautyShopChangeList, Jobs.ApplyBeautyShopChange(a.BeautyShopChangeList));
			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.Push(ackHandler);
		});
	}


	/// <summary>
	/// Collects a fish guidebook reward for one item and grade, plays the money at rewardPos and
	/// updates the guidebook entry.
	/// </summary>
	public static void SendFishGuideBookRewardCollect(int fishGuideBookID, short grade, Vector2 rewardPos) {
		// The town ID is read when the request is sent and captured for the log, so the log uses
		// the town that was current when the request went out.
		long townID = ManagerBase<DataManager>.Instance.GetTown().ID;
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new FishBookItemRewardCollectReq(){ItemRef = fishGuideBookID, Grade = grade});
		c.Ack<FishBookItemRewardCollectAck>((Ack,context)=>{
			if(Ack.Result == FishBookResult.Success){
				AssetArgs c2 = AssetArgs.New();
				c2.Set(Ack.MoneyChangeList);
				// Pushed without checking whether c2 is empty, unlike most asset jobs in this
				// class.
				JobHelper.Push(Jobs.AcquireAssets(rewardPos, c2, false));
				
				JobHelper.PushIf(Ack.FishBookChangeList, Jobs.ApplyFishGuideBookChange(Ack.FishBookChangeList));

				JobHelper.Push(()=> {
					ManagerBase<EventLogManager>.Instance.OnFishBookItemRewardCollect(townID, Ack.FishBookChangeList, grade, c2);
				});
			} else {

				// On failure the guidebook widget is closed first if it is open, then the warning
				// is shown, so the warning is not left behind a stale widget.
				JobHelper.Push(()=>{
					if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fish Guidebook Widget")) {
						ManagerBase<WidgetManager>.Instance.GetWidget<FishGuidebookWidget>("Fish Guidebook Widget").OnClickClose();
					}
				});
				JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
			}
		});
	}
	/// <summary>
	/// Raises silo capacity, paying from silo and barn items. successHandler runs only on success
	/// and is pushed before the log; ackHandler is pushed after either branch.
	/// </summary>
	public static void SendSiloCapacityIncrease(int wareHouseRef, GOAction ackHandler, GOAction successHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new SiloCapacityIncreaseReq(){WareHouseRef = wareHouseRef});
		c.Ack<SiloCapacityIncreaseAck>((a,context)=>{
			if(a.Result == SiloResult.Success) {
				AssetArgs assetArgs = AssetArgs.New()
					.Set(a.SiloChangeList)
					.Set(a.BarnChangeList);
				
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
				JobHelper.PushIf(a.WareHouseChangeList, Jobs.ApplyWareHouseChange(a.WareHouseChangeList));

				JobHelper.PushIf(successHandler, ()=>{
					successHandler.Do();
				});

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnStorageCapacityUpgrade(wareHouseRef, assetArgs);
				});
			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.PushIf(ackHandler, ()=>{ackHandler.Do();});

		});
	}

	/// <summary>
	/// The barn version of the capacity increase; it applies only barn changes and logs through the
	/// same storage-upgrade event as the silo.
	/// </summary>
	public static void SendBarnCapacityIncrease(int wareHouseRef, GOAction ackHandler, GOAction successHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new BarnCapacityIncreaseReq(){WareHouseRef = wareHouseRef});
		c.Ack<BarnCapacityIncreaseAck>((a,context)=>{
			if(a.Result == BarnResult.Success) {
				AssetArgs assetArgs = AssetArgs.New()
					.Set(a.BarnChangeList);
				
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));
				JobHelper.PushIf(a.WareHouseChangeList, Jobs.ApplyWareHouseChange(a.WareHouseChangeList));

				JobHelper.PushIf(successHandler, ()=>{
					successHandler.Do();
				});

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnStorageCapacityUpgrade(wareHouseRef, assetArgs);
				});
			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}

			JobHelper.PushIf(ackHandler, ()=>{ackHandler.Do();});
		});
	}

	public static void SendEquipmentItemSell(int itemRefId, GOAction nextFun){
	}

	/// <summary>
	/// Buys missing silo materials with crystals. amountOfCrystal is the client's computed cost. An
	/// UnderflowCrystal result calls underflowCrystalHandler with no warning, and ackHandler runs
	/// after every branch.
	/// </summary>
	public static void SendSiloMaterialItemBuy(List<MaterialItem> lackItems, int amountOfCrystal, GOAction ackHandler, GOAction underflowCrystalHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new SiloItemBuyNowReq(){ItemList = lackItems, CostCrystal = amountOfCrystal});
        c.Ack<SiloItemBuyNowAck>((a,context)=>{
            if(a.Result == SiloResult.Success) {
				AssetArgs assetArgs = AssetArgs.New()
					.Set(a.MoneyChangeList)
					.Set(a.SiloChangeList);

				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnSiloItemBuyNow(assetArgs);
				});

            } else if(a.Result == SiloResult.UnderflowCrystal) {
				JobHelper.PushIf(underflowCrystalHandler, ()=>{underflowCrystalHandler.Do();});
            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

			JobHelper.PushIf(ackHandler, ()=>{ackHandler.Do();});

        });
	}

	/// <summary>
	/// The barn version of the buy-now purchase, applying money and barn changes instead of silo
	/// changes.
	/// </summary>
	public static void SendBarnMaterialItemBuy(List<MaterialItem> lackItems, int amountOfCrystal, GOAction ackHandler, GOAction underflowCrystalHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new BarnItemBuyNowReq(){ItemList = lackItems, CostCrystal = amountOfCrystal});
        c.Ack<BarnItemBuyNowAck>((a,context)=>{
            if(a.Result == BarnResult.Success) {
				AssetArgs assetArgs = AssetArgs.New()
					.Set(a.MoneyChangeList)
					.Set(a.BarnChangeList);
				
				JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnBarnItemBuyNow(assetArgs);
				});

            } else if(a.Result == BarnResult.UnderflowCrystal) {
				JobHelper.PushIf(underflowCrystalHandler, ()=>{underflowCrystalHandler.Do();});
            } else {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

			JobHelper.PushIf(ackHandler, ()=>{ackHandler.Do();});
			
        });
	}

	/// <summary>
	/// Converts crystals into coins. The money change list carries both the crystal cost and the
	/// coins gained, and it is applied and logged as one change.
	/// </summary>
	public static void SendCoinBuy(int coin, int amountOfCrystal, GOAction ackHandler, GOAction underflowCrystalHandler){
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new CoinBuyNowReq(){Coin=coin, CostCrystal=amountOfCrystal});
        c.Ack<CoinBuyNowAck>((Ack,context)=>{
            if(Ack.Result == MoneyResult.Success) {
				JobHelper.PushIf(Ack.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(Ack.MoneyChangeList));

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.CoinBuyNow, Ack.MoneyChangeList);
				});

            } else if(Ack.Result == MoneyResult.UnderflowCrystal) {
				JobHelper.PushIf(underflowCrystalHandler, ()=>{underflowCrystalHandler.Do();});
            } else {
                JobHelper.Push(Jobs.WarningMessage(Ack.Result.ToString(), Ack));
            }
			
			JobHelper.PushIf(ackHandler, ()=>{ackHandler.Do();});
        });			
	}

	/// <summary>
	/// Saves the tutorial state. A tutorialRef of 0 means the avatar's current tutorial is used
	/// when one exists; otherwise 0 is sent unchanged.
	/// </summary>
	public static void SendTutorialSave(int tutorialRef, TutorialState state, Core.Action ackHandler = null){
		if(tutorialRef == 0 && ManagerBase<DataManager>.Instance.GetMyAvatar().Tutorial != null){
			tutorialRef = ManagerBase<DataManager>.Instance.GetMyAvatar().Tutorial.TutorialRef;
		}

		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS (new TutorialSaveReq(){
			TutorialRef = tutorialRef,
			State = state
		});

		c.Ack<TutorialSaveAck>((a,context) => {
			if(a.Result == TutorialResult.Success){
				// A tutorial step can grant rewards across seven asset kinds, so they are merged
				// into one set and applied in a single job.
				AssetArgs c1 = AssetArgs.New();
				c1.Set(a.MoneyChangeList)
					.Set(a.BarnChangeList)
					.Set(a.SiloChangeList)
					.Set(a.FurnitureChangeList)
					.Set(a.ArtifactChangeList)
					.Set(a.TicketChangeList)
					.Set(a.ClothBagChangeList);
				if(c1.IsEmpty() == false){
					JobHelper.Push(Jobs.ApplyAssets(c1));
				}

				JobHelper.PushIf(a.MailChangeList,Jobs.ApplyMailChange(a.MailChangeList));

				// The cutscene manager is told about the new state only after the rewards and mail
				// are applied, so cutscenes that follow see the updated inventory.
				JobHelper.Push(()=>{
					ManagerBase<CutsceneManager>.Instance.OnTutorialChanged(tutorialRef, state);
				});

				// Only closing a tutorial reports the newly reached stage; saves of other states
				// skip this trace.
				if(state == TutorialState.Closed) {
					JobHelper.Push(()=>{
						FunplusAdapter.TraceNewStages(tutorialRef);
					});
				}

				JobHelper.Push(ackHandler);

			} else {
				// A failed save shows no warning; it is logged as an error instead. When the
				// failed save was a Closed state, the cutscene is stopped and ackHandler is called
				// so the caller is not left waiting. For any other state ackHandler is never
				// called on failure.
				if(state == TutorialState.Closed) {
					JobHelper.Push(()=>{
						ManagerBase<CutsceneManager>.Instance.Stop();
						if(ackHandler != null)
							ackHandler();
					});
				}
				DCon.LogError(a.Result.ToString());
			}
		});
	}

	/// <summary>
	/// Collects a bingo box reward. action and goalValue are not sent; they are only passed to the
	/// event log. The two fx IDs are attached to the asset set.
	/// </summary>
	public static void SendBingoBoxCollect(short boxNo, QuavaRix.Blueprint.BingoAction action, int goalValue, long coinFxID, long expFxID) {
		NetJobContext c = ManagerBase<NetworkManager>.Instance.SendToTS(new BingoBoxCollectReq(){BoxNo = boxNo});
		c.Ack<BingoBoxCollectAck>((a,context)=>{
			if(a.Result == BingoResult.Success) {

				// The bingo change is pushed unconditionally, before the rewards, so the board
				// updates first even if the ack carries no bingo change list.
				JobHelper.Push(Jobs.ApplyBingoChange(a.BingoChangeList));

				AssetArgs c1 = AssetArgs.New();
				// Level and money changes are merged with the fx IDs so the exp and coin effects
				// play along with applying them.
				c1.Set(a.LevelChangeList).Set(a.MoneyChangeList).SetExpFxID(expFxID).SetCoinFxID(coinFxID);
				if(c1.IsEmpty() == false){
					JobHelper.Push(Jobs.ApplyAssets(c1));
				}

				JobHelper.Push(()=>{
					ManagerBase<EventLogManager>.Instance.OnBingoBoxCollect(boxNo, action, goalValue, c1);
				});

			} else {
				JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
			}
		});
	}
}

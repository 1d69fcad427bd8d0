/*
 * Applies server-sent change lists to the client's local data and, when the affected scene is on
 * screen, to its live controllers; it also shows info, error, warning and maintenance messages.
 * Every method is a coroutine that reaches only yield break, so its whole body runs on the first
 * MoveNext. Changes are written first to objects held by DataManager (house interior, avatar,
 * shop, maintenance, notice, farms). They are then mirrored onto controllers from InteriorManager,
 * FurnitureManager or FarmManager. Maintenance and notice handlers defer work with
 * TimerManager.RunAt, and some chain further jobs through JobHelper.Run.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;

using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;


// 비동기 처리 로직이 있는 JobHelper에서 실행해야하는 것들은
// 이 곳에 Job 함수를 만들어서 JobHelper로 처리한다
public static partial class Jobs  {
    /// <summary>
    /// Applies each linoleum change in list order to the house's interior data. It mirrors the
    /// change on the HouseInteriorController only when the house interior is the scene now loaded.
    /// Each entry is handled by its first non-null variant, checked in the order Replace, AddAll,
    /// RemoveByRef. Entries with none of these set are skipped.
    /// </summary>
    public static IEnumerator ApplyLinoleumChange(List<LinoleumChangeBase> changes)
    {

        // A null list ends the coroutine with nothing applied; an empty list just runs no
        // iterations.
        if (changes == null)
            yield break;

        var house = ManagerBase<DataManager>.Instance.GetHouse();
        // Computed once before the loop, so every change in the list is judged against the same
        // scene. Matching the house's InteriorId to the world scene's InteriorID tells whether the
        // house controller is present to be updated.
        var isCurrentHouse = house.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;

        for(int i = 0; i < changes.Count; ++i) {
            var change = changes[i];

            if (change.LinoleumChangeReplace != null) {
                LinoleumChangeReplace changeSet = change.LinoleumChangeReplace;

                // Interior data is looked up again for every change, by the house's InteriorId.
                var interiorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (interiorData != null) {
                    // Replace passes its list to AddLinoleums, then pushes the whole resulting
                    // list, not just the new entries, to the controller.
                    interiorData.AddLinoleums(changeSet.LinoleumList);

                    if (isCurrentHouse) {
                        var controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                        controller.SetLinoleum(interiorData.LinoleumList);
                    }
                }

            } else if(change.LinoleumChangeAddAll != null) {
                LinoleumChangeAddAll changeSet = change.LinoleumChangeAddAll;

                var interiorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (interiorData != null)
                    interiorData.SetAllLinoleumByRef(changeSet.FurnitureRef);

                if (isCurrentHouse) {
                    var controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                    controller.SetLinoleumAll(changeSet.FurnitureRef);
                }
            }
            else if(change.LinoleumChangeRemoveByRef != null) {
                LinoleumChangeRemoveByRef changeSet = change.LinoleumChangeRemoveByRef;

                var interiorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (interiorData != null) {
                    // RemoveByRef drops entries by furniture ref; the controller is then reset
                    // from the full list that remains.
                    interiorData.RemoveLinoleumByRef(changeSet.FurnitureRef);
                }

                if (isCurrentHouse) {
                    var controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                    controller.SetLinoleum(interiorData.LinoleumList);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as ApplyLinoleumChange, for partitions. Only the Replace and RemoveByRef
    /// variants are handled, and any other entry is skipped.
    /// </summary>
    public static IEnumerator ApplyPartitionChange(List<PartitionChangeBase> changes) {
        if (changes == null)
            yield break;

        var house = ManagerBase<DataManager>.Instance.GetHouse();
        var isCurrentHouse = house.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;

        for (int i = 0; i < changes.Count; ++i) {
            var change = changes[i];

            if (change.PartitionChangeReplace != null) {
                PartitionChangeReplace changeSet = change.PartitionChangeReplace;

                var interiorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (interiorData != null) {
                    // The controller is refreshed with the complete PartitionList after the add,
                    // so it always reflects the data object rather than the delta.
                    interiorData.AddParitions(changeSet.PartitionList);

                    if (isCurrentHouse) {
                        var controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                        controller.SetPartition(interiorData.PartitionList);
                    }
                }
            
            }
            else if (change.PartitionChangeRemoveByRef != null) {
                PartitionChangeRemoveByRef changeSet = change.PartitionChangeRemoveByRef;

                var interiorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (interiorData != null) {
                    // Removal by furniture ref, followed below by a full-list refresh of the
                    // controller when the house is on screen.
                    interiorData.RemoveParitionByRef(changeSet.FurnitureRef);
                }

                if (isCurrentHouse) {
                    var controller = ManagerBase<InteriorManager>.Instance.FindController<HouseInteriorController>();
                    controller.SetPartition(interiorData.PartitionList);
                }
            }
        }
    }

    /// <summary>
    /// Stores a shop's display items and their expiry time on its building data. If that shop's
    /// interior controller exists, it reloads the displayed items, plays the display effect, and
    /// calls OnClickBack on the TryOn and DisplayFurniture widgets when they are found.
    /// </summary>
    public static IEnumerator ApplyMarketDisplayItems(int shopNo, List<ShopItem> shopItems, DateTime itemExpireAt) {

        // The as-cast yields null when no building exists for InstanceID(Shop, shopNo) or when it
        // is not ShopData; in that case nothing at all happens.
        var data = ManagerBase<DataManager>.Instance.GetBuilding(new InstanceID(IdentifierType.Shop, shopNo)) as ShopData;
        if (data != null) {
            data.SetShopDpItems(shopItems, itemExpireAt);
            // The pattern match binds controller only when FindController returns a
            // ShopInteriorController for the shop's InteriorId. Otherwise the data is still
            // updated, but nothing visual changes.
            if (ManagerBase<InteriorManager>.Instance.FindController(data.InteriorId) as ShopInteriorController is ShopInteriorController controller) {
                controller.LoadDisplayItems();
                controller.PlayFxDP();
                var ShopWidget = ManagerBase<WidgetManager>.Instance;
                // Widgets are looked up by exact string name; a widget that is not found is left
                // alone.
                var tryOnWidget = ShopWidget.GetWidget<TryOnWidget> ("TryOn Widget");
                if (tryOnWidget != null) {
                    tryOnWidget.OnClickBack();
                }
                var displayFurnitureWidgetManager = ManagerBase<WidgetManager>.Instance;
                var displayFurnitureWidget = displayFurnitureWidgetManager.GetWidget<DisplayFurnitureWidget>("DisplayFurniture Widget");
                if (displayFurnitureWidget != null) {
                    displayFurnitureWidget.OnClickBack();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies cloth bag changes to the player's avatar data. A capacity change swaps a bag's ref,
    /// an item count change is delegated to DataHelper, and a record add appends cloth ids to the
    /// avatar's ClothRecord. A null list does nothing.
    /// </summary>
    public static IEnumerator ApplyClothBagItems(List<ClothBagChangeBase> changes) {
        var myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        if (changes != null)
        {
            for (int i = 0; i < changes.Count; i++)
            {
                var change = changes[i];

                if (change.ClothBagChangeCapacity != null)
                {
                    // The bag is matched by ClothBagType. Because of the null-conditional, a
                    // missing ClothBagList or a type with no bag skips the change silently.
                    var clothBag = myAvatarData.ClothBagList?.Find(a => a.ClothBagType == change.ClothBagChangeCapacity.ClothBagType);
                    if (clothBag != null)
                    {
                        // Capacity is expressed by replacing the bag's ClothBagRef with the new
                        // ref, not by storing a number.
                        clothBag.ClothBagRef = change.ClothBagChangeCapacity.NewClothBagRef;
                    }

                }
                else if (change.ClothBagChangeItemCount != null) {
                    DataHelper.ChangeClothBagItemCount(myAvatarData, change.ClothBagChangeItemCount);
                }
                else if (change.ClothBagChangeRecordAdd != null)
                {
                    // ClothRecord and its ClothList are created lazily. The ids are then appended
                    // as given, duplicates included.
                    if (myAvatarData.ClothRecord == null)
                    {
                        myAvatarData.ClothRecord = new ClothRecord();
                    }

                    if (myAvatarData.ClothRecord.ClothList == null) {
                        myAvatarData.ClothRecord.ClothList = new List<int>();
                    }

                    myAvatarData.ClothRecord.ClothList.AddRange(change.ClothBagChangeRecordAdd.AddClothList);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies clothing cabinet changes to the player's avatar data. An item count change sets an
    /// absolute count keyed by EquipmentRef. For example, an entry with count 3 and NewItemCount 5
    /// becomes 5, and NewItemCount 0 removes that entry. An unknown ref with 0 does nothing; an
    /// unknown ref with a non-zero count adds a new entry.
    /// </summary>
    public static IEnumerator ApplyClothCabinetItems(List<ClothCabinetChangeBase> changes)
    {
        var myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        if (changes != null)
        {
            for (int i = 0; i < changes.Count; i++)
            {
                var change = changes[i];

                if (change.ClothCabinetChangeItemCount != null)
                {
                    // Null-conditional lookup: a null ClothCabinetItemList is treated the same as
                    // no matching entry.
                    var clothCabinetItem = myAvatarData.ClothCabinetItemList?.Find(a => a.EquipmentRef == change.ClothCabinetChangeItemCount.EquipmentRef);
                    if (clothCabinetItem != null)
                    {
                        // A zero count removes the entry, so the list never keeps entries with
                        // count 0.
                        if (change.ClothCabinetChangeItemCount.NewItemCount == 0)
                        {
                            myAvatarData.ClothCabinetItemList.Remove(clothCabinetItem);
                        }
                        else
                        {
                            clothCabinetItem.ItemCount = change.ClothCabinetChangeItemCount.NewItemCount;
                        }
                    }
                    else
                    {
                        // Only a non-zero count creates an entry, and the list itself is created
                        // on first use.
                        if (change.ClothCabinetChangeItemCount.NewItemCount != 0)
                        {
                            // New
                            clothCabinetItem = new ClothCabinetItem();
                            clothCabinetItem.EquipmentRef = change.ClothCabinetChangeItemCount.EquipmentRef;
                            clothCabinetItem.ItemCount = change.ClothCabinetChangeItemCount.NewItemCount;

                            if (myAvatarData.ClothCabinetItemList == null)
                            {
                                myAvatarData.ClothCabinetItemList = new List<ClothCabinetItem>();
                            }

                            myAvatarData.ClothCabinetItemList.Add(clothCabinetItem);
                        }
                    }
                }
                else if(change.ClothCabinetChangeRecordAdd != null)
                {
                    // Same lazy creation and append as the cloth bag record add, sharing the
                    // avatar's single ClothRecord.
                    if (myAvatarData.ClothRecord == null)
                    {
                        myAvatarData.ClothRecord = new ClothRecord();
                    }

                    if (myAvatarData.ClothRecord.ClothList == null)
                    {
                        myAvatarData.ClothRecord.ClothList = new List<int>();
                    }

                    myAvatarData.ClothRecord.ClothList.AddRange(change.ClothCabinetChangeRecordAdd.AddClothList);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Records rewarded cloth collections on the player's avatar. ClothCollection and its
    /// RewardedList are created when missing. After a non-null list is processed, including an
    /// empty one, TalkTreeUpdated is set.
    /// </summary>
    public static IEnumerator ApplyClothCollectionChange(List<ClothCollectionChangeBase> changes) {
        if (changes != null) {
            var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

            for (int i = 0; i < changes.Count; ++i)
            {
                var change = changes[i];

                if (change.ClothCollectionChangeRewarded != null)
                {
                    var data = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothCollection;
                    if (data != null)
                    {
                        if (data.RewardedList != null)
                        {
                            // The Contains check keeps each CollectionRef at most once. For
                            // example, rewarding ref 12 twice leaves a single 12 in the list.
                            if (!data.RewardedList.Contains(change.ClothCollectionChangeRewarded.CollectionRef))
                            {
                                data.RewardedList.Add(change.ClothCollectionChangeRewarded.CollectionRef);
                            }
                        }
                        else
                        {
                            data.RewardedList = new List<Int32>();
                            data.RewardedList.Add(change.ClothCollectionChangeRewarded.CollectionRef);
                        }
                       
                    }
                    else
                    {
                        // With no ClothCollection yet, a new one is created holding only this ref.
                        avatarData.ClothCollection = new ClothCollection();
                        avatarData.ClothCollection.RewardedList = new List<int>();
                        avatarData.ClothCollection.RewardedList.Add(change.ClothCollectionChangeRewarded.CollectionRef);
                    }
                }
            }

            // Set once after the loop rather than per change.
            avatarData.TalkTreeUpdated = true;
        }
        yield break;
    }

    /// <summary>
    /// Same logic as ApplyClothCollectionChange, applied to the avatar's FurnitureCollection: no
    /// duplicate refs, lazy creation, and TalkTreeUpdated set after any non-null list.
    /// </summary>
    public static IEnumerator ApplyFurnitureCollectionChange(List<FurnitureCollectionChangeBase> changes) {
        if (changes != null) {
            var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

            for (int i = 0; i < changes.Count; ++i)
            {
                var change = changes[i];

                if (change.FurnitureCollectionChangeRewarded != null)
                {
                    var data = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureCollection;
                    if(data != null)
                    {
                        if(data.RewardedList != null)
                        {
                            if (!data.RewardedList.Contains(change.FurnitureCollectionChangeRewarded.CollectionRef))
                            {
                                data.RewardedList.Add(change.FurnitureCollectionChangeRewarded.CollectionRef);
                            }
                        }
                        else
                        {
                            data.RewardedList = new List<Int32>();
                            data.RewardedList.Add(change.FurnitureCollectionChangeRewarded.CollectionRef);
                        }
                       
                    }
                    else
                    {
                        avatarData.FurnitureCollection = new FurnitureCollection();
                        avatarData.FurnitureCollection.RewardedList = new List<int>();
                        avatarData.FurnitureCollection.RewardedList.Add(change.FurnitureCollectionChangeRewarded.CollectionRef);
                    }
                }
            }

            avatarData.TalkTreeUpdated = true;
        }
        yield break;
    }

    /// <summary>
    /// Applies decoration item Add, Move and Remove changes to the house's interior data. When the
    /// house is the current scene, it creates, moves or destroys the matching furniture
    /// controllers, all keyed by InstanceID(Furniture, ItemNo). Visual moves happen only when
    /// notiEvent is true.
    /// </summary>
    public static IEnumerator ApplyDecoItemChange(List<DecoItemChangeBase> decoItemChanges, bool notiEvent = false) {
        var house = ManagerBase<DataManager>.Instance.GetHouse();
        var isCurrentHouse = house.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;

        // Uses house.InteriorData directly, unlike the linoleum and partition handlers, which look
        // the data up by InteriorId.
        var interiorData = house.InteriorData;

        foreach (var change in decoItemChanges) {
            if (change.DecoItemChangeAdd != null) {
                DecoItemChangeAdd changeSet = change.DecoItemChangeAdd;
                
                // When DecoList is null, a new one-item list is installed through SetDecoItems
                // instead of being assigned.
                if (interiorData.DecoList != null)
                    interiorData.DecoList.Add(changeSet.NewDecoItem);
                else {
                    var decoList = new List<DecoItem>();
                    decoList.Add(changeSet.NewDecoItem);
                    interiorData.SetDecoItems(decoList);
                }

                if(isCurrentHouse)
                {
                    // Builds furniture data from the new deco item's number, ref, position and
                    // direction, then spawns a controller for it.
                    var furnitureData = new FurnitureData();
                    furnitureData.Set(new InstanceID(IdentifierType.Furniture, changeSet.NewDecoItem.ItemNo), changeSet.NewDecoItem.ItemRef);
                    furnitureData.SetPos(changeSet.NewDecoItem.Pos, changeSet.NewDecoItem.Direction);
                    
                    var controller = ManagerBase<FurnitureManager>.Instance.CreateController(furnitureData);
                    // The controller's origin grid position, direction and height are recorded.
                    // Height comes from Pos.Z through ToHeightFloat.
                    controller.GetPosData().SetOriginData(furnitureData.GridPos, furnitureData.Direction);
                    controller.GetPosData().SetOriginHeight(changeSet.NewDecoItem.Pos.Z.ToHeightFloat());
                }
            }
            else if (change.DecoItemChangeMove != null) {
                DecoItemChangeMove changeSet = change.DecoItemChangeMove;

                // The item is matched by ItemNo; an unknown number skips both the data update and
                // the visual move.
                var decoItem = interiorData.DecoList.Find(obj => obj.ItemNo == changeSet.DecoItemNo);
                if (decoItem != null) {
                    decoItem.Pos = changeSet.Pos;
                    decoItem.Direction = changeSet.Direction;
                }
                else {
                    continue;
                }

                // With the default notiEvent false, only the stored position changes and the
                // on-screen controller stays where it was.
                if (isCurrentHouse && notiEvent) {
                    var controller = ManagerBase<FurnitureManager>.Instance.FindController(new InstanceID(IdentifierType.Furniture, changeSet.DecoItemNo));
                    var furnitureData = controller.GetData();
                    if (furnitureData != null) {
                        furnitureData.SetPos(changeSet.Pos, changeSet.Direction);

                        // Relocate moves the controller to the new grid cell. The origin data is
                        // then reset to that position and height so they agree.
                        controller.Relocate(furnitureData.GridPos);
                        controller.GetPosData().SetOriginData(furnitureData.GridPos, changeSet.Direction);
                        controller.GetPosData().SetOriginHeight(changeSet.Pos.Z.ToHeightFloat());
                    }
                }
            }
            else if (change.DecoItemChangeRemove != null) {
                DecoItemChangeRemove changeSet = change.DecoItemChangeRemove;

                // RemoveAll drops every entry with this ItemNo; the controller is destroyed
                // through the same InstanceID.
                interiorData.DecoList.RemoveAll(obj => obj.ItemNo == changeSet.DecoItemNo);

                if (isCurrentHouse)
                {
                    ManagerBase<FurnitureManager>.Instance.DestroyController(new InstanceID(IdentifierType.Furniture, changeSet.DecoItemNo));
                }
            }
        }
        yield break;
    }

    #region Message 관련 함수

    /// <summary>
    /// Brings the UI back to its basic state where possible, then shows an Info system popup that
    /// calls closeHandler when it closes.
    /// </summary>
    public static IEnumerator InfoMessage(string message, Core.Action<GameObject> closeHandler) {
        switch(ManagerBase<UIManager>.Instance.GetCurrentState())
        {
            case UIState.GUIView:
            case UIState.FullScreenView:
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                break;
            case UIState.Transition:
                // During a transition, any scene-change effect is rolled back. The state only
                // returns to basic once the town has finished loading; before that, it stays as it
                // is.
                SceneChange fxBase = SceneHelper.FindSceneChangeFX();
                if (fxBase != null)
                {
                    fxBase.Rollback();
                }

                if (ManagerBase<DataManager>.Instance.townLoadFinished)
                {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                }

                break;
        }
        // Checked separately after the switch, so ChangeToBasicState can run twice in one call.
        if (ManagerBase<UIManager>.Instance.IsMultiTargetSelectionMode()) {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }

        ManagerBase<WidgetManager>.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Info, message, 0.0f, 0.0f, closeHandler);
        yield break;
    }

    public static IEnumerator ErrorMessage(string message, Core.Action<GameObject> closeHandler = null) {
        DCon.LogWarning(message + " (@OnError)");

        switch(ManagerBase<UIManager>.Instance.GetCurrentState())
        {
            case UIState.GUIView:
            case UIState.FullScreenView:
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                break;
            case UIState.Transition:
                SceneChange fxBase = SceneHelper.FindSceneChangeFX();
                if (fxBase != null)
                {
                    fxBase.Rollback();
                }

                if (ManagerBase<DataManager>.Instance.townLoadFinished)
                {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                }
    
                break;
        }

        if (ManagerBase<UIManager>.Instance.IsMultiTargetSelectionMode()) {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }

        ManagerBase<WidgetManager>.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Error, message, 0.0f, 0.0f, closeHandler);
        yield break;
    }

    /// <summary>
    /// Resets the UI like InfoMessage, then maps a server warning code to a localized alert key.
    /// For example, "UnderflowCoin" becomes "Alert_NotEnoughCoin" and is shown as an Info alert.
    /// Codes not listed go through the default branch instead.
    /// </summary>
    public static IEnumerator WarningMessage(string message, object debugHint) {
        // String concatenation turns debugHint into text here; this combined log line is used only
        // by the default branch.
        string logMessage = message + " " + debugHint + " (@WarningMessage)";

        switch(ManagerBase<UIManager>.Instance.GetCurrentState())
        {
            case UIState.GUIView:
            case UIState.FullScreenView:
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                break;
            case UIState.Transition:
                SceneChange fxBase = SceneHelper.FindSceneChangeFX();
                if (fxBase != null)
                {
                    fxBase.Rollback();
                }

                if (ManagerBase<DataManager>.Instance.townLoadFinished)
                {
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                }
                break;
        }

        if (ManagerBase<UIManager>.Instance.IsMultiTargetSelectionMode()) {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }

        string alertMessage = string.Empty;

        // Several different codes share one key. For example, "UnderflowMoney" and "UnderflowCoin"
        // both map to the not-enough-coin alert, and "OverflowBarnStorage" and "OverflowStorage"
        // both map to storage full.
        switch (message) {
            case "UnderflowMoney":
            case "UnderflowCoin":
                alertMessage = "Alert_NotEnoughCoin";
                break;
            case "UnderflowCrystal":
                alertMessage = "Alert_NotEnoughCrystal";
                break;
            case "UnderflowHeart":
                alertMessage = "Alert_NotEnoughHeart";
                break;
            case "UnderflowTicket":
                alertMessage = "Alert_NotEnoughTicket";
                break;

            case "OverflowBarnStorage":
            case "OverflowStorage":
                alertMessage = "Alert_StorageFull";
                break;
                
            // These state-conflict codes reuse the sold-out alert text.
            case "AlreadySoldOut":
            case "AlreadyWatering":
            case "AlreadyFeed":
            case "BadTreeState":
            case "NotProposeState":
                alertMessage = "Alert_AlreadySoldOut";
                break;

            case "UnderflowFishFeed":
                alertMessage = "Alert_FishFeedCountMax";
                break;

            case "BadCellState":
                alertMessage = "Shipping_Alert_Loaded";
                break;

            case "NotConnectedAvatar":
                alertMessage = "Alert_NotConnectedAvatar";
                break;

            case "AlreadyChat":
                alertMessage = "Alert_AlreadyChat";
                break;

                // 도시인이 말을 걸수 없는 시간
            case "BadMinute":
                alertMessage = "Alert_DwellerBadMinute";
                break;
                
                // 상점에서 상품을 구매할 때 가구 슬롯이 부족할때 보내는 에러 메시지
            case "UnderflowFurnitureItem":
                alertMessage = "Alert_UnderflowFurniture";
                break;

                // 작물이 없는 경우의 에러 메세지
            case "CropNotExist":
                alertMessage = "Alert_CropNotExist";
                break;

                // 이미 품절된 경우
            case "BadFieldSlotRef":
            // A second group of codes that also maps to the sold-out alert.
            case "BadWildObjectSlotRef":
            case "BadFieldSlotRefList":
            case "NotReadyToCollect":
            case "UnderflowBlockBoardHandCount":
                alertMessage = "Alert_AlreadySoldOut";
                break;

            case "OverflowTownLetter":
                alertMessage = "Alert_OverflowLetter";
                break;

            case "OverflowTownPackage":
                alertMessage = "Alert_OverflowPackage";
                break;

            case "BadChatGroupState":
                alertMessage = "Alert_BadChatGroupState";
                break;

            case "BadHanderTarget":
                alertMessage = "Specialty_Cannot_Hand";
                break;

            case "AlreadyWater":
                alertMessage = "Alert_AlreadyWater";
                break;

            case "SourceAlreadyOnChat":
            case "SourceAlreadyProposeOrProposed":
                alertMessage = "Alert_OneToOne_Wait";
                break;
            case "TargetAlreadyOnChat":
            case "TargetAlreadyProposeOrProposed":
                alertMessage = "Alert_OneToOne_State";
                break;
            case "TargetNotConnected":
                alertMessage = "Alert_NotConnectedAvatar";
                break;
            case "AlreadyRoundClosed":
                alertMessage = "Alert_Fashion_AlreadyRoundClosed";
                break;
                
            // An unlisted code is reported to EventLogManager and logged as an error. It is then
            // shown as a Prohibition alert with the retry text, and the method returns early so
            // the Info alert below is not shown.
            default:
                ManagerBase<EventLogManager>.Instance.OnPacketWarning(message, debugHint.ToString());
                DCon.LogError(logMessage);

                alertMessage = "Alert_TryAgain";

                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, alertMessage);
                yield break;
        }

        // An empty key falls back to showing the raw code through AlertWithString; otherwise the
        // mapped key is passed to Alert.
        if(string.IsNullOrEmpty(alertMessage))
        {
            ManagerBase<WidgetManager>.Instance.AlertWithString(AlertMessageType.Info, message);
        }
        else
        {   
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, alertMessage);
        }

        yield break;
    }

    #endregion

    #region Speak 관련 함수

    /// <summary>
    /// Forwards the message ID to DialogManager.SpeakMessage, so it can be queued as a job.
    /// </summary>
    public static IEnumerator SpeakMessage(string messageID) {
        ManagerBase<DialogManager>.Instance.SpeakMessage(messageID);
        yield break;
    }

    #endregion

    #region Maintenance 관련 함수

    /// <summary>
    /// An Add stores the new maintenance in DataManager and schedules its notices; a Remove clears
    /// the stored maintenance. Clearing it matters because the timers set by ApplyMaintenanceNoti
    /// check GetMaintenance when they fire, so a later Remove stops them from showing anything.
    /// </summary>
    public static IEnumerator ApplyMaintenanceChange(List<MaintenanceChangeBase> changes) {
        for(int i = 0; i < changes.Count; ++i) {
            var change = changes[i];

            if (change.MaintenanceChangeAdd != null) {
                MaintenanceChangeAdd changeSet = change.MaintenanceChangeAdd;
                ManagerBase<DataManager>.Instance.SetMaintenance(changeSet.NewMaintenance);

                // SetMaintenance runs before this check, so an Add carrying null clears the stored
                // maintenance just as a Remove does.
                if (changeSet.NewMaintenance == null)
                    continue;

                // Scheduling is started as a separate job through JobHelper.Run.
                JobHelper.Run(Jobs.ApplyMaintenanceNoti(changeSet.NewMaintenance));
            }
            else if (change.MaintenanceChangeRemove != null) {
                ManagerBase<DataManager>.Instance.SetMaintenance(null);
            }
        }
        yield break;
    }

    /// <summary>
    /// Schedules two timers relative to CloseAt. For example, with CloseAt 12:00:00 and Now 11:50,
    /// the notice fires at 11:55:00 and the quitting popup at 11:59:50. With Now 11:57 the notice
    /// is skipped, because its time has passed. With Now 11:59:55, the popup time is clamped to
    /// Now.
    /// </summary>
    public static IEnumerator ApplyMaintenanceNoti(Maintenance maintenance) {
        // 서버 점검 5분전인 경우 메시지 출력
        var start = maintenance.CloseAt - new TimeSpan(0, 5, 0);
        // Uses >=, so a notice time exactly equal to Now is still scheduled.
        if (start >= ManagerBase<NetworkManager>.Instance.Now) {
            ManagerBase<TimerManager>.Instance.RunAt(start, _ =>
            {
                // Checked when the timer fires, so a maintenance removed in the meantime shows
                // nothing.
                if (ManagerBase<DataManager>.Instance.GetMaintenance() != null) {
                    var noticeMessage = StringUtil.GetUIString("Alert_Maintenance_Noti", "5");
                    
                    ManagerBase<WidgetManager>.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Maintenence, noticeMessage, 0.0f, 0.0f, null);
                }
            });
        }

        // 서버 점검 도달 하기 10초전부터는 클라 종료
        var finish = maintenance.CloseAt - new TimeSpan(0, 0, 10);
        // Clamping means the shutdown popup is always scheduled, at the latest for the current
        // time.
        if (finish <= ManagerBase<NetworkManager>.Instance.Now) {
            finish = ManagerBase<NetworkManager>.Instance.Now;
        }

        ManagerBase<TimerManager>.Instance.RunAt(finish, _ =>
        {
            if (ManagerBase<DataManager>.Instance.GetMaintenance() != null) {
                var stringMessage = StringUtil.GetUIString("Alert_Maintenance");
                // When the popup invokes this handler, the application quits.
                var stringHandler = new Core.Action<GameObject>((GameObject obj) => {
                    Application.Quit();
                });

                ManagerBase<WidgetManager>.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Maintenence, stringMessage, 0.0f, 5.0f, stringHandler);
            }
        });
        yield break;
    }

    /// <summary>
    /// Uses the same two-timer timing as ApplyMaintenanceNoti, but its callbacks do not check
    /// DataManager for stored maintenance, so they fire unconditionally. Both messages come from
    /// the "EntryPoint_UnderMaintenance" system string, resolved through a Blackboard expression.
    /// </summary>
    public static IEnumerator ApplyMaintenanceEntryServer(Maintenance maintenance)
    {
        // 서버 점검 5분전인 경우 메시지 출력
        var start = maintenance.CloseAt - new TimeSpan(0, 5, 0);
        if (start >= ManagerBase<NetworkManager>.Instance.Now)
        {
            ManagerBase<TimerManager>.Instance.RunAt(start, _ =>
            {
                var noticeMessage = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(AppBlueprintStorage.Instance.GetSystemString("EntryPoint_UnderMaintenance"), "0");
                ManagerBase<WidgetManager>.Instance.SysMessagePopup(
                    SystemMessageWidget.MessageType.Maintenence, 
                    noticeMessage, 
                    0.0f, 
                    0.0f, 
                    null
                );
            });
        }

        // 서버 점검 도달 하기 10초전부터는 클라 종료
        var finish = maintenance.CloseAt - new TimeSpan(0, 0, 10);
        if (finish <= ManagerBase<NetworkManager>.Instance.Now)
        {
            finish = ManagerBase<NetworkManager>.Instance.Now;
        }

        // The shutdown popup is scheduled at CloseAt minus 10 seconds, or at Now if that time has
        // already passed.
        ManagerBase<TimerManager>.Instance.RunAt(finish, _ =>
        {
            var stringMessage = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(AppBlueprintStorage.Instance.GetSystemString("EntryPoint_UnderMaintenance"), "0");
            var stringHandler = new Core.Action<GameObject>((GameObject obj) => {
                Application.Quit();
            });

            ManagerBase<WidgetManager>.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Maintenence, stringMessage, 0.0f, 5.0f, stringHandler);
        });

        yield break;
    }

    #endregion

    #region RealTimeNotice 관련 함수

    /// <summary>
    /// An Add with a non-null notice runs ApplyRealTimeNotice as its own job. A Remove deletes the
    /// stored notice and hides the "Notice Widget". An Add carrying null does nothing.
    /// </summary>
    public static IEnumerator ApplyRealTimeNoticeChanges(List<RealTimeNoticeChangeBase> changes)
    {   
         for ( int i = 0; i < changes.Count; ++i ) 
         {
                var change = changes[i];
                
                if(change.RealTimeNoticeChangeAdd != null)
                {
                    RealTimeNoticeChangeAdd changeSet = change.RealTimeNoticeChangeAdd;
                    if(changeSet.NewRealTimeNotice != null) 
                    {
                        JobHelper.Run(Jobs.ApplyRealTimeNotice(changeSet.NewRealTimeNotice));
                    }
                }
                else if(change.RealTimeNoticeChangeRemove != null)
                {
                    ManagerBase<DataManager>.Instance.DeleteRealtimeNotice();
                    ManagerBase<WidgetManager>.Instance.HideWidget("Notice Widget");   
                }
         }
         yield break;
    }
    
    /// <summary>
    /// Stores the notice, then chooses by time. For example, with StartAt 10:00 and EndAt 11:00: at
    /// 10:30 the widget is shown now, at 9:30 it is scheduled for 10:00, and at 11:30 it is hidden.
    /// Because both comparisons are strict, a Now exactly equal to StartAt falls into the hide
    /// branch.
    /// </summary>
    public static IEnumerator ApplyRealTimeNotice(RealTimeNotice realTimeNotice)
    {
        ManagerBase<DataManager>.Instance.SetRealtimeNotice(realTimeNotice);
        
        if (realTimeNotice.StartAt < ManagerBase<NetworkManager>.Instance.Now &&
            realTimeNotice.EndAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            ManagerBase<UIManager>.Instance.ShowNoticeWidget();
        }
        else if (realTimeNotice.StartAt > ManagerBase<NetworkManager>.Instance.Now &&
                 realTimeNotice.EndAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            // The timer callback shows the widget without rechecking EndAt or whether the notice
            // is still stored.
            ManagerBase<TimerManager>.Instance.RunAt(realTimeNotice.StartAt, _ =>
            {
                ManagerBase<UIManager>.Instance.ShowNoticeWidget();
            });
        }
        else
        {
            ManagerBase<WidgetManager>.Instance.HideWidget("Notice Widget");
        }
        yield break;
    }
    
    #endregion

    #region Farm 관련 함수

    /// <summary>
    /// For each farm, a FarmData is registered in DataManager by FarmNo and filled with its ref,
    /// position, crop, grow time and helper. A controller is then created, spawned, and given its
    /// origin grid position.
    /// </summary>
    public static IEnumerator ApplyFarmList(List<Farm> farmList)
    {
        for(int i = 0; i < farmList.Count; ++i) {
            Farm farm = farmList[i];

            FarmData data = ManagerBase<DataManager>.Instance.AddFarm(farm.FarmNo);
            data.Set(farm.FarmNo, farm.FarmRef);
            // Direction is fixed to South, both here and in the controller's origin data below.
            data.SetPos(farm.Pos, QuavaRix.Blueprint.Direction.South);
            data.SetCrop(farm.CropRef, farm.GrowAt);
            data.SetHelper(farm.HelperId);

            var controller = ManagerBase<FarmManager>.Instance.CreateController(data);
            controller.Spawn();
            controller.GetPosData().SetOriginData(farm.Pos.ToGridPos(), QuavaRix.Blueprint.Direction.South);
        }
        yield break;
    }

    /// <summary>
    /// Wraps each crop state in a FarmChangeBase with only that field set, and runs the
    /// ApplyFarmChange overload that takes a FarmChangeBase list as a separate job. ToList
    /// evaluates the projection immediately, so later edits to farmChanges do not affect the job.
    /// </summary>
    public static IEnumerator ApplyFarmChange(List<FarmChangeCropState> farmChanges)
    {
        JobHelper.Run(Jobs.ApplyFarmChange(farmChanges.Select(a => new FarmChangeBase
        {
            FarmChangeCropState = a
        }).ToList()));
        yield break;
    }
    #endregion
}

/*
 * Applies building and visitor updates to the client's local state. Each static coroutine takes a
 * payload, either full info for a first placement or a list of change records. It writes the
 * payload into the records held by DataManager, then brings the matching scene controllers from
 * BuildingManager or InteriorManager in line with that data. Info methods and Add changes create a
 * data record, set its BuildState, build a controller from it, spawn it and store its origin
 * position; Move changes update the data's grid position before relocating the controller. The P2P
 * methods keep DataManager's peer locations and the visitor avatars in step with hosts joining and
 * leaving. No coroutine here yields a value, so each one runs to completion on its first step.
 */
using UnityEngine;
using QuavaRix;
using Nettention.Proud;
using System.Collections;
using System.Collections.Generic;
using Blueprint = QuavaRix.Blueprint;



public static partial class Jobs
{

    /// <summary>
    /// Walks the change list in order. Each entry is handled by the first non-null sub-record,
    /// checked in the order Move, State, InteriorPoint, InteriorRemoveAll, and an entry with none
    /// set is skipped. GetHouse takes no identifier, so every entry applies to the one house record
    /// DataManager returns.
    /// </summary>
    public static IEnumerator ApplyHouseChange(List<HouseChangeBase> houseChanges)
    {
        foreach (HouseChangeBase houseChange in houseChanges)
        {
            if (houseChange.HouseChangeMove != null)
            {
                HouseChangeMove move = houseChange.HouseChangeMove;
                HouseData house = DataManager.Instance.GetHouse();
                if (house != null)
                {
                    // The data record is updated first so that the controller can take the new
                    // position from it: SetHouseData and Relocate below read house.LocalGridPos
                    // rather than move.Pos.
                    house.SetLocalGridPos(move.Pos, move.Direction);

                    HouseController ctl = BuildingManager.Instance.FindController(house.BuildingId) as HouseController;
                    if (ctl != null)
                    {
                        ctl.SetHouseData(house);
                        ctl.Relocate(house.LocalGridPos, move.Direction);
                        // Resets the stored origin to the position and direction just applied, so
                        // the origin matches where the controller now stands.
                        ctl.GetPosData().SetOriginData(house.LocalGridPos, house.Direction);
                    }
                }
            }
            else if (houseChange.HouseChangeState != null)
            {
                HouseChangeState state = houseChange.HouseChangeState;
                HouseData house = DataManager.Instance.GetHouse();
                if (house != null)
                {
                    // Both arguments of the interior's Set call receive the same HouseRef value,
                    // so the interior record follows the new house ref.
                    house.SetHouseRefID(state.HouseRef);
                    house.InteriorData.Set(state.HouseRef, state.HouseRef);
                    // Swaps the visible building object once the ref has changed, so the model
                    // shown matches the new house ref.
                    BuildingManager.Instance.FindHouseController().ChangeBuildingObject();
                }

                // Only in the player's own town is the avatar's HouseInteriorRef updated, using
                // the ref ID set a few lines above.
                if (DataManager.Instance.IsInMyTown())
                {
                    DataManager.Instance.GetMyAvatar().HouseInteriorRef = house.HouseRef.ID;
                }
            }
            else if (houseChange.HouseChangeInteriorPoint != null)
            {
                HouseChangeInteriorPoint change = houseChange.HouseChangeInteriorPoint;
                HouseData house = DataManager.Instance.GetHouse();

                if (house != null)
                {
                    house.SetInteriorPoint(change.NewInteriorPoint);
                }
            }
            else if (houseChange.HouseChangeInteriorRemoveAll != null)
            {
                // The interior record is found by the house's InteriorId. If no HouseInteriorData
                // is stored under that id, the whole entry is skipped.
                HouseData house = DataManager.Instance.GetHouse();
                HouseInteriorData houseInteriorData = DataManager.Instance.GetInterior<HouseInteriorData>(house.InteriorId);
                if (houseInteriorData != null)
                {
                    // True when the interior now loaded as the world scene is this house's
                    // interior. Only then are scene objects changed below, so a house that is not
                    // loaded has only its data cleared.
                    bool isMyWorld = (house.InteriorId == DataManager.Instance.GetWorldScene().InteriorID);
                    houseInteriorData.RemoveAllLinoleums();
                    houseInteriorData.RemoveAllWallpapers();
                    houseInteriorData.RemoveAllParitions();

                    if (isMyWorld)
                    {
                        HouseInteriorController houseInteriorCtrl = InteriorManager.Instance.FindController<HouseInteriorController>();
                        // Pushes the now-empty linoleum, wallpaper and partition lists to the
                        // loaded interior controller, then removes every furniture object from the
                        // scene.
                        houseInteriorCtrl.SetLinoleum(houseInteriorData.LinoleumList);
                        houseInteriorCtrl.SetWallpaper(houseInteriorData.WallpaperList);
                        houseInteriorCtrl.SetPartition(houseInteriorData.PartitionList);
                        FurnitureManager.Instance.ClearAll();
                    }

                    // Runs whether or not the interior is loaded, so the stored deco items are
                    // reset in every case the interior record exists.
                    houseInteriorData.SetDecoItems(null);
                }
            }
        }
        yield break;
    }
    /// <summary>
    /// Builds a warehouse for each entry, keyed by WareHouseNo. The record is marked FIRSTPLACE
    /// before CreateController, so that state is already on the data when the controller is built
    /// from it.
    /// </summary>
    public static IEnumerator ApplyWareHouseInfo(List<WareHouse> warehouses)
    {
        foreach (WareHouse info in warehouses)
        {
            WareHouseData data = DataManager.Instance.AddWareHouse(info.WareHouseNo);
            data.Set(info.WareHouseNo, info.WareHouseRef, info.Pos, info.Direction);
            data.BuildState = BuildingBuildState.FIRSTPLACE;

            WareHouseController ctrl = BuildingManager.Instance.CreateController(data);
            ctrl.Spawn();
            // ToGridPos converts the server position into a grid position before it is stored as
            // the controller's origin, in the same form that Relocate uses elsewhere.
            ctrl.GetPosData().SetOriginData(info.Pos.ToGridPos(), info.Direction);
        }
        yield break;
    }

    /// <summary>
    /// Handles Move and Upgrade entries, in that order of precedence. Each warehouse is addressed
    /// by an InstanceID of type WareHouse and its number, and that id finds both the data record
    /// and the controller.
    /// </summary>
    public static IEnumerator ApplyWareHouseChange(List<WareHouseChangeBase> wareHouseChanges)
    {
        foreach (WareHouseChangeBase wareHouseChange in wareHouseChanges)
        {
            if (wareHouseChange.WareHouseChangeMove != null)
            {
                WareHouseChangeMove move = wareHouseChange.WareHouseChangeMove;
                InstanceID iid = new InstanceID(IdentifierType.WareHouse, move.WareHouseNo);
                WareHouseData data = DataManager.Instance.GetBuilding(iid) as WareHouseData;
                if (data != null)
                {
                    // Data is updated before the controller. Relocate and SetOriginData then use
                    // data.LocalGridPos and data.Direction, so the controller and the record
                    // agree.
                    data.SetLocalGridPos(move.Pos, move.Direction);

                    WareHouseController ctl = BuildingManager.Instance.FindController(iid) as WareHouseController;
                    if (ctl != null)
                    {
                        ctl.SetWareHouseData(data);
                        ctl.Relocate(data.LocalGridPos, move.Direction);
                        ctl.GetPosData().SetOriginData(data.LocalGridPos, data.Direction);
                    }
                }
            }
            else if (wareHouseChange.WareHouseChangeUpgrade != null)
            {
                // Upgrades are ignored outside the player's own town, and continue moves straight
                // on to the next entry.
                if (!DataManager.Instance.IsInMyTown())
                {
                    continue;
                }

                WareHouseChangeUpgrade upgrade = wareHouseChange.WareHouseChangeUpgrade;
                InstanceID iid = new InstanceID(IdentifierType.WareHouse, upgrade.WareHouseNo);
                WareHouseData data = DataManager.Instance.GetBuilding(iid) as WareHouseData;
                // The upgrade applies only when the ref really changes. For example, stored ref 3
                // with upgrade ref 3 is skipped, while upgrade ref 4 sets the new ref and starts
                // the construction display.
                if (data != null && data.WareHouseRef.ID != upgrade.WareHouseRef)
                {
                    data.SetWareHouseRefID(upgrade.WareHouseRef);

                    WareHouseController ctl = BuildingManager.Instance.FindController(iid) as WareHouseController;
                    // Outdoors, the under-construction look is applied at once. Otherwise the
                    // controller is only told through SetDelayUnderConstruction to apply it later.
                    if (DataManager.Instance.IsOutdoor())
                    {
                        ctl.UnderConstructionWareHouse();
                    }
                    else
                    {
                        ctl.SetDelayUnderConstruction();
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Creates slot buildings from the full info. Each one gets its ref, position, build time and
    /// state, is marked FIRSTPLACE, and then gets a spawned controller with its origin set.
    /// </summary>
    public static IEnumerator ApplySlotBuildingInfo(List<SlotBuilding> slotBuildings)
    {
        foreach (SlotBuilding info in slotBuildings)
        {
            SlotBuildingData data = DataManager.Instance.AddSlotBuilding(info.SlotBuildingNo);
            data.Set(info.SlotBuildingNo, info.SlotBuildingRef, info.Pos, info.Direction);
            data.SetBuildingState(info.BuildAt, info.State);
            data.BuildState = BuildingBuildState.FIRSTPLACE;

            SlotBuildingController ctrl = BuildingManager.Instance.CreateController(data);
            ctrl.Spawn();
            ctrl.GetPosData().SetOriginData(info.Pos.ToGridPos(), info.Direction);

            // For a dock, the Dock component on the scene's ground is updated from the blueprint's
            // Dummy flag, so the dock's look follows the slot building's ref.
            if (data.BuildingRef.Type == Blueprint.SlotBuildingType.Dock)
            {
                GameManager.Scene.Ground.GetComponent<Ground>().dock.GetComponent<Dock>().UpdateDockState(data.BuildingRef.Dummy);
            }
        }
        yield break;
    }

    /// <summary>
    /// Handles Add and State entries. Add creates the record in CONSTRUCTSTART, and State swaps the
    /// ref and state of an existing record.
    /// </summary>
    public static IEnumerator ApplySlotBuildingChange(List<SlotBuildingChangeBase> slotBuildingChanges)
    {
        foreach (SlotBuildingChangeBase slotBuildingChange in slotBuildingChanges)
        {
            if (slotBuildingChange.SlotBuildingChangeAdd != null)
            {
                SlotBuildingChangeAdd add = slotBuildingChange.SlotBuildingChangeAdd;
                SlotBuildingData data = DataManager.Instance.AddSlotBuilding(add.SlotBuildingNo);
                data.Set(add.SlotBuildingNo, add.SlotBuildingRef, add.Pos, add.Direction);
                data.SetBuildingState(add.BuildAt, add.State);
                data.BuildState = BuildingBuildState.CONSTRUCTSTART;

                // Removes whatever controller is registered under slot building number 0 before
                // the new controller is created.
                BuildingManager.Instance.DestroyController(new InstanceID(IdentifierType.SlotBuilding, 0));

                SlotBuildingController ctrl = BuildingManager.Instance.CreateController(data);
                ctrl.Spawn();
                ctrl.GetPosData().SetOriginData(add.Pos.ToGridPos(), add.Direction);

                // Plays the construction select sound attached to the new building's game object,
                // so it sounds from the building's position.
                SoundManager.Instance.PlayGameObject(SoundType.SFX, "3D-Construction-Select", 0.8f, false, ctrl.GetGameObject());

                if (data.BuildingRef.Type == Blueprint.SlotBuildingType.Dock)
                {
                    // A newly added dock always sets the ground dock state with false, whatever
                    // its ref says.
                    GameManager.Scene.Ground.GetComponent<Ground>().dock.GetComponent<Dock>().UpdateDockState(false);
                }
            }
            else if (slotBuildingChange.SlotBuildingChangeState != null)
            {
                // The record is found by InstanceID. If no record is found, the entry does
                // nothing, and the controller is looked up with the same id.
                SlotBuildingChangeState change = slotBuildingChange.SlotBuildingChangeState;
                InstanceID iid = new InstanceID(IdentifierType.SlotBuilding, change.SlotBuildingNo);
                SlotBuildingData data = DataManager.Instance.GetBuilding(iid) as SlotBuildingData;
                if (data != null)
                {
                    data.SetBuildingRefID(change.SlotBuildingRef);
                    data.SetBuildingState(change.BuildAt, change.State);

                    BuildingController ctl = BuildingManager.Instance.FindController(iid);
                    ctl.ChangeBuildingObject();

                    // The dock state is true for any state other than Normal. For example, Normal
                    // passes false, and any construction state passes true.
                    if (data.BuildingRef.Type == Blueprint.SlotBuildingType.Dock)
                    {
                        GameManager.Scene.Ground.GetComponent<Ground>().dock.GetComponent<Dock>().UpdateDockState(change.State != SlotBuildingState.Normal);
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// The blueprint row for AquariumRef supplies the GroupID, and that GroupID keys both the
    /// building record and its interior. Unlike the other buildings, the interior is filled from
    /// the payload here.
    /// </summary>
    public static IEnumerator ApplyAquariumInfo(Aquarium aquarium)
    {
        Blueprint.Aquarium aquariumRef = BlueprintStorage.Instance.Tables.Aquarium[aquarium.AquariumRef];
        AquariumData data = DataManager.Instance.AddAquarium(aquariumRef.GroupID);
        data.Set(aquariumRef.GroupID, aquarium.AquariumRef, aquarium.Pos, aquarium.Direction);
        data.SetBuildingState(aquarium.BuildAt, aquarium.State);
        data.BuildState = BuildingBuildState.FIRSTPLACE;

        AquariumInteriorData interior = new AquariumInteriorData();
        interior.Set(aquariumRef.GroupID, data.AquariumRef.ID);
        // A null fish list becomes an empty list, so later fish add and remove changes can work on
        // it directly.
        interior.FishList = aquarium.FishList != null ? aquarium.FishList : new List<Fish>();
        // The reward fields are copied only when the payload carries reward info. Otherwise they
        // keep the values of a new AquariumInteriorData.
        if (aquarium.FishRewardInfo != null)
        {
            interior.RemainFishReward = aquarium.FishRewardInfo.RemainFishReward;
            interior.FishRewardPerTime = aquarium.FishRewardInfo.FishRewardPerTime;
            interior.FishRewardStartAt = aquarium.FishRewardInfo.FishRewardStartAt;
        }

        if (aquarium.FishTankList != null)
        {
            // Every tank whose habitat is not River is stored as the sea tank. If two tanks share
            // a habitat, the later one in the list replaces the earlier.
            foreach (var fishTank in aquarium.FishTankList)
            {
                if (fishTank.Habitat == FishTank.FishTankHabitat.River)
                {
                    interior.RiverFishTank = fishTank;
                }
                else
                {
                    interior.SeaFishTank = fishTank;
                }
            }
        }

        // The interior is attached before the controller is created, so the controller is built
        // from data that already has it.
        data.SetInteriorData(interior);

        AquariumController ctrl = BuildingManager.Instance.CreateController(data);
        ctrl.Spawn();
        ctrl.GetPosData().SetOriginData(aquarium.Pos.ToGridPos(), aquarium.Direction);
        yield break;
    }

    /// <summary>
    /// Handles Add, State, FishAdd, FishRemove, Move and FishTankState entries, taking the first
    /// non-null one per entry. Apart from Add, every branch finds the aquarium through
    /// GetBuilding&lt;AquariumData&gt;() with no id, so all changes apply to one aquarium record.
    /// </summary>
    public static IEnumerator ApplyAquariumChange(List<AquariumChangeBase> changes)
    {
       
        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];
            if (change.AquariumChangeAdd != null)
            {
                AquariumChangeAdd add = change.AquariumChangeAdd;
                Blueprint.Aquarium aquarium = BlueprintStorage.Instance.Tables.Aquarium[add.NewAquarium.AquariumRef];

                AquariumData data = DataManager.Instance.AddAquarium(aquarium.GroupID);
                data.Set(aquarium.GroupID, add.NewAquarium.AquariumRef, add.NewAquarium.Pos, add.NewAquarium.Direction);
                data.SetBuildingState(add.NewAquarium.BuildAt, add.NewAquarium.State);
                // An added aquarium starts in CONSTRUCTSTART, and its interior gets only its group
                // and ref, with no fish, reward or tank data.
                data.BuildState = BuildingBuildState.CONSTRUCTSTART;

                AquariumController ctrl = BuildingManager.Instance.CreateController(data);
                ctrl.Spawn();
                ctrl.GetPosData().SetOriginData(add.NewAquarium.Pos.ToGridPos(), add.NewAquarium.Direction);

                AquariumInteriorData interior = new AquariumInteriorData();
                interior.Set(aquarium.GroupID, add.NewAquarium.AquariumRef);
                data.SetInteriorData(interior);


                SoundManager.Instance.PlayGameObject(SoundType.SFX, "3D-Construction-Select", 0.8f, false, ctrl.GetGameObject());
            }
            else if (change.AquariumChangeState != null)
            {
                AquariumChangeState state = change.AquariumChangeState;

                AquariumData data = DataManager.Instance.GetBuilding<AquariumData>();
                if (data != null)
                {
                    data.SetAquariumRefID(state.AquariumRef);
                    data.SetBuildingState(state.BuildAt, state.State);
                    // The interior is re-keyed to the new ref's GroupID and ID only when the new
                    // state is Normal. Other states leave it on the previous ref.
                    if (state.State == AquariumState.Normal)
                    {
                        data.InteriorData.Set(data.AquariumRef.GroupID, data.AquariumRef.ID);
                    }

                    AquariumController ctl = BuildingManager.Instance.FindAquariumController();

                    ctl.ChangeBuildingObject();
                }
            }
            else if (change.AquariumChangeFishAdd != null)
            {
                AquariumChangeFishAdd aquariumChangeFishAdd = change.AquariumChangeFishAdd;
                
                // New fish go into the stored list first. A fish object is spawned only when the
                // loaded world scene's interior controller is an AquariumInteriorController,
                // because the as cast gives null for any other interior.
                AquariumInteriorData aquarium = DataManager.Instance.GetBuilding<AquariumData>().InteriorData;
                if (aquarium != null)
                {
                    aquarium.FishList.Add(aquariumChangeFishAdd.NewFish);

                    AquariumInteriorController aquariumInteriorCtr = InteriorManager.Instance.FindController(DataManager.Instance.GetWorldScene().InteriorID) as AquariumInteriorController;
                    if (aquariumInteriorCtr != null)
                    {
                        aquariumInteriorCtr.SpawnFish(aquariumChangeFishAdd.NewFish);
                    }
                }
            }
            else if (change.AquariumChangeFishRemove != null)
            {
                AquariumChangeFishRemove changeFishSell = change.AquariumChangeFishRemove;

                AquariumInteriorData aquarium = DataManager.Instance.GetBuilding<AquariumData>().InteriorData;
                if (aquarium != null)
                {
                    // Removes every fish whose FishNo matches, so a number with no match leaves
                    // the list unchanged. Despawning is likewise limited to a loaded aquarium
                    // interior.
                    aquarium.FishList.RemoveAll(obj => obj.FishNo == changeFishSell.FishNo);
                    AquariumInteriorController aquariumInteriorCtr = InteriorManager.Instance.FindController(DataManager.Instance.GetWorldScene().InteriorID) as AquariumInteriorController;
                    if (aquariumInteriorCtr != null)
                    {
                        aquariumInteriorCtr.DespawnFish(changeFishSell.FishNo);
                    }
                }
            }
            else if (change.AquariumChangeMove != null)
            {
                AquariumChangeMove move = change.AquariumChangeMove;   
                AquariumData data = DataManager.Instance.GetBuilding<AquariumData>();
                if (data != null)
                {
                    data.SetLocalGridPos(move.Pos, move.Direction);

                    AquariumController ctl = BuildingManager.Instance.FindAquariumController();
                    if (ctl != null)
                    {
                        ctl.SetAquariumData(data);
                        ctl.Relocate(data.LocalGridPos, move.Direction);
                        ctl.GetPosData().SetOriginData(data.LocalGridPos, data.Direction);

                        // After relocation, an aquarium still waiting to be built gets its
                        // creature controller created with true.
                        if (data.IsWaitForBuild())
                        {
                            ctl.CreateCreatureCtrl(true);
                        }
                    }
                }
            }
            else if(change.AquariumChangeFishTankState != null)
            {
                // Looks up the interior data, the loaded aquarium interior controller and the
                // aquarium controller before branching. Only the two controllers are null-checked,
                // and the data is used as is.
                AquariumChangeFishTankState state = change.AquariumChangeFishTankState;
                AquariumInteriorData aquarium = DataManager.Instance.GetBuilding<AquariumData>().InteriorData;
                AquariumInteriorController aquariumInteriorCtr = InteriorManager.Instance.FindController(DataManager.Instance.GetWorldScene().InteriorID) as AquariumInteriorController;
                AquariumController aquariumController = BuildingManager.Instance.FindAquariumController();

                // River updates the river tank, and any other habitat updates the sea tank, in the
                // same way as in ApplyAquariumInfo. A missing tank is created on first use with
                // its habitat set.
                if (state.Habitat == QuavaRix.FishTank.FishTankHabitat.River)
                {
                    if (aquarium.RiverFishTank == null)
                    {
                        aquarium.RiverFishTank = new QuavaRix.FishTank();
                        aquarium.RiverFishTank.Habitat = state.Habitat;
                    }

                    aquarium.RiverFishTank.HelperId = state.HelperId;

                    if (aquariumInteriorCtr != null)
                    {
                        // The cast to Blueprint.FishHabitat converts by underlying enum value, so
                        // the two habitat enums must use matching values for the right helper to
                        // spawn.
                        aquariumInteriorCtr.SpawnHelper((QuavaRix.Blueprint.FishHabitat)state.Habitat);
                    }

                    if (aquariumController != null)
                    {
                        // Spawns the aquarium's widget again after the helper change.
                        aquariumController.SpawnWidget();
                    }
                }
                else
                {
                    if (aquarium.SeaFishTank == null)
                    {
                        aquarium.SeaFishTank = new QuavaRix.FishTank();
                        aquarium.SeaFishTank.Habitat = state.Habitat;
                    }

                    aquarium.SeaFishTank.HelperId = state.HelperId;

                    if (aquariumInteriorCtr != null)
                    {
                        aquariumInteriorCtr.SpawnHelper((QuavaRix.Blueprint.FishHabitat)state.Habitat);
                    }

                    if (aquariumController != null)
                    {
                        aquariumController.SpawnWidget();
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// A null reward payload does nothing. Otherwise the three reward fields are overwritten and
    /// the aquarium's widget is spawned again.
    /// </summary>
    public static IEnumerator ApplyAquariumChangeFishReward (AquariumFishRewardInfo change)
    {
        
        if (change != null)
        {
            AquariumInteriorData aquarium = DataManager.Instance.GetBuilding<AquariumData>().InteriorData;
            if (aquarium != null)
            {
                aquarium.RemainFishReward = change.RemainFishReward;
                aquarium.FishRewardPerTime = change.FishRewardPerTime;
                aquarium.FishRewardStartAt = change.FishRewardStartAt;
            }

            AquariumController aquariumController = BuildingManager.Instance.FindAquariumController();
            aquariumController.SpawnWidget();
        }
        yield break;
    }

    /// <summary>
    /// Like the aquarium, the beauty shop record and its interior are keyed by the blueprint row's
    /// GroupID. The interior gets only group and ref, and the record starts as FIRSTPLACE.
    /// </summary>
    public static IEnumerator ApplyBeautyShopInfo(BeautyShop beautyShop)
    {
        Blueprint.BeautyShop beautyShopRef = BlueprintStorage.Instance.Tables.BeautyShop[beautyShop.BeautyShopRef];
        BeautyShopData data = DataManager.Instance.AddBeautyShop(beautyShopRef.GroupID);
        data.Set(beautyShopRef.GroupID, beautyShop.BeautyShopRef, beautyShop.Pos, beautyShop.Direction);
        data.SetBuildingState(beautyShop.BuildAt, beautyShop.State);
        data.BuildState = BuildingBuildState.FIRSTPLACE;

        BeautyShopInteriorData interior = new BeautyShopInteriorData();
        interior.Set(beautyShopRef.GroupID, data.BeautyShopRef.ID);
        data.SetInteriorData(interior);

        BeautyShopController ctrl = BuildingManager.Instance.CreateController(data);
        ctrl.Spawn();
        ctrl.GetPosData().SetOriginData(beautyShop.Pos.ToGridPos(), beautyShop.Direction);
        yield break;
    }

    /// <summary>
    /// Handles State and Move entries on the single beauty shop record returned by
    /// GetBuilding&lt;BeautyShopData&gt;().
    /// </summary>
    public static IEnumerator ApplyBeautyShopChange(List<BeautyShopChangeBase> changes)
    {
        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];
            if (change.BeautyShopChangeState != null)
            {
                BeautyShopChangeState state = change.BeautyShopChangeState;

                BeautyShopData data = DataManager.Instance.GetBuilding<BeautyShopData>();
                if (data != null)
                {
                    data.SetBeautyShopRefID(state.BeautyShopRef);
                    data.SetBuildingState(state.BuildAt, state.State);
                    // The interior is re-keyed to the new ref only once the state is Normal.
                    if (state.State == BeautyShopState.Normal)
                    {
                        data.InteriorData.Set(data.BeautyShopRef.GroupID, data.BeautyShopRef.ID);
                    }

                    BeautyShopController ctl = BuildingManager.Instance.FindBeautyShopController();
                    // Releases the grid cells held under the old size, applies the new ref's Area
                    // and PivotOffset, then swaps the model. Resizing before the release would
                    // leave the old footprint's cells in a state that does not match the new size.
                    ctl.UnsetGridOccupant();
                    ctl.GetPosData().SetSizeOffset(data.BeautyShopRef.Area, data.BeautyShopRef.PivotOffset);
                    ctl.ChangeBuildingObject();
                }
            }
            else if (change.BeautyShopChangeMove != null)
            {
                BeautyShopChangeMove change2 = change.BeautyShopChangeMove;
                BeautyShopData data = DataManager.Instance.GetBuilding<BeautyShopData>();
                if (data != null)
                {
                    data.SetLocalGridPos(change2.Pos, change2.Direction);

                    BeautyShopController ctl = BuildingManager.Instance.FindBeautyShopController();
                    if (ctl != null)
                    {
                        ctl.SetBeautyShopData(data);
                        ctl.Relocate(data.LocalGridPos, change2.Direction);
                        ctl.GetPosData().SetOriginData(data.LocalGridPos, data.Direction);

                        // After relocation, a building still waiting to be built gets its creature
                        // controller created with true, as for the aquarium.
                        if (data.IsWaitForBuild())
                        {
                            ctl.CreateCreatureCtrl(true);
                        }
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Creates the laboratory record keyed by the blueprint GroupID and marks it FIRSTPLACE, then
    /// spawns its controller and sets its origin. No interior is attached.
    /// </summary>
    public static IEnumerator ApplyLaboratoryInfo(Laboratory laboratory)
    {
        Blueprint.Laboratory laboratoryRef = BlueprintStorage.Instance.Tables.Laboratory[laboratory.LaboratoryRef];
        LaboratoryData data = DataManager.Instance.AddLaboratory(laboratoryRef.GroupID);
        data.Set(laboratoryRef.GroupID, laboratory.LaboratoryRef, laboratory.Pos, laboratory.Direction);
        data.SetBuildingState(laboratory.BuildAt, laboratory.State);
        data.BuildState = BuildingBuildState.FIRSTPLACE;

        LaboratoryController ctrl = BuildingManager.Instance.CreateController(data);
        ctrl.Spawn();
        ctrl.GetPosData().SetOriginData(laboratory.Pos.ToGridPos(), laboratory.Direction);
        yield break;
    }

    /// <summary>
    /// Handles Add, State and Move entries for the laboratory. Add starts in CONSTRUCTSTART and
    /// plays the construction sound, as the other Add branches do.
    /// </summary>
    public static IEnumerator ApplyLaboratoryChange(List<LaboratoryChangeBase> changes)
    {

        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];
            if (change.LaboratoryChangeAdd != null)
            {
                LaboratoryChangeAdd add = change.LaboratoryChangeAdd;
                Blueprint.Laboratory laboratory = BlueprintStorage.Instance.Tables.Laboratory[add.NewLaboratory.LaboratoryRef];

                LaboratoryData data = DataManager.Instance.AddLaboratory(laboratory.GroupID);
                data.Set(laboratory.GroupID, add.NewLaboratory.LaboratoryRef, add.NewLaboratory.Pos, add.NewLaboratory.Direction);
                data.SetBuildingState(add.NewLaboratory.BuildAt, add.NewLaboratory.State);
                data.BuildState = BuildingBuildState.CONSTRUCTSTART;

                LaboratoryController ctrl = BuildingManager.Instance.CreateController(data);
                ctrl.Spawn();
                ctrl.GetPosData().SetOriginData(add.NewLaboratory.Pos.ToGridPos(), add.NewLaboratory.Direction);

                SoundManager.Instance.PlayGameObject(SoundType.SFX, "3D-Construction-Select", 0.8f, false, ctrl.GetGameObject());
            }
            else if (change.LaboratoryChangeState != null)
            {
                LaboratoryChangeState state = change.LaboratoryChangeState;

                // The controller id is built from the laboratory ref's GroupID, not from a building number.
                InstanceID iid = new InstanceID(IdentifierType.Laboratory, BlueprintStorage.Instance.Tables.Laboratory[state.LaboratoryRef].GroupID);

                // The data is fetched by type, with no id, while the controller is found by the
                // group-based InstanceID above.
                LaboratoryData data = DataManager.Instance.GetBuilding<LaboratoryData>();
                if (data != null)
                {
                    data.SetLaboratoryRefID(state.LaboratoryRef);
                    data.SetBuildingState(state.BuildAt, state.State);

                    BuildingController ctl = BuildingManager.Instance.FindController(iid);

                    ctl.ChangeBuildingObject();
                }
            }
            else if (change.LaboratoryChangeMove != null)
            {
                LaboratoryChangeMove move = change.LaboratoryChangeMove;
                LaboratoryData data = DataManager.Instance.GetBuilding<LaboratoryData>();
                if (data != null)
                {
                    data.SetLocalGridPos(move.Pos, move.Direction);

                    LaboratoryController ctl = BuildingManager.Instance.FindLaboratoryController();
                    if (ctl != null)
                    {
                        ctl.SetLaboratoryData(data);
                        ctl.Relocate(data.LocalGridPos, move.Direction);
                        ctl.GetPosData().SetOriginData(data.LocalGridPos, data.Direction);

                        if (data.IsWaitForBuild())
                        {
                            ctl.CreateCreatureCtrl(true);
                        }
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Creates each shop keyed by its ShopNo, together with its displayed items and their expiry,
    /// marked FIRSTPLACE. The interior is attached before the controller is built.
    /// </summary>
    public static IEnumerator ApplyShopInfo(List<Shop> shops)
    {
        for (int i = 0; i < shops.Count; i++)
        {
           
            var shop = shops[i];
            ShopData data = DataManager.Instance.AddShop(shop.ShopNo);
            data.Set(shop.ShopNo, shop.ShopRef, shop.Pos, shop.Direction);
            data.SetShopDpItems(shop.ItemList, shop.ItemExpireAt);
            data.BuildState = BuildingBuildState.FIRSTPLACE;

            ShopInteriorData interior = new ShopInteriorData();
            // The shop interior is keyed by ShopNo.
            interior.Set(shop.ShopNo, data.ShopRef.ID);
            data.SetInteriorData(interior);

            ShopController ctrl = BuildingManager.Instance.CreateController(data);
            ctrl.Spawn();
            ctrl.GetPosData().SetOriginData(shop.Pos.ToGridPos(), shop.Direction);
        }
        yield break;
    }

    /// <summary>
    /// Handles Add, Move, State, ItemUpdate, ItemState and ItemRewardCollect entries. Every shop is
    /// addressed by InstanceID(Shop, ShopNo).
    /// </summary>
    public static IEnumerator ApplyShopChange(List<ShopChangeBase> shopChanges)
    {
        foreach (ShopChangeBase shopChange in shopChanges)
        {
            if (shopChange.ShopChangeAdd != null)
            {
                ShopChangeAdd add = shopChange.ShopChangeAdd;
                ShopData data = DataManager.Instance.AddShop(add.ShopNo);
                data.Set(add.ShopNo, add.ShopRef, add.Pos, add.Direction);
                // An added shop gets no display items and no interior here, only its ref, position
                // and CONSTRUCTSTART state.
                data.BuildState = BuildingBuildState.CONSTRUCTSTART;

                ShopController ctrl = BuildingManager.Instance.CreateController(data);
                ctrl.Spawn();
                ctrl.GetPosData().SetOriginData(add.Pos.ToGridPos(), add.Direction);

                SoundManager.Instance.PlayGameObject(SoundType.SFX, "3D-Construction-Select", 0.8f, false, ctrl.GetGameObject());
            }
            else if (shopChange.ShopChangeMove != null)
            {
                ShopChangeMove move = shopChange.ShopChangeMove;
                InstanceID iid = new InstanceID(IdentifierType.Shop, move.ShopNo);
                ShopData data = DataManager.Instance.GetBuilding(iid) as ShopData;
                if (data != null)
                {
                    data.SetLocalGridPos(move.Pos, move.Direction);

                    ShopController ctl = BuildingManager.Instance.FindController(iid) as ShopController;
                    if (ctl != null)
                    {
                        ctl.Relocate(data.LocalGridPos, move.Direction);
                        // The origin here takes move.Direction directly, while Relocate uses
                        // data.LocalGridPos.
                        ctl.GetPosData().SetOriginData(data.LocalGridPos, move.Direction);
                    }
                }
            }
            else if (shopChange.ShopChangeState != null)
            {
                ShopChangeState state = shopChange.ShopChangeState;
                InstanceID iid = new InstanceID(IdentifierType.Shop, state.ShopNo);
                ShopData data = DataManager.Instance.GetBuilding(iid) as ShopData;
                if (data != null)
                {
                    data.SetShopRefID(state.ShopRef);
                    // The interior is re-keyed by ShopNo to the newly set ref straight away, with
                    // no state check, unlike the aquarium and beauty shop.
                    data.InteriorData.Set(state.ShopNo, data.ShopRef.ID);
                    BuildingController ctl = BuildingManager.Instance.FindController(iid);

                    // Frees the old footprint, resizes to the new ref's Area and PivotOffset, then
                    // swaps the model. This is the same order, for the same reason, as for the
                    // beauty shop.
                    ctl.UnsetGridOccupant();
                    ctl.GetPosData().SetSizeOffset(data.ShopRef.Area, data.ShopRef.PivotOffset);
                    ctl.ChangeBuildingObject();
                }
            }
            else if (shopChange.ShopChangeItemUpdate != null)
            {
                ShopChangeItemUpdate update = shopChange.ShopChangeItemUpdate;

                // Hands the new item list and expiry to ApplyMarketDisplayItems through
                // JobHelper.Run, then despawns the shop's buyer when the controller exists.
                JobHelper.Run(ApplyMarketDisplayItems(update.ShopNo, update.ItemList, update.ItemExpireAt));
                
                ShopController ctrl = BuildingManager.Instance.FindController(new InstanceID(IdentifierType.Shop, update.ShopNo)) as ShopController;
                if (ctrl != null)
                {
                    ctrl.DespawnBuyer();
                }
                
            }
            else if (shopChange.ShopChangeItemState != null)
            {
                ShopChangeItemState state = shopChange.ShopChangeItemState;
                InstanceID iid = new InstanceID(IdentifierType.Shop, state.ShopNo);
                ShopData data = DataManager.Instance.GetBuilding(iid) as ShopData;
                if (data != null)
                {
                    // Stores the slot's new state and buyer. The slot display is then refreshed
                    // only when the loaded interior is a shop interior, and a buyer is spawned
                    // when the shop controller exists.
                    data.SetShopDpItemState(state.SlotNo, state.State, state.BuyerId);
                }

                ShopInteriorController interior = InteriorManager.Instance.FindController(DataManager.Instance.GetWorldScene().InteriorID) as ShopInteriorController;
                if (interior != null)
                {
                    interior.ChageDisplayItem(state.SlotNo);
                }

                ShopController ctrl = BuildingManager.Instance.FindController(new InstanceID(IdentifierType.Shop, state.ShopNo)) as ShopController;
                if (ctrl != null)
                {
                    ctrl.SpawnBuyer();
                }
            }
            else if (shopChange.ShopChangeItemRewardCollect != null)
            {
                ShopChangeItemRewardCollect rewardCollect = shopChange.ShopChangeItemRewardCollect;
                InstanceID iid = new InstanceID(IdentifierType.Shop, rewardCollect.ShopNo);
                ShopData data = DataManager.Instance.GetBuilding(iid) as ShopData;
                if (data != null)
                {
                    // Collecting a reward marks the slot SoldOut with buyer 0, then refreshes the
                    // display and buyer in the same way as an item state change.
                    data.SetShopDpItemState(rewardCollect.SlotNo, ShopItemState.SoldOut, 0);
                }

                ShopInteriorController interior = InteriorManager.Instance.FindController(DataManager.Instance.GetWorldScene().InteriorID) as ShopInteriorController;
                if (interior != null)
                {
                    interior.ChageDisplayItem(rewardCollect.SlotNo);
                }

                ShopController ctrl = BuildingManager.Instance.FindController(new InstanceID(IdentifierType.Shop, rewardCollect.ShopNo)) as ShopController;
                if (ctrl != null)
                {
                    ctrl.SpawnBuyer();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Ignores the event when the joining host is this client. Otherwise it records the group host
    /// as the session's P2P group id and adds a peer location for the joining host.
    /// </summary>
    public static IEnumerator SyncP2PJoin(HostID hostID, HostID groupHostID)
    {
        HostID localID = (HostID)ManagerBase<NetworkManager>.Instance.GetLocalHostID();
        if (localID == hostID)
        {
            yield break;
        }

        DataManager.Instance.GetGameSession().P2pGroupID = (int)groupHostID;
        DataManager.Instance.AddPeerLocation(hostID);
    }

    /// <summary>
    /// Ignores the client's own leave, and any leave from a group other than the current P2P group.
    /// A host with no stored peer location also causes no change.
    /// </summary>
    public static IEnumerator SyncP2PLeave(HostID hostID, HostID groupHostID)
    {
        HostID localID = (HostID)NetworkManager.Instance.GetLocalHostID();
        if (localID == hostID)
        {
            yield break;
        }

        if ((int)groupHostID == DataManager.Instance.GetP2PGroupID())
        {
            PeerLocation peerLocation = DataManager.Instance.RemovePeerLoation(hostID);
            if (peerLocation != null)
            {
                AvatarManager.Instance.RemoveAvatar(peerLocation.avatarID);
                if (peerLocation.info != null)
                {
                    // The leave message takes the UI string Visitor_LeaveMessage prefixed with a
                    // colour tag. It is posted as a town system chat line with DateTime.MinValue
                    // as its time, and only when the peer's info is known.
                    string chattingDisplayStr = string.Format("[FF0000]{0}", StringUtil.GetUIString("Visitor_LeaveMessage"));
                    DialogManager.Instance.ChattingNormal(peerLocation.avatarID, peerLocation.info.Nickname, peerLocation.info.LevelPoint, chattingDisplayStr, ChatType.TOWN_SYSTEM, System.DateTime.MinValue);
                }
                ChatWidget chatWidget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
                if (chatWidget != null)
                {
                    // Refreshes the chat widget's town visitor display with false, if the widget
                    // exists.
                    chatWidget.UpdateTownVisitor(false);
                }
                // Once no online friends remain, the game mode is reset with true.
                if (AvatarManager.Instance.HasOnlineFriends() == false)
                {
                    GameManager.ResetGameMode(true);
                }
            }
        }
    }    

    /// <summary>
    /// Despawns a visitor by avatar id. Nothing happens unless a peer location is found and removed
    /// for that id. Unlike SyncP2PLeave it posts no chat message, but it refreshes the visitor
    /// display and resets the game mode when no online friends remain.
    /// </summary>
    public static IEnumerator AvatarDespawn(long avatarID)
    {
        PeerLocation location = DataManager.Instance.RemovePeerLoationByAvatarID(avatarID);
        if (location != null)
        {
            AvatarManager.Instance.RemoveAvatar(avatarID);
            ChatWidget chatWidget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
            if (chatWidget != null)
            {
                chatWidget.UpdateTownVisitor(false);
            }

            if (AvatarManager.Instance.HasOnlineFriends() == false)
            {
                GameManager.ResetGameMode(true);
            }
        }
        yield break;
    }
}

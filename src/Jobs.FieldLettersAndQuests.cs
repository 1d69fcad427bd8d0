/*
 * Applies batches of field updates (farms, field decorations, trees, letters, packages, Posy
 * entries and name plates) and quest changes to the local game state. Each field routine first
 * creates, updates or deletes the record kept by DataManager, then creates, finds, moves or
 * destroys the matching controller through the manager for that kind, and often ends by storing
 * the grid origin on the controller's position data. Change entries carry several optional
 * sub-objects, tested in a fixed else-if order, so each entry applies only one kind of change;
 * Posy notices and informs are the exception. The field routines are iterators that run their
 * whole body on the first MoveNext and then finish, so nothing happens until the caller enumerates
 * them. The three ApplyQuestChanges overloads run immediately and update QuestManager's quest
 * data, notifications and, for main and event quests, the event log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Core;
using QuavaRix.Blueprint;
using UnityEngine;
using Action = Core.Action;
using Posy = QuavaRix.Posy;

public static partial class Jobs
{
    /// <summary>
    /// Walks the farm change list in order. Per entry it applies an add, move, remove or crop-state
    /// change, whichever is tested first and is non-null, to both the FarmData record and its
    /// FarmController.
    /// </summary>
    public static IEnumerator ApplyFarmChange(List<FarmChangeBase> farmChanges)
    {
        // Entries apply strictly in list order. For example, an add followed by a move of the same
        // farm number in one batch finds the new record when the move runs.
        for (var i = 0; i < farmChanges.Count; ++i)
        {
            var farmChange = farmChanges[i];
            // The branches are exclusive. If an entry carries both an add and a move, only the add
            // is applied.
            if (farmChange.FarmChangeAdd != null)
            {
                // Added farms always get Direction.South. The change carries no direction, and the
                // same value is reused for the controller origin below.
                FarmData farmData = ManagerBase<DataManager>.Instance.AddFarm(farmChange.FarmChangeAdd.FarmNo);
                farmData.Set(farmChange.FarmChangeAdd.FarmNo, farmChange.FarmChangeAdd.FarmRef);
                farmData.SetPos(farmChange.FarmChangeAdd.Pos, Direction.South);
                farmData.SetCrop(0, DateTime.MinValue);
                // The controller is built from the already filled record and spawned before its
                // origin is stored, so the position data exists when SetOriginData is called.
                FarmController farmController = ManagerBase<FarmManager>.Instance.CreateController(farmData);
                farmController.Spawn();
                farmController.GetPosData().SetOriginData(farmChange.FarmChangeAdd.Pos.ToGridPos(), Direction.South);
            }
            else if (farmChange.FarmChangeMove != null)
            {
                // A move for an unknown farm number is ignored rather than creating a record.
                FarmData farmData = ManagerBase<DataManager>.Instance.GetFarm(farmChange.FarmChangeMove.FarmNo);
                if (farmData != null)
                {
                    farmData.SetPos(farmChange.FarmChangeMove.Pos, Direction.South);
                    FarmController farmController = ManagerBase<FarmManager>.Instance.FindController(farmChange.FarmChangeMove.FarmNo);
                    // Relocate reads farmData.GridPos, which is only current because SetPos ran on
                    // the line above. Swapping these two steps would move the controller to the
                    // old cell.
                    farmController.Relocate(farmData.GridPos, Direction.South);
                    farmController.GetPosData().SetOriginData(farmData.GridPos, Direction.South);
                    // Moving a farm also clears its Locked flag, the same as a crop-state change
                    // does below.
                    farmController.Locked = false;
                }
            }
            else if (farmChange.FarmChangeRemove != null)
            {
                // The record is fetched before DelFarm so its FarmRef.ID can still be passed to
                // RemoveFarm after the record is gone.
                FarmData farmData = ManagerBase<DataManager>.Instance.GetFarm(farmChange.FarmChangeRemove.FarmNo);
                if (farmData != null)
                {
                    ManagerBase<DataManager>.Instance.DelFarm(farmChange.FarmChangeRemove.FarmNo);
                    ManagerBase<FarmManager>.Instance.DestroyController(farmChange.FarmChangeRemove.FarmNo);
                    ManagerBase<DataManager>.Instance.GetPropManage().RemoveFarm(farmData.FarmRef.ID);
                }
            }
            else if (farmChange.FarmChangeCropState != null)
            {
                FarmData farmData = ManagerBase<DataManager>.Instance.GetFarm(farmChange.FarmChangeCropState.FarmNo);
                if (farmData != null)
                {
                    // Crop reference, grow time and helper are written to the record even when no
                    // controller is found for the farm below.
                    farmData.SetCrop(farmChange.FarmChangeCropState.CropRef, farmChange.FarmChangeCropState.GrowAt);
                    farmData.SetHelper(farmChange.FarmChangeCropState.HelperId);
                    FarmController farmController = ManagerBase<FarmManager>.Instance.FindController(farmChange.FarmChangeCropState.FarmNo);
                    if (farmController != null)
                    {
                        // HasCrop reads the crop just set, so the crop reference in the change
                        // decides between seeding and harvesting the visual.
                        if (farmData.HasCrop())
                        {
                            farmController.SeedCrop();
                        }
                        else
                        {
                            farmController.HarvestCrop();
                        }
                        // Helper and need-help markers are refreshed after every crop change,
                        // whichever branch ran.
                        farmController.SetHelpedUser();
                        farmController.SetNeedHelp();
                        farmController.Locked = false;
                    }
                }
            }
        }
        
        // No frame is waited on. The whole batch is applied within the single MoveNext call.
        yield break;
    }
    
    
    /// <summary>
    /// Builds every field decoration from a full list. Floor tiles, fences and waterways are routed
    /// to FloorTileManager and all other artifact types to FieldDecoManager.
    /// </summary>
    public static IEnumerator ApplyFieldDecoList(List<FieldDeco> fieldDecoList)
    {
        // DateTime.Now is sampled so that only the creation loop is timed. The grid refresh after
        // it is not included.
        var beginTime = DateTime.Now;
        for (var i = 0; i < fieldDecoList.Count; ++i)
        {
            var fieldDeco = fieldDecoList[i];
            // AddFieldDeco returns the record for this number, which is then filled with
            // reference, position and direction before a controller is made from it.
            ArtifactData artifactData = ManagerBase<DataManager>.Instance.AddFieldDeco(fieldDeco.FieldDecoNo);
            artifactData.Set(fieldDeco.FieldDecoNo, fieldDeco.ArtifactRef);
            artifactData.SetPos(fieldDeco.Pos, fieldDeco.Direction);
            // The type check reads ArtifactRef, which Set on the line above has just assigned. The
            // same three-type split recurs in ApplyFieldDecoChange.
            if (artifactData.ArtifactRef.Type == ArtifactType.FloorTile ||
                artifactData.ArtifactRef.Type == ArtifactType.Fence ||
                artifactData.ArtifactRef.Type == ArtifactType.Waterway)
            {
                var floorTileController = ManagerBase<FloorTileManager>.Instance.CreateController(artifactData);
                floorTileController.GetPosData().SetOriginData(fieldDeco.Pos.ToGridPos(), fieldDeco.Direction);
            }
            else
            {
                var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.CreateController(artifactData);
                fieldDecoController.GetPosData().SetOriginData(fieldDeco.Pos.ToGridPos(), fieldDeco.Direction);
            }
        }
        var duration = DateTime.Now - beginTime;
        // Logs the decoration count and elapsed milliseconds. For example, 250 decorations built
        // in 12.5 ms print "Create FloorTile #250 12.5ms".
        UnityEngine.Debug.Log("Create FloorTile #" + fieldDecoList.Count + " " + duration.TotalMilliseconds + "ms");
        // The floor grid is rebuilt once for all types after the loop, instead of once per tile as
        // the change path does.
        ManagerBase<FloorTileManager>.Instance.ChangeAllFloorGrid();
        yield break;
    }

    /// <summary>
    /// Applies incremental decoration changes: add, move, remove by number, remove every decoration
    /// with a given artifact reference, or remove all. Floor tiles, fences and waterways refresh
    /// their floor grid per change.
    /// </summary>
    public static IEnumerator ApplyFieldDecoChange(List<FieldDecoChangeBase> fieldDecoChanges)
    {
        // Pre-scans the batch with List.Find, which returns null when no entry matches. If any
        // entry carries a move or any kind of remove, ReleaseAllProps runs once before any change
        // in the batch is applied.
        if (fieldDecoChanges.Find(x=>x.FieldDecoChangeMove != null||x.FieldDecoChangeRemove != null ||
        x.FieldDecoChangeRemoveByRef != null || x.FieldDecoChangeRemoveAll != null) != null)
        {
            ManagerBase<AvatarManager>.Instance.ReleaseAllProps(new InstanceID(IdentifierType.Undefined));
        }
        for (var i = 0; i < fieldDecoChanges.Count; ++i)
        {
            var fieldDecoChange = fieldDecoChanges[i];
            // Branch order matters. An entry with both add and move sub-objects is applied as an
            // add, though the pre-scan above still counts its move.
            if (fieldDecoChange.FieldDecoChangeAdd != null)
            {
                var fieldDecoChangeAdd = fieldDecoChange.FieldDecoChangeAdd;
                // An add without a NewFieldDeco is skipped entirely.
                if (fieldDecoChangeAdd.NewFieldDeco != null)
                {
                    ArtifactData artifactData = ManagerBase<DataManager>.Instance.AddFieldDeco(fieldDecoChangeAdd.NewFieldDeco.FieldDecoNo);
                    artifactData.Set(fieldDecoChangeAdd.NewFieldDeco.FieldDecoNo, fieldDecoChangeAdd.NewFieldDeco.ArtifactRef);
                    artifactData.SetPos(fieldDecoChangeAdd.NewFieldDeco.Pos, fieldDecoChangeAdd.NewFieldDeco.Direction);
                    if (artifactData.ArtifactRef.Type == ArtifactType.FloorTile ||
                        artifactData.ArtifactRef.Type == ArtifactType.Fence ||
                        artifactData.ArtifactRef.Type == ArtifactType.Waterway)
                    {
                        var floorTileController = ManagerBase<FloorTileManager>.Instance.CreateController(artifactData);
                        floorTileController.GetPosData().SetOriginData(fieldDecoChangeAdd.NewFieldDeco.Pos.ToGridPos(), fieldDecoChangeAdd.NewFieldDeco.Direction);
                        // The grid refresh is limited to the added artifact's type, rather than
                        // the full rebuild used when loading the whole list.
                        ManagerBase<FloorTileManager>.Instance.ChangeFloorGrid(artifactData.ArtifactRef.Type);
                    }
                    else
                    {
                        var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.CreateController(artifactData);
                        fieldDecoController.GetPosData().SetOriginData(fieldDecoChangeAdd.NewFieldDeco.Pos.ToGridPos(), fieldDecoChangeAdd.NewFieldDeco.Direction);
                    }
                }
            }
            else if (fieldDecoChange.FieldDecoChangeMove != null)
            {
                var fieldDecoChangeMove = fieldDecoChange.FieldDecoChangeMove;
                // A move for an unknown number is ignored. Otherwise the record's position is
                // updated first so artifactData.GridPos holds the destination.
                ArtifactData artifactData = ManagerBase<DataManager>.Instance.GetFieldDeco(fieldDecoChangeMove.FieldDecoNo);
                if (artifactData != null)
                {
                    artifactData.SetPos(fieldDecoChangeMove.Pos, fieldDecoChangeMove.Direction);
                    if (artifactData.ArtifactRef.Type == ArtifactType.FloorTile ||
                        artifactData.ArtifactRef.Type == ArtifactType.Fence ||
                        artifactData.ArtifactRef.Type == ArtifactType.Waterway)
                    {
                        var floorTileController = ManagerBase<FloorTileManager>.Instance.FindController(
                            fieldDecoChangeMove.FieldDecoNo);
                        // A missing controller leaves only the record moved, and no grid refresh
                        // happens for it.
                        if (floorTileController != null)
                        {
                            floorTileController.Relocate(artifactData.GridPos);
                            floorTileController.GetPosData().SetOriginData(fieldDecoChangeMove.Pos.ToGridPos(), fieldDecoChangeMove.Direction);
                            // After relocation the tile re-marks the grid cells it occupies, and
                            // only then is the floor grid for its type refreshed.
                            floorTileController.SetGridOccupant();
                            ManagerBase<FloorTileManager>.Instance.ChangeFloorGrid(artifactData.ArtifactRef.Type);
                        }
                    }
                    else
                    {
                        var fieldDecoController = ManagerBase<FieldDecoManager>.Instance.FindController(fieldDecoChangeMove.FieldDecoNo);
                        if (fieldDecoController != null)
                        {
                            // Unlike floor tiles, decorations pass the new direction to Relocate
                            // as well.
                            fieldDecoController.Relocate(artifactData.GridPos, fieldDecoChangeMove.Direction);
                            fieldDecoController.GetPosData().SetOriginData(fieldDecoChangeMove.Pos.ToGridPos(), fieldDecoChangeMove.Direction);
                        }
                    }
                    
                }
            }
            else if (fieldDecoChange.FieldDecoChangeRemove != null)
            {
                var fieldDecoChangeRemove = fieldDecoChange.FieldDecoChangeRemove;
                // The record is read before deletion so its artifact type can still drive the grid
                // refresh afterwards.
                ArtifactData artifactData = ManagerBase<DataManager>.Instance.GetFieldDeco(fieldDecoChangeRemove.FieldDecoNo);
                ManagerBase<DataManager>.Instance.DelFieldDeco(fieldDecoChangeRemove.FieldDecoNo);
                // The artifact type is not checked, so destroy is asked of both managers for the
                // same number.
                ManagerBase<FieldDecoManager>.Instance.DestroyController(fieldDecoChangeRemove.FieldDecoNo);
                ManagerBase<FloorTileManager>.Instance.DestroyController(fieldDecoChangeRemove.FieldDecoNo);
                // If the number was unknown, both destroys still run but no grid refresh follows.
                if (artifactData != null)
                {
                    ManagerBase<FloorTileManager>.Instance.ChangeFloorGrid(artifactData.ArtifactRef.Type);   
                }
            }
            else if (fieldDecoChange.FieldDecoChangeRemoveByRef != null)
            {
                // Controllers on both managers are cleared by reference before the DataManager
                // records with that reference are dropped.
                var fieldDecoChangeByRef = fieldDecoChange.FieldDecoChangeRemoveByRef;
                ManagerBase<FieldDecoManager>.Instance.ClearAllByRefID(fieldDecoChangeByRef.ArtifactRef);
                ManagerBase<FloorTileManager>.Instance.ClearAllByRefID(fieldDecoChangeByRef.ArtifactRef);
                ManagerBase<DataManager>.Instance.ClearFieldDecoListByRefID(fieldDecoChangeByRef.ArtifactRef);
                // The type is taken from the artifact blueprint table because the matching records
                // have just been removed and can no longer be asked.
                var artifact = BlueprintStorage.Instance.Tables.Artifact[fieldDecoChangeByRef.ArtifactRef];
                ManagerBase<FloorTileManager>.Instance.ChangeFloorGrid(artifact.Type);
            }
            else if (fieldDecoChange.FieldDecoChangeRemoveAll != null)
            {
                // Remove-all clears controllers on both managers and the whole decoration list,
                // with no floor grid refresh here.
                ManagerBase<FieldDecoManager>.Instance.ClearAll();
                ManagerBase<FloorTileManager>.Instance.ClearAll();
                ManagerBase<DataManager>.Instance.ClearFieldDecoList();
            }
            
            
        }
        yield break;
    }
    
    /// <summary>
    /// Creates a record and a controller for every tree in a full list. Trees always face
    /// Direction.South.
    /// </summary>
    public static IEnumerator ApplyTreeList(List<QuavaRix.Tree> treeList)
    {
        foreach (var tree in treeList)
        {
            TreeData treeData = ManagerBase<DataManager>.Instance.AddTree(tree.TreeNo);
            treeData.Set(tree.TreeNo, tree.TreeRef);
            treeData.SetGridPos(tree.Pos);
            // State, fruit time and remaining count are stored together before the controller is
            // built, so the controller is created from the complete state.
            treeData.SetTreeState(tree.State, tree.FruitAt, tree.RemainCount);
            TreeController treeController = ManagerBase<TreeManager>.Instance.CreateController(treeData);
            // Trees from the list use Spawn and then receive their origin. Trees added by a change
            // below get their origin first and use SpawnSprout.
            treeController.Spawn();
            treeController.GetPosData().SetOriginData(tree.Pos.ToGridPos(), Direction.South);
        }

        yield break;
    }


    /// <summary>
    /// Hands each tree change to the single-change overload as its own iterator through
    /// JobHelper.Run. This outer iterator itself waits on nothing.
    /// </summary>
    public static IEnumerator ApplyTreeChange(List<TreeChangeBase> treeChanges)
    {
        foreach (var treeChange in treeChanges)
        {
            JobHelper.Run(ApplyTreeChange(treeChange));
        }
        yield break;
    }

    /// <summary>
    /// Applies one tree change: add, move, state or remove, tested in that order.
    /// </summary>
    public static IEnumerator ApplyTreeChange(TreeChangeBase change)
    {
        if (change.TreeChangeAdd != null)
        {
            var treeChangeAdd = change.TreeChangeAdd;
            TreeData treeData = ManagerBase<DataManager>.Instance.AddTree(treeChangeAdd.NewTree.TreeNo);
            treeData.Set(treeChangeAdd.NewTree.TreeNo, treeChangeAdd.NewTree.TreeRef);
            treeData.SetGridPos(treeChangeAdd.NewTree.Pos);
            treeData.SetTreeState(treeChangeAdd.NewTree.State, treeChangeAdd.NewTree.FruitAt,
                treeChangeAdd.NewTree.RemainCount);
            TreeController treeController = ManagerBase<TreeManager>.Instance.CreateController(treeData);
            treeController.GetPosData().SetOriginData(treeChangeAdd.NewTree.Pos.ToGridPos(), Direction.South);
            // New trees from a change appear through SpawnSprout rather than Spawn.
            treeController.SpawnSprout();
        }
        else if (change.TreeChangeMove != null)
        {
            var treeChangeMove = change.TreeChangeMove;
            TreeData treeData = ManagerBase<DataManager>.Instance.GetTree(treeChangeMove.TreeNo);
            if (treeData != null)
            {
                // The record is moved first so treeData.GridPos already holds the new cell when
                // Relocate reads it.
                treeData.SetGridPos(treeChangeMove.Pos);
                TreeController treeController = 
                    ManagerBase<TreeManager>.Instance.FindController(treeChangeMove.TreeNo);
                treeController.Relocate(treeData.GridPos);
                treeController.GetPosData().SetOriginData(treeChangeMove.Pos.ToGridPos(), Direction.South);
            }
        }
        else if (change.TreeChangeState != null)
        {
            var treeChangeState = change.TreeChangeState;
            TreeData treeData = ManagerBase<DataManager>.Instance.GetTree(treeChangeState.TreeNo);
            if (treeData != null)
            {
                treeData.SetTreeState(treeChangeState.State, treeChangeState.FruitAt, treeChangeState.RemainCount);
                // When the remaining count reaches exactly 0, the tree's reference is also removed
                // from the prop manager. The record and controller stay, and only the state
                // changes.
                if (treeChangeState.RemainCount == 0)
                {
                    ManagerBase<DataManager>.Instance.GetPropManage().RemoveTree(treeData.TreeRef);
                }
                TreeController treeController =
                    ManagerBase<TreeManager>.Instance.FindController(treeChangeState.TreeNo);
                // The controller reads the state just written to the record.
                treeController.ChangeTreeState();
            }
        }
        else if (change.TreeChangeRemove != null)
        {
            var treeChangeRemove = change.TreeChangeRemove;
            // The controller is destroyed only when DelTree reports that a record was deleted, so
            // removing an unknown tree number does nothing.
            if (ManagerBase<DataManager>.Instance.DelTree(treeChangeRemove.TreeNo))
            {
                ManagerBase<TreeManager>.Instance.DestroyController(treeChangeRemove.TreeNo);
            }
        }

        yield break;
    }

    /// <summary>
    /// Creates a LetterData record and controller for each letter in a full list, using the
    /// letter's number, state, removal time and position.
    /// </summary>
    public static IEnumerator ApplyLetterList(List<Letter> letters)
    {
        for (var i = 0; i < letters.Count; ++i)
        {
            var letter = letters[i];
            LetterData letterData = ManagerBase<DataManager>.Instance.AddLetter(letter.LetterNo);
            letterData.Set(letter.LetterNo, letter.State, letter.WillRemoveAt);
            letterData.SetPos(letter.Pos);
            ManagerBase<LetterManager>.Instance.CreateController(letterData);
        }
        
        yield break;
    }

    /// <summary>
    /// Applies letter adds, removals and state changes. Letter controllers are addressed by an
    /// InstanceID built from IdentifierType.Letter and the letter number.
    /// </summary>
    public static IEnumerator ApplyLetterChange(List<LetterChangeBase> changes)
    {
        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.LetterChangeAdd != null)
            {
                var letterChangeAdd = change.LetterChangeAdd;
                var newLetter = letterChangeAdd.NewLetter;
                LetterData letterData = ManagerBase<DataManager>.Instance.AddLetter(newLetter.LetterNo);
                letterData.Set(newLetter.LetterNo, newLetter.State, newLetter.WillRemoveAt);
                letterData.SetPos(newLetter.Pos);
                ManagerBase<LetterManager>.Instance.CreateController(letterData);
            }
            else if(change.LetterChangeRemove != null)
            {
                LetterChangeRemove letterChangeRemove = change.LetterChangeRemove;
                // Removal deletes the record and destroys the controller without first checking
                // that the letter exists.
                ManagerBase<DataManager>.Instance.DelLetter(letterChangeRemove.LetterNo);
                ManagerBase<LetterManager>.Instance.DestroyController(new InstanceID(IdentifierType.Letter, letterChangeRemove.LetterNo));
            }
            else if (change.LetterChangeState != null)
            {
                LetterChangeState letterChangeState = change.LetterChangeState;
                LetterData letterData = ManagerBase<DataManager>.Instance.GetLetter(letterChangeState.LetterNo);
                if (letterData != null)
                {
                    // WillRemoveAt from the change is stored in the record's RemoveAt before the
                    // controller refreshes its status from the record.
                    letterData.State = letterChangeState.State;
                    letterData.RemoveAt = letterChangeState.WillRemoveAt;
                    LetterController letterController =
                        ManagerBase<LetterManager>.Instance.FindController(new InstanceID(
                            IdentifierType.Letter,
                            letterData.LetterNo));
                    letterController.UpdateLetterStatus();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Places a letter advert on whatever cell SearchLetterDroppableGrid returns. When no cell is
    /// found, no advert is created.
    /// </summary>
    public static IEnumerator ApplyLetterAd()
    {
        Grid grid = ManagerBase<GridSystem>.Instance.SearchLetterDroppableGrid();
        if (grid != null)
        {
            ManagerBase<LetterManager>.Instance.CreateAdvertController(new GridPos(grid.GridX, grid.GridY));
        }
        yield break;
    }

    /// <summary>
    /// Creates a PackageData record and controller for each package, copying number, state, item
    /// state, removal time and position.
    /// </summary>
    public static IEnumerator ApplyPackageList(List<Package> packages)
    {
        for (var i = 0; i < packages.Count; ++i)
        {
            var package = packages[i];
            PackageData packageData = ManagerBase<DataManager>.Instance.AddPackage(package.PackageNo);
            packageData.Set(package.PackageNo, package.State, package.ItemState, package.WillRemoveAt);
            packageData.SetPos(package.Pos);
            ManagerBase<PackageManager>.Instance.CreateController(packageData);
        }
        
        yield break;
    }

    /// <summary>
    /// Applies package adds, removals, state changes and item-state changes, one kind per entry in
    /// that test order.
    /// </summary>
    public static IEnumerator ApplyPackageChange(List<PackageChangeBase> changes)
    {
        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.PackageChangeAdd != null)
            {
                var packageChangeAdd = change.PackageChangeAdd;
                var newPackage = packageChangeAdd.NewPackage;
                PackageData packageData = ManagerBase<DataManager>.Instance.AddPackage(newPackage.PackageNo);
                packageData.Set(newPackage.PackageNo, newPackage.State, newPackage.ItemState, newPackage.WillRemoveAt);
                packageData.SetPos(newPackage.Pos);
                ManagerBase<PackageManager>.Instance.CreateController(packageData);
            }
            else if(change.PackageChangeRemove != null)
            {
                PackageChangeRemove packageChangeRemove = change.PackageChangeRemove;
                ManagerBase<DataManager>.Instance.DelPackage(packageChangeRemove.PackageNo);
                ManagerBase<PackageManager>.Instance.DestroyController(new InstanceID(IdentifierType.Package, packageChangeRemove.PackageNo));
            }
            else if (change.PackageChangeState != null)
            {
                // A state change updates State and RemoveAt but leaves ItemState alone.
                PackageChangeState packageChangeState = change.PackageChangeState;
                PackageData packageData = ManagerBase<DataManager>.Instance.GetPackage(packageChangeState.PackageNo);
                if (packageData != null)
                {
                    packageData.State = packageChangeState.State;
                    packageData.RemoveAt = packageChangeState.WillRemoveAt;
                    PackageController packageController =
                        ManagerBase<PackageManager>.Instance.FindController(new InstanceID(IdentifierType.Package, packageData.PackageID));
                    packageController.UpdatePackageStatus();
                }
            } else if (change.PackageChangeItemState != null)
            {
                // An item-state change updates only ItemState, then asks the controller to refresh
                // the same way a state change does.
                PackageChangeItemState packageChangeItemState = change.PackageChangeItemState;
                PackageData packageData = ManagerBase<DataManager>.Instance.GetPackage(packageChangeItemState.PackageNo);
                if (packageData != null)
                {
                    packageData.ItemState = packageChangeItemState.ItemState;
                    PackageController packageController =
                        ManagerBase<PackageManager>.Instance.FindController(new InstanceID(IdentifierType.Package, packageData.PackageID));
                    packageController.UpdatePackageStatus();
                }
            }

        }
        yield break;
    }

    /// <summary>
    /// Uses the same droppable-cell search as the letter advert, but hands the cell to PosyManager.
    /// Nothing is created when no cell is found.
    /// </summary>
    public static IEnumerator ApplyPosyAd()
    {
        Grid grid = ManagerBase<GridSystem>.Instance.SearchLetterDroppableGrid();
        if (grid != null)
        {
            ManagerBase<PosyManager>.Instance.CreateAdvertController(new GridPos(grid.GridX, grid.GridY));
        }
        yield break;
    }
    
    /// <summary>
    /// Creates a PosyData record and controller for each Posy entry from its number, reference and
    /// position.
    /// </summary>
    public static IEnumerator ApplyPosyList(List<Posy> posies)
    {
        for (var i = 0; i < posies.Count; ++i)
        {
            var posy = posies[i];
            PosyData posyData = ManagerBase<DataManager>.Instance.AddPosy(posy.PosyNo);
            posyData.Set(posy.PosyNo, posy.PosyRef);
            posyData.SetPos(posy.Pos);
            ManagerBase<PosyManager>.Instance.CreateController(posyData);
        }
        
        yield break;
    }

    /// <summary>
    /// Applies Posy adds and removals in every scene phase. Notice and inform parts are handled
    /// only when the town scene phase is Loaded.
    /// </summary>
    public static IEnumerator ApplyPosyChange(TownScenePhase scenePhase, List<PosyChangeBase> changes)
    {
        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.PosyChangeAdd != null)
            {
                var posyChangeAdd = change.PosyChangeAdd;
                PosyData posyData = ManagerBase<DataManager>.Instance.AddPosy(posyChangeAdd.PosyNo);
                posyData.Set(posyChangeAdd.PosyNo, posyChangeAdd.PosyRef);
                posyData.SetPos(posyChangeAdd.Pos);
                ManagerBase<PosyManager>.Instance.CreateController(posyData);
            }
            else if(change.PosyChangeRemove != null)
            {
                PosyChangeRemove posyChangeRemove = change.PosyChangeRemove;
                ManagerBase<DataManager>.Instance.DelPosy(posyChangeRemove.PosyNo);
                ManagerBase<PosyManager>.Instance.DestroyController(new InstanceID(IdentifierType.Posy, posyChangeRemove.PosyNo));
            }

            // This check is outside the add/remove chain, so one entry can both add or remove a
            // Posy and also show a notice or inform.
            if (scenePhase == TownScenePhase.Loaded)
            {
                if (change.PosyChangeNotice != null)
                {
                    // changeInfo is declared inside the loop body, so each delayed callback
                    // captures its own notice rather than the last one in the batch.
                    var changeInfo = change.PosyChangeNotice;
                    // The line notice is shown through TimerManager.RunAfter with a 1.0f delay
                    // instead of at once. The callback's argument is ignored.
                    ManagerBase<TimerManager>.Instance.RunAfter(1.0f,
                        (_) =>
                        {
                            ManagerBase<UIManager>.Instance.LineNotiPosy(changeInfo.SenderNickname,
                                changeInfo.ReceiverNickname,
                                changeInfo.TicketRef, changeInfo.TicketCount);
                        });
                }

                // Inform is tested independently of Notice, so an entry carrying both shows the
                // notice and the rose rain.
                if (change.PosyChangeInform != null)
                {
                    ManagerBase<SkyManager>.Instance.ShowRoseRain(change.PosyChangeInform.TicketCount);
                }
            }
        }
        
        yield break;
    }

    /// <summary>
    /// Package counterpart of the letter and Posy adverts, using the same droppable-cell search and
    /// doing nothing when no cell is free.
    /// </summary>
    public static IEnumerator ApplyPackageAd()
    {
        Grid grid = ManagerBase<GridSystem>.Instance.SearchLetterDroppableGrid();
        if (grid != null)
        {
            ManagerBase<PackageManager>.Instance.CreateAdvertController(new GridPos(grid.GridX, grid.GridY));
        }
        yield break;
    }

    /// <summary>
    /// Creates each name plate with its reference, position, direction and text, then spawns the
    /// controller before storing its grid origin.
    /// </summary>
    public static IEnumerator ApplyNamePlateList(List<NamePlate> namePlateList)
    {
        for (int i = 0; i < namePlateList.Count; i++)
        {
            var namePlate = namePlateList[i];
            NamePlateData namePlateData = ManagerBase<DataManager>.Instance.AddNamePlate(namePlate.NamePlateNo);
            namePlateData.Set(namePlate.NamePlateNo, namePlate.ArtifactRef);
            namePlateData.SetPos(namePlate.Pos, namePlate.Direction);
            namePlateData.SetNamePlateDesc(namePlate.Text);
            NamePlateController namePlateController = ManagerBase<NamePlateManager>.Instance.CreateController(namePlateData);
            namePlateController.Spawn();
            namePlateController.GetPosData().SetOriginData(namePlate.Pos.ToGridPos(), namePlate.Direction);
        }
        yield break;
    }

    /// <summary>
    /// Applies name plate adds, moves, removals and text changes, one kind per entry in that test
    /// order.
    /// </summary>
    public static IEnumerator ApplyNamePlateChange(List<NamePlateChangeBase> namePlateChanges)
    {
        for (int i = 0; i < namePlateChanges.Count; i++)
        {
            var namePlateChange = namePlateChanges[i];
            if (namePlateChange.NamePlateChangeAdd != null)
            {
                var namePlateChangeAdd = namePlateChange.NamePlateChangeAdd;
                NamePlateData namePlateData = 
                    ManagerBase<DataManager>.Instance.AddNamePlate(namePlateChangeAdd.NewNamePlate.NamePlateNo);
                namePlateData.Set(namePlateChangeAdd.NewNamePlate.NamePlateNo,
                    namePlateChangeAdd.NewNamePlate.ArtifactRef);
                namePlateData.SetPos(namePlateChangeAdd.NewNamePlate.Pos, namePlateChangeAdd.NewNamePlate.Direction);
                namePlateData.SetNamePlateDesc(namePlateChangeAdd.NewNamePlate.Text);
                NamePlateController namePlateController = ManagerBase<NamePlateManager>.Instance.CreateController(namePlateData);
                namePlateController.Spawn();
                namePlateController.GetPosData().SetOriginData(namePlateChangeAdd.NewNamePlate.Pos.ToGridPos(), namePlateChangeAdd.NewNamePlate.Direction);
            }
            else if (namePlateChange.NamePlateChangeMove != null)
            {
                var namePlateChangeMove = namePlateChange.NamePlateChangeMove;
                NamePlateData namePlateData =
                    ManagerBase<DataManager>.Instance.GetNamePlate(namePlateChangeMove.NamePlateNo);
                if (namePlateData != null)
                {
                    // The record is updated first; Relocate and SetOriginData then both read
                    // namePlateData.GridPos, so they see the new cell.
                    namePlateData.SetPos(namePlateChangeMove.Pos, namePlateChangeMove.Direction);
                    NamePlateController namePlateController =
                        ManagerBase<NamePlateManager>.Instance.FindController(namePlateChangeMove.NamePlateNo);
                    namePlateController.Relocate(namePlateData.GridPos, namePlateChangeMove.Direction);
                    namePlateController.GetPosData().SetOriginData(namePlateData.GridPos, namePlateChangeMove.Direction);
                }
            }
            else if (namePlateChange.NamePlateChangeRemove != null)
            {
                var namePlateChangeRemove = namePlateChange.NamePlateChangeRemove;
                NamePlateData namePlateData =
                    ManagerBase<DataManager>.Instance.GetNamePlate(namePlateChangeRemove.NamePlateNo);
                // Removal checks the record exists, so an unknown number neither deletes data nor
                // touches a controller.
                if (namePlateData != null)
                {
                    ManagerBase<DataManager>.Instance.DelNamePlate(namePlateChangeRemove.NamePlateNo);
                    ManagerBase<NamePlateManager>.Instance.DestroyController(namePlateChangeRemove.NamePlateNo);
                }
            }
            else if (namePlateChange.NamePlateChangeText != null)
            {
                var namePlateChangeText = namePlateChange.NamePlateChangeText;
                NamePlateData namePlateData =
                    ManagerBase<DataManager>.Instance.GetNamePlate(namePlateChangeText.NamePlateNo);
                if (namePlateData != null)
                {
                    // The text is written to the record even when no controller exists, and
                    // UpdateDesc runs only when one is found.
                    namePlateData.SetNamePlateDesc(namePlateChangeText.Text);
                    NamePlateController namePlateController =
                        ManagerBase<NamePlateManager>.Instance.FindController(namePlateChangeText.NamePlateNo);
                    if (namePlateController != null)
                    {
                        namePlateController.UpdateDesc();
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies main quest changes to QuestManager. A null list is accepted and does nothing. Adds
    /// fill a new quest entry marked new, and state changes touch only the quest that is currently
    /// held.
    /// </summary>
    public static void ApplyQuestChanges(List<MainQuestChangeBase> changes, bool callByDialog = false)
    {
        if (changes == null)
        {
            return;
        }

        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.MainQuestChangeAdd != null)
            {
                var mainQuestChangeAdd = change.MainQuestChangeAdd;
                // FillMainQuestData builds the quest data for the reference in the Add state. It
                // is flagged new before the notification refresh so the notification can reflect
                // that.
                MainQuestData mainQuestData = ManagerBase<QuestManager>.Instance.FillMainQuestData(
                    mainQuestChangeAdd.MainQuestRef, MainQuestState.Add);
                mainQuestData.isNew = true;
                ManagerBase<QuestManager>.Instance.UpdateQuestNotification(mainQuestData);
                ManagerBase<EventLogManager>.Instance.OnMainQuestChanged(mainQuestData.refId, mainQuestData.state,
                    mainQuestData.value1, mainQuestData.value2, mainQuestData.value3);
            }
            else if (change.MainQuestChangeState != null)
            {
                var mainQuestChangeState = change.MainQuestChangeState;
                MainQuestData mainQuestData = ManagerBase<QuestManager>.Instance.MainQuestData;
                // A state change is ignored unless a current main quest exists and its refId
                // equals the change's reference.
                if (mainQuestData != null && mainQuestChangeState.MainQuestRef == mainQuestData.refId)
                {
                    // Progress is recorded only while the quest is still Opened, that is, before
                    // the new state from the change is written below.
                    if (mainQuestData.state == MainQuestState.Opened)
                    {
                        int actionId;
                        // The three flags pick an action from 1 to 4. For example, Cond1 true,
                        // Cond2 true and Cond3 false gives action 3, and Cond1 false gives action
                        // 1 whatever the other two flags are.
                        if (mainQuestChangeState.Cond1)
                        {
                            if (mainQuestChangeState.Cond2)
                            {
                                actionId = mainQuestChangeState.Cond3 ? 4 : 3;
                            }
                            else
                            {
                                actionId = 2;
                            }
                        }
                        else
                        {
                            actionId = 1;
                        }

                        mainQuestData.SetCurrentAction(actionId, mainQuestChangeState.Value1,
                            mainQuestChangeState.Value2,
                            mainQuestChangeState.Value3);
                        
                        int goalCount = 0;
                        string questType;
                        int goalRefID;
                        int secondaryRefID = 0;
                        mainQuestData.GetActionData(actionId, out questType, out goalRefID, out goalCount, out secondaryRefID);
                        int current = mainQuestData.GetActionSuccessCount(actionId);
                        // The goal is met when the success count reaches or passes the goal. For
                        // example, a goal of 3 with 3 successes sets isAction. Nothing here resets
                        // isAction to false.
                        if (goalCount <= current)
                        {
                            mainQuestData.isAction = true;
                        }
                    }

                    // The previous state is kept so the action callback below fires only on a real
                    // transition.
                    var prevState = mainQuestData.state;
                    mainQuestData.state = mainQuestChangeState.State;
                    ManagerBase<QuestManager>.Instance.UpdateQuestNotification(mainQuestData);
                    
                    // OnMainQuestAction runs only when the state changed and the new state is not
                    // Closed. callByDialog is then cleared so only the first such call in the
                    // batch receives the caller's value.
                    if (mainQuestData.state != MainQuestState.Closed && prevState != mainQuestData.state)
                    {
                        ManagerBase<QuestManager>.Instance.OnMainQuestAction(mainQuestData, callByDialog);
                        callByDialog = false;
                    }
                    // The event log gets the quest's values after every matching state change,
                    // whether or not the action callback ran.
                    ManagerBase<EventLogManager>.Instance.OnMainQuestChanged(mainQuestData.refId,
                        mainQuestData.state,
                        mainQuestData.value1, mainQuestData.value2, mainQuestData.value3);
                }
            }
        }
    }

    /// <summary>
    /// Side quest version of the main quest handler. Actions are 1 or 2, and no event log entries
    /// are written.
    /// </summary>
    public static void ApplyQuestChanges(List<SideQuestChangeBase> changes, bool callByDialog = false)
    {
        if (changes == null)
        {
            return;
        }

        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.SideQuestChangeAdd != null)
            {
                var sideQuestChangeAdd = change.SideQuestChangeAdd;
                // The new side quest is flagged new before its notification is refreshed.
                SideQuestData sideQuestData = ManagerBase<QuestManager>.Instance.FillSideQuestData(
                    sideQuestChangeAdd.SideQuestRef, SideQuestState.Add);
                sideQuestData.isNew = true;
                ManagerBase<QuestManager>.Instance.UpdateQuestNotification(sideQuestData);
            }
            else if (change.SideQuestChangeState != null)
            {
                var sideQuestChangeState = change.SideQuestChangeState;
                SideQuestData sideQuestData = ManagerBase<QuestManager>.Instance.SideQuestData;
                // Only the side quest QuestManager currently holds is updated, and only when its
                // refId matches the change.
                if (sideQuestData != null && sideQuestChangeState.SideQuestRef == sideQuestData.refId)
                {
                    if (sideQuestData.state == SideQuestState.Opened)
                    {
                        // Cond1 selects action 2. The goal check below reads the same action.
                        int actionId = sideQuestChangeState.Cond1 ? 2 : 1;
                        // Only Value1 is passed, unlike the three values for main quests.
                        sideQuestData.SetCurrentAction(actionId,
                            sideQuestChangeState.Value1);
                        int goalCount = 0;
                        string questType;
                        int goalRefID;
                        int secondaryRefID = 0;
                        sideQuestData.GetActionData(actionId, out questType, out goalRefID, out goalCount, out secondaryRefID);
                        int current = sideQuestData.GetActionSuccessCount(actionId);
                        // For example, a goal of 1 with 2 successes sets isAction, since reaching
                        // or passing the goal counts.
                        if (goalCount <= current)
                        {
                            sideQuestData.isAction = true;
                        }
                    }

                    var prevState = sideQuestData.state;
                    sideQuestData.state = sideQuestChangeState.State;
                    ManagerBase<QuestManager>.Instance.UpdateQuestNotification(sideQuestData);
                    // As with main quests, the action callback needs a real state change to a
                    // state other than Closed, and callByDialog is cleared after its first use.
                    if (sideQuestData.state != SideQuestState.Closed && prevState != sideQuestData.state)
                    {
                        ManagerBase<QuestManager>.Instance.OnSideQuestAction(sideQuestData, callByDialog);
                        callByDialog = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies event quest adds, state changes, accepts and removals. Quests are found by reference
    /// through FindQuestById, so several event quests can be updated in one batch.
    /// </summary>
    public static void ApplyQuestChanges(List<EventQuestChangeBase> changes)
    {
        if (changes == null)
        {
            return;
        }

        for (var i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            EventQuestData eventQuestData;
            if (change.EventQuestChangeAdd != null)
            {
                var eventQuestChangeAdd = change.EventQuestChangeAdd;
                // FillEventQuestData also takes the NPC order. A null result skips the NPC and log
                // updates for that entry.
                eventQuestData = ManagerBase<QuestManager>.Instance.FillEventQuestData(
                    eventQuestChangeAdd.EventQuestRef, EventQuestState.Add, eventQuestChangeAdd.NpcOrder);
                if (eventQuestData != null)
                {
                    eventQuestData.isNew = true;
                    
                    // The NPC that opens the quest is switched into the "OutdoorFixed_EventQuest"
                    // agent state.
                    AgentData agentData = NTAgentHelper.GetAgent(eventQuestData.OpenNpcID);
                    ManagerBase<AgentManager>.Instance.ChangeState(agentData.agentID, "OutdoorFixed_EventQuest");
                    
                    ManagerBase<EventLogManager>.Instance.OnEventQuestChanged(eventQuestData.QuestRef.ID,
                        eventQuestData.state, eventQuestData.value1, eventQuestData.value2);
                }
            }
            else if (change.EventQuestChangeState != null)
            {
                var eventQuestChangeState = change.EventQuestChangeState;
                eventQuestData = ManagerBase<QuestManager>.Instance.FindQuestById(eventQuestChangeState.EventQuestRef);
                if (eventQuestData != null)
                {
                    // Action defaults to 1. Cond1 with Cond2 gives 3 and Cond1 alone gives 2,
                    // while Cond2 alone still gives 1.
                    int actionId = 1;
                    if (eventQuestChangeState.Cond1 && eventQuestChangeState.Cond2)
                    {
                        actionId = 3;
                    }
                    else if (eventQuestChangeState.Cond1)
                    {
                        actionId = 2;
                    }

                    eventQuestData.SetCurrentAction(actionId, eventQuestChangeState.Value1,
                        eventQuestChangeState.Value2);
                    int goalCount = 0;
                    string questType;
                    int goalRefID;
                    int secondaryRefID = 0;
                    eventQuestData.GetActionData(actionId, out questType, out goalRefID, out goalCount,
                        out secondaryRefID);
                    int current = eventQuestData.GetActionSuccessCount(actionId);
                    if (goalCount <= current)
                    {
                        eventQuestData.isAction = true;
                    }

                    // Unlike main and side quests, the state is written with no Opened check
                    // beforehand and no previous-state comparison. Every state change therefore
                    // triggers either the close or the action callback.
                    eventQuestData.state = eventQuestChangeState.State;
                    ManagerBase<QuestManager>.Instance.UpdateQuestNotification(eventQuestData);
                    if (eventQuestData.state == EventQuestState.Closed)
                    {
                        ManagerBase<QuestManager>.Instance.OnEventQuestClosed(eventQuestData);
                    }
                    else
                    {
                        ManagerBase<QuestManager>.Instance.OnEventQuestAction(eventQuestData);
                    }

                    ManagerBase<EventLogManager>.Instance.OnEventQuestChanged(eventQuestData.QuestRef.ID,
                        eventQuestData.state, eventQuestData.value1, eventQuestData.value2);
                }
            }
            else if (change.EventQuestChangeAccept != null)
            {
                var eventQuestChangeAccept = change.EventQuestChangeAccept;
                eventQuestData =
                    ManagerBase<QuestManager>.Instance.FindQuestById(eventQuestChangeAccept.EventQuestRef);
                if (eventQuestData != null)
                {
                    // Accepting forces isAction true and the Opened state whatever the quest held
                    // before, then notifies QuestManager of the accept.
                    eventQuestData.isAction = true;
                    eventQuestData.state = EventQuestState.Opened;
                    ManagerBase<QuestManager>.Instance.UpdateQuestNotification(eventQuestData);
                    ManagerBase<QuestManager>.Instance.OnEventQuestAccepted(eventQuestData);
                    ManagerBase<EventLogManager>.Instance.OnEventQuestChanged(eventQuestData.QuestRef.ID,
                        eventQuestData.state, eventQuestData.value1, eventQuestData.value2);
                }
            }
            else if (change.EventQuestChangeRemove != null)
            {
                var eventQuestChangeRemove = change.EventQuestChangeRemove;
                eventQuestData =
                    ManagerBase<QuestManager>.Instance.FindQuestById(eventQuestChangeRemove.EventQuestRef);
                if (eventQuestData != null)
                {
                    // Removal marks the quest Closed and runs the same close callback as a Closed
                    // state change, but logs it with OnEventQuestRemoved instead of
                    // OnEventQuestChanged.
                    eventQuestData.state = EventQuestState.Closed;
                    ManagerBase<QuestManager>.Instance.UpdateQuestNotification(eventQuestData);
                    ManagerBase<QuestManager>.Instance.OnEventQuestClosed(eventQuestData);
                    ManagerBase<EventLogManager>.Instance.OnEventQuestRemoved(eventQuestData.QuestRef.ID,
                        eventQuestData.state, eventQuestData.value1, eventQuestData.value2);
                }
            }
        }
    }
}

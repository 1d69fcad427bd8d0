/*
 * Owns one ranch's state and scene objects: its RanchData, a finished RanchObject or a
 * RanchConstruction scaffold, and the worker creature controllers the scaffold animates. OnLoad
 * chooses what to build from BuildState: a rising scaffold for CONSTRUCTSTART, otherwise a ranch
 * object whose resources depend on the wait and completion states. Placement moves the object to
 * its logic position, claims grid cells and shows the ranch's livestock. ChangeRanchObject, called
 * by the scaffold when its rise ends, rebuilds the scene objects. GetEmptyGridPos samples free
 * interior cells for livestock movement.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using QuavaRix.Blueprint;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class RanchController : OutdoorGridObjectController
{
    /// <summary>
    /// Current ranch record; SetData replaces it when RanchManager reuses this controller.
    /// </summary>
    RanchData lData;
    RanchObject ranchObject;

    /// <summary>
    /// Present only while the CONSTRUCTSTART scaffold exists; GetGameObject falls back to it.
    /// </summary>
    RanchConstruction ranchConstruction;
    /// <summary>
    /// Worker controllers shared with RanchConstruction through GetLemurs; filled by
    /// CreateCreatureCtrl and emptied by RemoveCreatureCtrl.
    /// </summary>
    List<CreatureController> lemurs = new List<CreatureController>();

    public RanchController(RanchData ranchData)
    {
        // The instance id and the logic position data both come from the ranch record; the size
        // and pivot from its blueprint drive grid occupancy.
        instanceID = new InstanceID(IdentifierType.Ranch, ranchData.RanchID);
        pData = new PosLogicData(true, ranchData.GridPos, ranchData.Direction);
        pData.SetSizeOffset(ranchData.RanchRef.Area, ranchData.RanchRef.PivotOffset);
        lData = ranchData;
    }

    public void SetInstanceID(long ranchID)
    {
        // Also patches the Identity on an existing ranch object, so scene lookups match the new
        // id. This is used when RanchManager re-keys the entry stored under id 0.
        instanceID.id = ranchID;
        if (ranchObject != null)
        {
            Identity i = ranchObject.GetComponent<Identity>();
            if (i != null) i.instanceID.id = ranchID;
        }
    }

    public void SetData(RanchData lData)
    {
        this.lData = lData;
    }

    public RanchData GetData()
    {
        return lData;
    }

    public GameObject GetGameObject()
    {
        // The finished object takes priority over the scaffold; null when neither is loaded.
        if (ranchObject != null) return ranchObject.gameObject;
        if (ranchConstruction != null) return ranchConstruction.gameObject;
        return null;
    }

    protected override void OnLoad()
    {
        // Only ranches with a non-zero id are registered with the prop data and trigger a
        // livestock refresh.
        if (lData.RanchID != 0)
        {
            ManagerBase<DataManager>.Instance.GetPropManage().AddRanch(lData.RanchRef);
            ManagerBase<DataManager>.Instance.GetPropManage().RefreshLivestockData();
        }

        if (lData.BuildState == RanchBuildState.CONSTRUCTSTART)
        {
            // The scaffold prefab is chosen by ranch size through ResouceNameCheck and is parented
            // under the outdoor prop group.
            var constructObj = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.RanchRef.Area), GameManager.Scene.OutdoorPropGroup.transform);
            ranchConstruction = GOHelper.GetComponent<RanchConstruction>(constructObj);

            // Workers must exist before StartDirecting, because the rise coroutine reads them
            // through RanchManager.
            CreateCreatureCtrl(false);

            // physics
            var altitude = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pData.GetLogicPos(), LayerDef.maskForGround);
            ranchConstruction.isOutdoor = pData.IsOutdoor;
            ranchConstruction.SetPosition(pData.GetLogicPos());
            // The scaffold height comes from a ground raycast at the logic position, and gravity
            // is off so the height stays put.
            ranchConstruction.SetHeight(altitude);
            ranchConstruction.SetDirection(pData.Direction);
            ranchConstruction.useGravity = false;
            ranchConstruction.ForceUpdatePhysics();

            // SetCtrlInfo has to come before StartDirecting, so the scaffold can find this
            // controller again by ranch id.
            ranchConstruction.SetCtrlInfo(300000, lData.RanchID);
            ranchConstruction.StartDirecting(lData.RanchRef.Area);
        }
        else
        {
            var ranchObj = ResourceHelper.CreateRanch(-1, -1, "+Ranch", GameManager.Scene.OutdoorPropGroup.transform);
            ranchObject = GOHelper.GetComponent<RanchObject>(ranchObj);

            if (lData.BuildState == RanchBuildState.NONE || lData.BuildState == RanchBuildState.FIRSTPLACE)
            {
                // regular output
                if (lData.IsWaitForBuild())
                {
                    CreateCreatureCtrl(false);
                    ranchObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.RanchRef.Area), lData.RanchID, true);
                    ranchObject.SetRanchStatus(lData.BuildAt);
                }
                else if (lData.IsWaitForBuildComplete())
                {
                    RemoveCreatureCtrl();
                    // Build time has passed but the build isn't finished: the "_Done" scaffold is
                    // shown and the workers are released.
                    ranchObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.RanchRef.Area) + "_Done", lData.RanchID, true);
                }
                else
                {
                    RemoveCreatureCtrl();
                    ranchObject.SetResourceInfo(lData.RanchRef.BundleNumber, lData.RanchRef.ID, lData.RanchRef.Exterior, lData.RanchID);
                }
            }
            else if (lData.BuildState == RanchBuildState.COMPLETEAUTO)
            {
                RemoveCreatureCtrl();
                // Auto-completed: the done scaffold is the main resource with a plain scaffold
                // construction added, and no workers.
                ranchObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.RanchRef.Area) + "_Done", lData.RanchID, true);
                ranchObject.AddConstruction(0, ResouceNameCheck(lData.RanchRef.Area));
            }
            else if (lData.BuildState == RanchBuildState.COMPLETECLICKED)
            {
                // show only done ranch
                RemoveCreatureCtrl();
                // Shows the real exterior plus a "_Done" construction overlay.
                ranchObject.SetResourceInfo(lData.RanchRef.BundleNumber, lData.RanchRef.ID, lData.RanchRef.Exterior, lData.RanchID);
                ranchObject.AddConstruction(0, ResouceNameCheck(lData.RanchRef.Area) + "_Done");
            }
            else if (lData.BuildState == RanchBuildState.COMPLETENOW)
            {
                // backward compatibility
                RemoveCreatureCtrl();
                ranchObject.SetResourceInfo(lData.RanchRef.BundleNumber, lData.RanchRef.ID, lData.RanchRef.Exterior, lData.RanchID);
                ranchObject.AddConstruction(0, ResouceNameCheck(lData.RanchRef.Area));
            }

            // identity
            Identity identity = GOHelper.GetComponent<Identity>(ranchObject.gameObject);
            // Only the finished ranch object gets an Identity; the scaffold branch sets none.
            identity.instanceID = this.instanceID;
            identity.refID = lData.RanchRef.ID;
        }

        Loaded = true;
    }


    protected override void OnFree()
    {
        if (ranchConstruction != null)
        {
            // The scaffold's GameObject is destroyed along with the component, so a ranch freed
            // before its rise ends leaves no scaffold behind.
            GameObject.Destroy(ranchConstruction.gameObject);
            ranchConstruction = null;
        }

        if (ranchObject != null)
        {
            // The object's resources are freed before its GameObject is destroyed.
            ranchObject.OnFreeResource();
            GameObject.Destroy(ranchObject.gameObject);
            ranchObject = null;
        }

        Loaded = false;
    }

    protected override void OnPlace()
    {
        // Position is settled before the object is shown, so it never appears at a stale spot.
        UpdatePhysics(false);

        if (ranchObject != null) ranchObject.gameObject.SetActive(true);
        // Grid cells are claimed once per placement, and not for an id of 0, the key
        // RanchManager.CreateController reuses for a pending ranch.
        if (instanceID.id != 0 && !Placed)
        {
            // set grid occupants
            OnSetGridOccupant();
            Placed = true;
        }

        // set view for livestocks in self ranches
        SetLiveStockView(true);
    }

    protected override void OnUnplace()
    {
        if (ranchObject != null) ranchObject.gameObject.SetActive(false);
        // Cells are released only if this controller claimed them; the livestock stay as they are.
        if (Placed)
        {
            // unset grid occupants
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        // Only the finished object is moved here; the scaffold positions itself in OnLoad.
        if (ranchObject == null)
        {
            return;
        }

        // Skips the update when the loaded scene's outdoor flag differs from this ranch's.
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
        {
            return;
        }

        Vector2 p = pData.GetLogicPos();
        ranchObject.isOutdoor = pData.IsOutdoor;

        if (floatingInPlaceMode)
        {
            float g = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, p, LayerDef.maskForGround);
            ranchObject.SetPosition(pData.PlacePos);
            // In place mode the object hovers 0.5 above the ground at PlacePos. The height is
            // floored at -1, so a ground hit at -3 gives -0.5 here and -1 in the normal branch.
            ranchObject.SetHeight(Mathf.Max(g, -1f) + 0.5f);
            ranchObject.useGravity = false;
        }
        else
        {
            float g = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, p, LayerDef.maskForGround);
            ranchObject.SetPosition(p);
            ranchObject.SetHeight(Mathf.Max(g, -1f));
            ranchObject.useGravity = false;
        }

        ranchObject.SetDirection(pData.Direction);
        ranchObject.ForceUpdatePhysics();
    }


    /// <summary>
    /// Releases the object's cells first, then the grid system's; OnSetGridOccupant claims them in
    /// the reverse order.
    /// </summary>
    protected override void OnUnsetGridOccupant()
    {
        if (ranchObject != null)
        {
            ranchObject.UnsetGridOccupied();
        }

        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Ranch);
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Ranch);

        if (ranchObject != null)
        {
            ranchObject.SetGridOccupied();
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn)
    {
        if (ranchObject != null)
        {
            ranchObject.SetOverlayRenderMode(overlayOn);
        }
    }

    private void SetLiveStockView(bool active)
    {
        // Null or empty livestock lists leave nothing to show or hide.
        if (lData.Livestocks == null || lData.Livestocks.Count == 0) return;
        foreach (short l in lData.Livestocks)
        {
            // Livestock controllers are keyed by ranch id plus livestock id; ids without a
            // controller are skipped.
            LivestockController lCtrl = ManagerBase<LivestockManager>.Instance.FindController((int)lData.RanchID, l);
            if (lCtrl != null)
            {
                if (active) lCtrl.SetPlace();
                else lCtrl.SetUnPlace();
            }
        }
    }


    public void HideLivestocks()
    {
        SetLiveStockView(false);
    }

    public void ShowLivestocks()
    {
        SetLiveStockView(true);
    }

    public void CompleteConstruction()
    {
        // The ranch is always despawned, but it is spawned and the completion sound played only if
        // the current scene matches its outdoor flag.
        Despawn();
        if (ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor)
        {
            Spawn();

            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, GetGameObject());
        }
    }

    /// <summary>
    /// Change the ranchObject to done_construct 
    /// </summary>
    public void ChangeRanchObject()
    {
        // Checks whether the outdoor placement-select UI is open and targets this ranch.
        var isOnSelecting = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect != null;
        bool refreshSelectVisual = isOnSelecting && (ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect).GetTargetCtrl() != null
                                                 && (ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect).GetTargetCtrl().ID.id == this.instanceID.id;
        if (refreshSelectVisual)
        {
            // When that UI targets this ranch, OnFree and OnLoad rebuild the objects directly, and
            // the new ranchObject transform is passed to the UI. Otherwise a normal Despawn and
            // Spawn is done.
            OnFree();
            OnLoad();
            (ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect).ChangeCompleteTarget(ranchObject.transform);
        }
        else
        {
            Despawn();
            Spawn();
        }

        GameObject gObject = GetGameObject();
        // The sound plays only when an object exists and the ranch state is Normal.
        if (gObject != null && lData.RanchState == RanchState.Normal)
        {
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, gObject);
        }
    }

    public Vector2 GetEmptyGridPos(InstanceID target)
    {
        // Convenience form with no line-of-walk check, so currentPos is not used.
        return GetEmptyGridPos(target, false, Vector2.zero);
    }

    /// <summary>
    /// Get the empty grid position in ranch
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public Vector2 GetEmptyGridPos(InstanceID target, bool checkLineOfWalk, Vector2 currentPos)
    {
        // Builds the ranch's grid rectangle from position, direction, area and pivot offset.
        GridRect ranchRec = MathFunctions.GetGridRectBySize(lData.GridPos.gridX, lData.GridPos.gridY, lData.Direction, lData.RanchRef.Area, lData.RanchRef.PivotOffset);
        // The number of attempts is capped at the rectangle's width times its height; a 6x6 rect
        // allows 36 tries.
        int maximumRandom = Mathf.Abs(ranchRec.xMin - ranchRec.xMax) * Mathf.Abs(ranchRec.yMin - ranchRec.yMax);
        int currentCount = 0;

        bool randomNext = false;
        Vector2 emptyPoint;

        GridPos currentGridPos = MathFunctions.GetGridPosByLogicPos(currentPos);
        do
        {
            randomNext = false;
            currentCount++;
            // The int Random.Range excludes the top value, and the bottom is raised by 1. For xMin
            // 0 and xMax 6, x is drawn from 1 to 5, leaving out the edge row and column.
            emptyPoint = new Vector2(Random.Range(ranchRec.xMin + 1, ranchRec.xMax), Random.Range(ranchRec.yMin + 1, ranchRec.yMax));
            GridPos gridPos = MathFunctions.GetGridPosByLogicPos(emptyPoint);

            // Cells that cannot be walked on are rejected.
            if (!ManagerBase<GridSystem>.Instance.IsWalkable(true, gridPos.gridX, gridPos.gridY))
            {
                randomNext = true;
                continue;
            }


            // When requested, a cell is rejected unless a straight walkable line runs from
            // currentPos to it.
            if (checkLineOfWalk && !ManagerBase<GridSystem>.Instance.IsLineOfWalk(true, currentGridPos.gridX, currentGridPos.gridY, gridPos.gridX, gridPos.gridY))
            {
                randomNext = true;
                continue;
            }


            for (int i = 0; i < lData.Livestocks.Count; i++)
            {
                short livestockID = lData.Livestocks[i];
                // The asking livestock's own cells don't count as taken.
                if (target.id == livestockID) continue;

                LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController((int)lData.RanchID, livestockID);
                if (livestockCtrl == null) continue;

                GameObject livestockObj = livestockCtrl.GetGameObject();
                if (livestockObj == null) continue;

                PhysicalObject livestockPhysObj = livestockObj.GetComponent<PhysicalObject>();
                // A cell is taken if another livestock stands on it or is heading to it.
                if (gridPos.Equals(livestockPhysObj.CurrentGridPos) ||
                    gridPos.Equals(MathFunctions.GetGridPosByLogicPos(livestockPhysObj.targetPosition)))
                {
                    randomNext = true;
                    break;
                }
            }

        } while (randomNext && currentCount < maximumRandom);

        return emptyPoint;
    }

    public void EnsureModelLoaded()
    {
        if (ranchObject != null)
        {
            // Forces the delayed-loading trait to load the model at once.
            ranchObject.GetComponent<TraitDelayLoading>().LoadImmediately();
        }
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (ranchObject != null)
        {
            ranchObject.ApplyLuminance(pointLightValue, glowValue);
        }
    }

    private string ResouceNameCheck(GrSize areaSize)
    {
        // Uses the shorter side: an 8x10 ranch gets the 8b8 scaffold, and a 6x10 ranch gets the
        // 6b6 one.
        int minSize = Mathf.Min((int)areaSize.Width, (int)areaSize.Height);
        return minSize >= 8 ? "UnderConstruction_8b8" : "UnderConstruction_6b6";
    }

    public List<CreatureController> GetLemurs()
    {
        return lemurs;
    }

    public void CreateCreatureCtrl(bool forceSpawn = false)
    {
        // Never adds workers to a non-empty list, so repeated loads keep the same workers.
        if (lemurs != null && lemurs.Count > 0) return;

        // The int Random.Range with bounds 2 and 4 yields 2 or 3 workers.
        var maxCount = Random.Range(2, 4);
        for (var i = 0; i < maxCount; i++)
        {
            var lemur = ManagerBase<CreatureManager>.Instance.CreateController();
            lemurs.Add(lemur);
        }

        // if ranch construction in loaded state, spawn it
        if (forceSpawn && ranchObject != null)
        {
            ranchObject.SpawnLemurs();
        }
    }

    public void RemoveCreatureCtrl()
    {
        for (var i = 0; i < lemurs.Count; i++)
        {
            // Each worker is destroyed through CreatureManager before the list is cleared, so none
            // stay registered.
            ManagerBase<CreatureManager>.Instance.DestroyController(lemurs[i].ID);
        }

        lemurs.Clear();
    }
}

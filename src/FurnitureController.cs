/*
 * Manages one furniture item: it creates a prop object under the indoor prop group, positions it
 * from the grid position, direction, size and pivot held in pData, and records its footprint in
 * the indoor grid. Spawn loads then places; Despawn unplaces, clears the grid footprint and frees;
 * Relocate unplaces, moves and places again. The Placed flag keeps the footprint from being
 * written twice, and indoor grid calls are skipped whenever DataManager reports an outdoor scene.
 * FindLoadedCtrls reports the non-floating furniture within a digging item's footprint that sits
 * higher than it.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;

public class FurnitureController : GridObjectController
{
    private FurnitureObject furnitureObject;
    private FurnitureData lData;

    public FurnitureController(FurnitureData furnitureData)
    {
        instanceID = furnitureData.FurnitureID;
        lData = furnitureData;

        // Size comes from the blueprint Area, cast to short, together with its pivot offset; the
        // grid footprint rectangle is later derived from these plus position and direction.
        pData = new PosLogicData(
                false, 
                furnitureData.GridPos, 
                furnitureData.Direction);

        pData.SetSizeOffset(
            new GrSize() {
                Width = (short)furnitureData.FurnitureRef.Area.X,
                Height = (short)furnitureData.FurnitureRef.Area.Y
            },
            furnitureData.FurnitureRef.PivotOffset);

        Spawn();
    }

    /// <summary>
    /// Keeps the controller id and the object's Identity in step; furnitureObject must already
    /// exist, as it is used without a null check.
    /// </summary>
    public void SetInstanceID(InstanceID furnitureId)
    {
        instanceID = furnitureId;
        Identity id = furnitureObject.GetComponent<Identity>();
        if (id != null)
        {
            id.instanceID = furnitureId;
        }
    }

    /// <summary>
    /// Replaces the data only; position and grid footprint stay as they were, so callers relocate
    /// separately.
    /// </summary>
    public void SetData(FurnitureData lData)
    {
        this.lData = lData;            
    }

    public FurnitureData GetData()
    {
        return lData;
    }

    public GameObject GetGameObject()
    {
        return furnitureObject != null ? furnitureObject.gameObject : null;
    }

    public FurnitureObject GetObject()
    {
        return furnitureObject;
    }

    public void Spawn()
    {
        OnLoad();
        OnPlace();
    }

    public void Despawn()
    {
        OnUnplace();
        RemoveIndoorPlaceGrid();
        OnFree();
    }

    public void Relocate(GridPos localGridPos)
    {
        OnUnplace();
        pData.SetGridPos(localGridPos);
        OnPlace();
    }

    /// <summary>
    /// In floating place mode the object goes to pData.PlacePos instead of the logic position; in
    /// both cases gravity is turned off, the height is set explicitly, and physics is refreshed
    /// once with the new direction.
    /// </summary>
    public void UpdatePlacePhysics(bool floatingInPlaceMode, float floatingHeight)
    {
        if (furnitureObject == null)
        {
            return;
        }

        Vector2 logicPos = pData.GetLogicPos();
        furnitureObject.isOutdoor = pData.IsOutdoor;
        if (floatingInPlaceMode)
        {
            furnitureObject.SetPosition(pData.PlacePos);
        }
        else
        {
            furnitureObject.SetPosition(logicPos);
        }
        furnitureObject.SetHeight(floatingHeight);
        furnitureObject.useGravity = false;

        furnitureObject.SetDirection(pData.Direction);

        furnitureObject.ForceUpdatePhysics();
    }

    public void SetIndoorPlaceGrid()
    {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            if (furnitureObject != null)
            {
                furnitureObject.SetGridOccupied();
            }

            // The footprint rectangle is rebuilt from grid position, direction, size and pivot,
            // and registered under this furniture's id with its object height, place height and
            // placement type.
            GridRect gridRect = MathFunctions.GetGridRectBySize(pData.GridPos.gridX, pData.GridPos.gridY, pData.Direction, pData.AreaSize, pData.PivotOffset.ToUnityVector2());
            ManagerBase<GridSystem>.Instance.SetIndoorPlaceGridAttr(lData.FurnitureID, gridRect, lData.ObjHeight, lData.PlaceHeight, lData.FurnitureRef.Placement);
        }
    }

    public void RemoveIndoorPlaceGrid()
    {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            if (furnitureObject != null)
            {
                furnitureObject.UnsetGridOccupied();
            }

            // The rectangle is rebuilt from the current pData, so removal has to happen before
            // pData changes in order to clear the same area that was registered.
            GridRect gridRect = MathFunctions.GetGridRectBySize(pData.GridPos.gridX, pData.GridPos.gridY, pData.Direction, pData.AreaSize, pData.PivotOffset.ToUnityVector2());
            ManagerBase<GridSystem>.Instance.RemoveIndoorPlaceGridAttr(lData.FurnitureID, gridRect, lData.ObjHeight, lData.PlaceHeight, lData.FurnitureRef.Placement);
        }
    }

    /// <summary>
    /// Only DIGGING furniture can carry others; for any other placement the list comes back empty.
    /// </summary>
    public List<FurnitureController> FindLoadedCtrls()
    {
        List<FurnitureController> loadedList = new List<FurnitureController>();

        if (lData.FurnitureRef.Placement != (int)FurniturePlacement.DIGGING)
        {
            return loadedList;
        }

        GridRect gridRect = MathFunctions.GetGridRectBySize(pData.GridPos.gridX, pData.GridPos.gridY, pData.Direction, pData.AreaSize, pData.PivotOffset.ToUnityVector2());
        List<GridIndoorPlace> targetGrids = ManagerBase<GridSystem>.Instance.FindIncludeGrids(gridRect);
        // Each grid cell in the footprint can hold several props; this item itself, duplicates,
        // floating items and anything not higher than this item are skipped. With this item at
        // PlaceHeight 0, a vase at PlaceHeight 1 is collected while a rug at 0 is not.
        for (int g = 0; g < targetGrids.Count; ++g)
        {
            for (int t = 0; t < targetGrids[g].gridObjAttibute.Count; ++t)
            {
                FurnitureController previewCtrl = ManagerBase<FurnitureManager>.Instance.FindController(targetGrids[g].gridObjAttibute[t].propId);
                if (targetGrids[g].gridObjAttibute[t].propId == lData.FurnitureID)
                {
                    continue;
                }
                if (loadedList.Contains(previewCtrl))
                {
                    continue;
                }
                if (previewCtrl.GetData().FurnitureRef.Placement == (int)FurniturePlacement.FLOATING ||
                    previewCtrl.GetData().FurnitureRef.Placement == (int)FurniturePlacement.FLOATING2)
                {
                    continue;
                }
                if (previewCtrl.GetData().PlaceHeight <= lData.PlaceHeight)
                {
                    continue;
                }
                loadedList.Add(previewCtrl);
            }
        }

        return loadedList;
    }

    /// <summary>
    /// True when PlaceHeight is above zero; FurnitureManager skips such items when searching for
    /// action points.
    /// </summary>
    public bool IsLoadedCtrlMyself()
    {
        if (lData.PlaceHeight > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates the generic prop object and stores the blueprint bundle, id and name on it; the
    /// model itself is created later by FurnitureObject when it loads its resource.
    /// </summary>
    private void OnLoad()
    {
        var go = ResourceHelper.CreateFurniture(-1, 0, "+Prop", GameManager.Scene.IndoorPropGroup.transform);
        this.furnitureObject = GOHelper.GetComponent<FurnitureObject>(go);
        this.furnitureObject.SetResourceInfo(this.lData.FurnitureRef.BundleNumber, this.lData.FurnitureRef.ID, this.lData.FurnitureRef.Name);
        Identity id = GOHelper.GetComponent<Identity>(go);
        id.instanceID = this.instanceID;
        id.refID = this.lData.FurnitureRef.ID;

        this.Loaded = true;
    }

    /// <summary>
    /// The model is released through OnFreeResource before the object is destroyed, and the field
    /// is nulled so later calls see no object.
    /// </summary>
    private void OnFree()
    {
        if (furnitureObject != null)
        {
            furnitureObject.OnFreeResource();
            GameObject.Destroy(furnitureObject.gameObject);
            furnitureObject = null;
        }

        Loaded = false;
    }

    /// <summary>
    /// Forces the delayed model load now, so callers can read components on the model.
    /// </summary>
    public void EnsureModelLoaded()
    {
        if (furnitureObject == null)
        {
            return;
        }

        furnitureObject.GetComponent<TraitDelayLoading>().LoadImmediately();
    }

    private void OnPlace()
    {
        this.UpdatePlacePhysics(false, this.lData.PlaceHeight);

        if (this.furnitureObject != null)
        {
            this.furnitureObject.gameObject.SetActive(true);
        }

        // OnPlace never writes the grid for an id of 0, and the Placed flag stops the footprint
        // from being registered twice.
        if (this.instanceID.id != 0 && !this.Placed)
        {
            this.Placed = true;
            this.SetIndoorPlaceGrid();
        }
    }

    private void OnUnplace()
    {
        if (this.furnitureObject != null)
        {
            this.furnitureObject.gameObject.SetActive(false);
        }

        if (this.Placed)
        {
            this.Placed = false;
        }
    }

    /// <summary>
    /// Only the prop object is switched; with no object there is nothing to render.
    /// </summary>
    protected override void OnChangeOverlayRenderMode(bool overlayOn)
    {
        if (furnitureObject != null)
        {
            this.furnitureObject.SetOverlayRenderMode(overlayOn);
        }
    }
}

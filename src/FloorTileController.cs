/*
 * Wraps one yard floor tile, fence or waterway record as a grid object that spawns its own scene
 * instance and claims grid cells. The constructor builds south-facing position data from the
 * record's grid position, area and pivot, then calls Spawn. The base class then drives OnLoad to
 * build the instance, OnPlace and OnUnplace to show or hide it and take or release occupancy, and
 * OnFree to destroy it. SetFloorAttr picks the prefab child mesh and rotation from neighbouring
 * cells of the same kind, so it only has an effect once OnLoad has created floorTileObject.
 */
using ArtifactData = QuavaRix.ArtifactData;
using UnityEngine;
using QuavaRix.Blueprint;
using GrSize = QuavaRix.GrSize;

/**
 * 마당의 바닥 타일, 펜스, 수로 데이터 클래스
 */

public class FloorTileController : OutdoorGridObjectController {

    /// <summary>
    /// Record being shown; SetData replaces it without touching the position data or the instance.
    /// </summary>
    private ArtifactData lData;
    /// <summary>
    /// Source prefab: its first child is cloned in OnLoad, and its children named by a two-digit
    /// index supply the neighbour-dependent meshes.
    /// </summary>
    private GameObject prefab;
    /// <summary>
    /// Created in OnLoad and cleared in OnFree; each method that touches the instance checks it for
    /// null first.
    /// </summary>
    private FloorTileObject floorTileObject;

    public FloorTileController(ArtifactData floorTileData, GameObject prefab) {
        instanceID = new InstanceID(IdentifierType.FieldDeco, floorTileData.ArtifactID);
        lData = floorTileData;
        this.prefab = prefab;
        pData = new PosLogicData(true, floorTileData.GridPos, Direction.South);
        pData.SetSizeOffset(new GrSize { Width = (short)floorTileData.ArtifactRef.Area.X, Height = (short)floorTileData.ArtifactRef.Area.Y }, floorTileData.ArtifactRef.PivotOffset);
        Spawn();
    }

    /// <summary>
    /// Asks GridSystem for a shape index from neighbouring cells of the same kind, starting at
    /// index 0 facing south and letting it rewrite the direction through ref. The index is
    /// formatted as two digits to find the prefab child, so 7 looks up "07", and that child's mesh
    /// replaces the instance mesh. A type outside the three keeps index 0, and FloorTileObject
    /// ignores index 0, so nothing changes.
    /// </summary>
    public void SetFloorAttr() {
        Direction dir = Direction.South;
        int floorIndex = 0;
        if(lData.ArtifactRef.Type == ArtifactType.FloorTile) {
            floorIndex = GridSystem.Instance.CheckNearFloorGrid(true, pData.GridPos.gridX, pData.GridPos.gridY, ref dir, (short)lData.ArtifactRef.Area.X);
        }
        else if(lData.ArtifactRef.Type == ArtifactType.Fence) {
            floorIndex = GridSystem.Instance.CheckNearFenceGrid(true, pData.GridPos.gridX, pData.GridPos.gridY, ref dir, (short)lData.ArtifactRef.Area.X);
        }
        else if(lData.ArtifactRef.Type == ArtifactType.Waterway) {
            floorIndex = GridSystem.Instance.CheckNearWaterGrid(true, pData.GridPos.gridX, pData.GridPos.gridY, ref dir, (short)lData.ArtifactRef.Area.X);
        }
        if(floorTileObject != null) {
            Transform child = prefab.transform.Find(floorIndex.ToString("D2"));
            if(child != null) {
                // Waterways carry a second mesh on the child's own first child, which goes onto
                // the instance's first child.
                if(lData.ArtifactRef.Type == ArtifactType.Waterway) {
                    // prefab 설정을 따라가므로 설정 없을 경우 에러 남
                    Transform tf = child.GetChild(0);
                    Mesh childMesh = tf != null ? tf.GetComponent<MeshFilter>().sharedMesh : null;
                    floorTileObject.SetFloorIndexChild(floorIndex, dir, child.GetComponent<MeshFilter>().sharedMesh, childMesh);
                }
                else
                    floorTileObject.SetFloorIndex(floorIndex, dir, child.GetComponent<MeshFilter>().sharedMesh);
            }
        }
    }

    /// <summary>
    /// Updates both this controller's ID and the one on the instance's Identity component.
    /// </summary>
    public void SetInstanceID(long id) {
        instanceID.id = id;
        if(floorTileObject != null) {
            Identity identity = floorTileObject.GetComponent<Identity>();
            if(identity != null) {
                identity.instanceID.id = id;
            }
        }
    }

    public void SetData(ArtifactData lData) {
        this.lData = lData;
    }

    public ArtifactData GetData() {
        return lData;
    }

    public GameObject GetGameObject() {
        return floorTileObject != null ? floorTileObject.gameObject : null;
    }

    /// <summary>
    /// Clones the prefab's first child under the outdoor prop group and names it by type; any other
    /// type throws. The clone gets touch, tile and Identity components and a collider that is a
    /// unit cube for fences and a 0.2-high slab otherwise.
    /// </summary>
    protected override void OnLoad() {
        GameObject obj = prefab.transform.GetChild(0).gameObject;
        GameObject o = GameObject.Instantiate(obj, GameManager.Scene.OutdoorPropGroup.transform);
        switch(lData.ArtifactRef.Type) {
            case ArtifactType.FloorTile:
                o.name = "+FT";
                break;
            case ArtifactType.Fence:
                o.name = "+FC";
                break;
            case ArtifactType.Waterway:
                o.name = "+FW";
                break;
            default:
                throw new System.Exception("Unknown artifact type");
        }
        o.AddComponent<TraitTouchable>();
        floorTileObject = o.AddComponent<FloorTileObject>();

        Identity identity = o.AddComponent<Identity>();
        identity.instanceID = instanceID;
        identity.refID = lData.ArtifactRef.ID;

        BoxCollider col = o.AddComponent<BoxCollider>();
        col.size = lData.ArtifactRef.Type == ArtifactType.Fence ? Vector3.one : new Vector3(1f, 0.2f, 1f);
        o.layer = LayerDef.touchable;

        Loaded = true;
    }

    protected override void OnFree() {
        if(floorTileObject != null) {
            GameObject.Destroy(floorTileObject.gameObject);
            floorTileObject = null;
        }

        Loaded = false;
    }

    /// <summary>
    /// Positions and shows the instance, then claims grid cells once and only for a nonzero ID;
    /// with ID 0, Placed stays false so a later place can still claim them. Fences recompute their
    /// shape on every place.
    /// </summary>
    protected override void OnPlace() {
        UpdatePhysics();

        if(floorTileObject != null) {
            floorTileObject.gameObject.SetActive(true);
        }
        if(instanceID.id != 0 && !Placed) {
            OnSetGridOccupant();
            Placed = true;
        }

        if(lData.ArtifactRef.Type == ArtifactType.Fence) {
            SetFloorAttr();
        }
    }

    /// <summary>
    /// Releases cells only when OnPlace had claimed them.
    /// </summary>
    protected override void OnUnplace() {
        if(floorTileObject != null) {
            floorTileObject.gameObject.SetActive(false);
        }

        if(Placed) {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    /// <summary>
    /// Does nothing without an instance or when the current scene's indoor or outdoor state differs
    /// from this object's. The raycast ground height is clamped to no lower than -1. When floating,
    /// the instance sits at PlacePos 0.5 above that height, so a hit at -3 gives -0.5. Otherwise it
    /// sits on the ground at the logic position.
    /// </summary>
    public override void UpdatePhysics(bool floatingInPlaceMode = false) {
        if(floorTileObject == null)
            return;
        if(DataManager.Instance.IsOutdoor() != pData.IsOutdoor) {
            return;
        }
        Vector2 pos = pData.GetLogicPos();
        floorTileObject.isOutdoor = pData.IsOutdoor;
        if(floatingInPlaceMode) {
            float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pos, LayerDef.maskForGround);
            floorTileObject.SetPosition(pData.PlacePos);
            floorTileObject.SetHeight(Mathf.Max(raycastHeight, -1f) + 0.5f);
            floorTileObject.useGravity = false;
        }
        else {
            float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pos, LayerDef.maskForGround);
            floorTileObject.SetPosition(pos);
            floorTileObject.SetHeight(Mathf.Max(raycastHeight, -1f));
            floorTileObject.useGravity = false;
        }
        floorTileObject.SetDirection(pData.Direction);
        floorTileObject.ForceUpdatePhysics();
    }

    /// <summary>
    /// Releases the area under the occupant flag matching the artifact type; unlike setting, it
    /// does not check the ID.
    /// </summary>
    protected override void OnUnsetGridOccupant() {
        switch(lData.ArtifactRef.Type) {
            case ArtifactType.FloorTile:
                GridSystem.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.FloorTile);
                break;
            case ArtifactType.Fence:
                GridSystem.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Fence);
                break;
            case ArtifactType.Waterway:
                GridSystem.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.WaterWay);
                break;
        }
    }

    /// <summary>
    /// Claims the area from grid position, direction, size and pivot under the type's occupant
    /// flag; ID 0 claims nothing.
    /// </summary>
    protected override void OnSetGridOccupant() {
        if(instanceID.id == 0)
            return;
        switch(lData.ArtifactRef.Type) {
            case ArtifactType.FloorTile:
                GridSystem.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.FloorTile);
                break;
            case ArtifactType.Fence:
                GridSystem.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Fence);
                break;
            case ArtifactType.Waterway:
                GridSystem.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.WaterWay);
                break;
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn) {
        if(floorTileObject != null) {
            floorTileObject.SetOverlayRenderMode(overlayOn);
        }
    }
}

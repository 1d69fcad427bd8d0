/*
 * Wraps a name plate record as a grid object whose scene instance is a container that loads its
 * model later. The constructor builds position data from the record's grid position, direction,
 * area and pivot, then spawns. The base class then calls OnLoad, OnPlace, OnUnplace and OnFree.
 * Occupancy is claimed in two parts: the area rectangle under the Prop flag here, and the model's
 * own grid cells through NamePlateObject.
 */
using NamePlateData = QuavaRix.NamePlateData;
using UnityEngine;
using QuavaRix.Blueprint;
using GrSize = QuavaRix.GrSize;

/**
 * 팻말 데이터 클래스
 */

public class NamePlateController : OutdoorGridObjectController {

    private NamePlateData lData;
    private NamePlateObject namePlateObject;

    public NamePlateController(NamePlateData namePlateData) {
        instanceID = new InstanceID(IdentifierType.NamePlate, namePlateData.ArtifactID);
        lData = namePlateData;
        pData = new PosLogicData(true, namePlateData.GridPos, namePlateData.Direction);
        pData.SetSizeOffset(new GrSize { Width = (short)namePlateData.ArtifactRef.Area.X, Height = (short)namePlateData.ArtifactRef.Area.Y }, namePlateData.ArtifactRef.PivotOffset);
        Spawn();
    }

    public void SetInstanceID(long id) {
        instanceID.id = id;
        if(namePlateObject != null) {
            Identity identity = namePlateObject.GetComponent<Identity>();
            if(identity != null) {
                identity.instanceID.id = id;
            }
        }
    }

    public void SetData(NamePlateData lData) {
        this.lData = lData;
    }

    public NamePlateData GetData() {
        return lData;
    }

    public GameObject GetGameObject() {
        return namePlateObject != null ? namePlateObject.gameObject : null;
    }

    public NamePlateObject GetObject() {
        return namePlateObject;
    }

    /// <summary>
    /// Skips when the scene's indoor or outdoor state differs. Height follows the same rule as
    /// floor tiles: the ground raycast is clamped at -1, plus 0.5 when floating at PlacePos.
    /// </summary>
    public override void UpdatePhysics(bool floatingInPlaceMode = false) {
        if(DataManager.Instance.IsOutdoor() != pData.IsOutdoor) {
            return;
        }
        if(namePlateObject != null) {
            Vector2 pos = pData.GetLogicPos();
            namePlateObject.isOutdoor = pData.IsOutdoor;
            if(floatingInPlaceMode) {
                float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pos, LayerDef.maskForGround);
                namePlateObject.SetPosition(pData.PlacePos);
                namePlateObject.SetHeight(Mathf.Max(raycastHeight, -1f) + 0.5f);
                namePlateObject.useGravity = false;
            }
            else {
                float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pos, LayerDef.maskForGround);
                namePlateObject.SetPosition(pos);
                namePlateObject.SetHeight(Mathf.Max(raycastHeight, -1f));
                namePlateObject.useGravity = false;
            }
            namePlateObject.SetDirection(pData.Direction);
            namePlateObject.ForceUpdatePhysics();
        }
    }
    /// <summary>
    /// Pushes the record's description to the instance, which keeps it until the model exists.
    /// </summary>
    public void UpdateDesc() {
        if(namePlateObject != null) {
            namePlateObject.SetDescText(lData.NamePlateDesc);
        }
    }

    /// <summary>
    /// Expects the instance to exist; releases the model's grid cells and the Prop rectangle.
    /// </summary>
    protected override void OnUnsetGridOccupant() {
        namePlateObject.UnsetGridOccupied();
        GridSystem.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
    }

    protected override void OnSetGridOccupant() {
        namePlateObject.SetGridOccupied();
        GridSystem.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
    }

    /// <summary>
    /// Creates an empty field decoration container and hands it the model bundle, ID, name, text
    /// and async flag; NamePlateObject builds the model later. Identity receives this controller's
    /// ID and the reference ID.
    /// </summary>
    protected override void OnLoad() {
        GameObject go = ResourceHelper.CreateFieldDeco(-1, 0, "+FieldDeco", GameManager.Scene.OutdoorPropGroup.transform);
        namePlateObject = GOHelper.GetComponent<NamePlateObject>(go);
        namePlateObject.SetResourceInfo(lData.ArtifactRef.BundleNumber, lData.ArtifactRef.ID, lData.ArtifactRef.Exterior, lData.NamePlateDesc, lData.ArtifactRef.AsyncLoad);

        Identity identity = GOHelper.GetComponent<Identity>(go);
        identity.instanceID = instanceID;
        identity.refID = lData.ArtifactRef.ID;

        Loaded = true;
    }

    /// <summary>
    /// Releases the model and any pending async load before destroying the container.
    /// </summary>
    protected override void OnFree() {
        if(namePlateObject != null) {
            namePlateObject.OnFreeResource();
            GameObject.Destroy(namePlateObject.gameObject);
            namePlateObject = null;
        }
        Loaded = false;
    }

    /// <summary>
    /// After positioning and showing the instance, claims grid cells once and only for a nonzero
    /// ID.
    /// </summary>
    protected override void OnPlace() {
        UpdatePhysics();

        if(namePlateObject != null) {
            namePlateObject.gameObject.SetActive(true);
        }

        if(instanceID.id != 0 && !Placed) {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace() {
        if(namePlateObject != null) {
            namePlateObject.gameObject.SetActive(false);
        }
        if(Placed) {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn) {
        if(namePlateObject != null) {
            namePlateObject.SetOverlayRenderMode(overlayOn);
        }
    }

    /// <summary>
    /// Makes the delayed model load happen now.
    /// </summary>
    public void EnsureModelLoaded() {
        if(namePlateObject != null) {
            namePlateObject.GetComponent<TraitDelayLoading>().LoadImmediately();
        }
    }

    /// <summary>
    /// Forwards lighting values; does nothing before OnLoad.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue) {
        if(namePlateObject != null) {
            namePlateObject.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}

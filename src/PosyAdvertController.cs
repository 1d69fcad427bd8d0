/*
 * Manages a locally created posy advert on the outdoor grid. The constructor sets a fixed instance
 * ID, a single south-facing cell and a 1x1 footprint, then calls Spawn. OnLoad builds the model
 * and stamps the ID on its Identity. OnPlace positions the object, shows it and marks its cell
 * occupied. OnUnplace reverses those steps, and OnFree destroys the object. Occupancy is recorded
 * as GridOccupants.Letter.
 */
using UnityEngine;

public class PosyAdvertController : OutdoorGridObjectController
{
    #region Variables

    private PosyAdvertObject posyObject;

    #endregion

    #region Public Methods

    // Create from Local
    public PosyAdvertController(GridPos gridPos)
    {
        // Every advert built by this constructor shares this same instance ID.
        instanceID = new InstanceID(IdentifierType.PosyAdvert, 66667L);// make a virtual ID

        pData = new PosLogicData(true, gridPos, QuavaRix.Blueprint.Direction.South);
        pData.SetSizeOffset(new QuavaRix.GrSize() { Width = 1, Height = 1 }, new QuavaRix.Vector2f());

        Spawn();
    }

    public GameObject GetGameObject()
    {
        return posyObject != null ? posyObject.gameObject : null;
    }

    #endregion

    #region Implements (IPropController)

    protected override void OnLoad()
    {
        GameObject posyPref = ResourceHelper.CreatePosy(88889, "RoseA_A01", GameManager.Scene.OutdoorPropGroup.transform);
        posyObject = GOHelper.GetComponent<PosyAdvertObject>(posyPref);
        var identity = GOHelper.GetComponent<Identity>(posyPref);
        // The controller's ID is copied onto the object, which is how PosyAdvertObject later finds
        // its data and controller.
        identity.instanceID = instanceID;

        Loaded = true;
    }

    protected override void OnFree()
    {
        if (posyObject != null)
        {
            GameObject.Destroy(posyObject.gameObject);
            posyObject = null;
        }

        Loaded = false;
    }

    protected override void OnPlace()
    {
        UpdatePhysics(false);
        if (posyObject != null)
        {
            posyObject.gameObject.SetActive(true);
        }

        // Placed stops a repeated OnPlace from marking the cell twice, and an ID of 0 is never
        // marked.
        if (instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        Unplace();
    }

    #endregion

    private void Unplace()
    {
        if (posyObject != null)
        {
            posyObject.gameObject.SetActive(false);
        }

        // Placed likewise stops the cell from being released twice.
        if (Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    #region Physics

    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        if (posyObject == null)
        {
            return;
        }

        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
        {
            return;
        }

        Vector2 gridPos = pData.GetLogicPos();
        posyObject.isOutdoor = pData.IsOutdoor;

        // Floating mode lifts the object 0.5 above the ground at PlacePos with gravity off. The
        // ground height is still sampled at the grid cell.
        if (floatingInPlaceMode)
        {
            // ignore gravity, and floating on the air.
            float ground_height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, gridPos, LayerDef.maskForGroundHeight);
            posyObject.SetPosition(pData.PlacePos);
            posyObject.SetHeight(ground_height + 0.5f);
            posyObject.useGravity = false;
        }
        else
        {
            // existed in gridpos
            float ground_height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, gridPos, LayerDef.maskForGroundHeight);
            posyObject.SetPosition(gridPos);
            posyObject.SetHeight(ground_height);
            // The int overload of Random.Range excludes its upper bound, so the yaw is a whole
            // number from 0 to 359.
            posyObject.SetAngle(UnityEngine.Random.Range(0, 360));

            // enable gravity
            posyObject.useGravity = true;
        }

        // update transform
        posyObject.ForceUpdatePhysics();
    }

    #endregion

    #region Grid

    protected override void OnUnsetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }

    #endregion
}

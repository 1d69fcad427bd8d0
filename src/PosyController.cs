/*
 * Manages a posy that comes from server data on the outdoor grid. The instance ID, cell and indoor
 * or outdoor flag come from PosyData, and the footprint is a single south-facing 1x1 cell. OnLoad
 * picks the model by RefID and stamps the ID on the object's Identity. OnPlace positions and shows
 * the object and marks its cell occupied. OnUnplace hides it and releases the cell, and OnFree
 * destroys it. The order is Spawn, then loading, then placing, and physics does nothing until
 * rObject exists.
 */
using UnityEngine;

public class PosyController : OutdoorGridObjectController
{
    #region Variables

    /// <summary>
    /// These RefID values each select one of four models in OnLoad.
    /// </summary>
    private const int pinkRef = 1000;
    private const int pinkBudRef = 1001;
    private const int redRef = 1002;
    private const int redBudRef = 1003;
    private PosyData posyData;
    private PosyObject rObject;

    #endregion

    #region Public Methods

    // Create from Server
    public PosyController(PosyData poData)
    {
        instanceID = new InstanceID(IdentifierType.Posy, poData.PosyID);
        posyData = poData;
        // The position and the indoor or outdoor flag are taken from the server data, while the
        // direction is always South.
        pData = new PosLogicData(posyData.IsOutdoor, posyData.GridPos, QuavaRix.Blueprint.Direction.South);
        pData.SetSizeOffset(new QuavaRix.GrSize() { Width = 1, Height = 1 }, new QuavaRix.Vector2f());

        Spawn();
    }

    public PosyData GetData()
    {
        return posyData;
    }

    public GameObject GetGameObject()
    {
        return rObject != null ? rObject.gameObject : null;
    }

    #endregion

    #region Implements (IPropController)

    protected override void OnLoad()
    {
        string posyModelName = "RoseA_A01";

        // A RefID outside the four cases keeps the default, which is the same model as pinkRef.
        switch(posyData.RefID)
        {
            case pinkRef:
                posyModelName = "RoseA_A01";
                break;
            case pinkBudRef:
                posyModelName = "RoseA_A02";
                break;
            case redRef:
                posyModelName = "RoseA_B01";
                break;
            case redBudRef:
                posyModelName = "RoseA_B02";
                break;
        }

        GameObject posyPref = ResourceHelper.CreatePosy(66666, posyModelName, GameManager.Scene.OutdoorPropGroup.transform);
        rObject = GOHelper.GetComponent<PosyObject>(posyPref);
        var identity = GOHelper.GetComponent<Identity>(posyPref);
        // Copying the ID onto the object lets the scene object be traced back to this controller.
        identity.instanceID = instanceID;

        Loaded = true;
    }

    protected override void OnFree()
    {
        if (rObject != null)
        {
            GameObject.Destroy(rObject.gameObject);
            rObject = null;
        }

        Loaded = false;
    }

    protected override void OnPlace()
    {
        // The object is positioned before it is shown, so it does not appear for a frame at its
        // old place.
        UpdatePhysics(false);
        if (rObject != null)
        {
            rObject.gameObject.SetActive(true);
        }

        // An ID of 0 is never marked on the grid, and Placed stops a cell from being marked twice.
        if (instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        if (rObject != null)
        {
            rObject.gameObject.SetActive(false);
        }

        // Releasing only while Placed is set keeps an unplaced posy from freeing a cell it never
        // took.
        if (Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    #endregion

    #region Physics

    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        if (rObject == null)
        {
            return;
        }

        // Posies belonging to the other area, indoor or outdoor, are left as they are until the
        // mode matches.
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
        {
            return;
        }

        Vector2 gridPos = pData.GetLogicPos();
        rObject.isOutdoor = pData.IsOutdoor;

        // Floating mode puts the posy 0.5 above the ground at PlacePos with gravity off, while the
        // height is sampled at the grid cell.
        if (floatingInPlaceMode)
        {
            // ignore gravity, and floating on the air.
            float ground_height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, gridPos, LayerDef.maskForGroundHeight);
            rObject.SetPosition(pData.PlacePos);
            rObject.SetHeight(ground_height + 0.5f);
            rObject.useGravity = false;
        }
        else
        {
            // existed in gridpos
            float ground_height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, gridPos, LayerDef.maskForGroundHeight);
            rObject.SetPosition(gridPos);
            rObject.SetHeight(ground_height);
            // The yaw is a random whole number from 0 to 359 each time the posy is placed.
            rObject.SetAngle(UnityEngine.Random.Range(0, 360));

            // enable gravity
            rObject.useGravity = true;
        }

        // update transform
        rObject.ForceUpdatePhysics();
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

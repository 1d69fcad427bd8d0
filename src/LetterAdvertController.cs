/*
 * Creates one fixed-ID letter prop on a 1x1 outdoor footprint facing south, then spawns it through
 * the base class. OnLoad instantiates the prefab under the outdoor prop group and stamps its
 * Identity with the controller's ID. OnPlace positions the prop, shows it and claims its grid cell
 * as a Letter occupant. OnUnplace hides it and releases the cell, and OnFree destroys the
 * GameObject. The Placed flag keeps each claim paired with one release.
 */
using UnityEngine;

using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;


public class LetterAdvertController : OutdoorGridObjectController
{
    LetterAdvertObject letterObject = null;
    public LetterAdvertController(GridPos gridPos)
    {
        // The ID number is a constant, so every instance of this controller carries the same
        // identifier, and the non-zero check in OnPlace passes.
        instanceID = new InstanceID(IdentifierType.LetterAdvert, 77778);
        // The true flag makes the footprint outdoor; UpdatePhysics compares it with
        // DataManager.IsOutdoor and does no positioning while they differ.
        pData = new PosLogicData(true, gridPos, Direction.South);
        pData.SetSizeOffset(new GrSize() { Width = 1, Height = 1 }, new Vector2f());
        Spawn();
    }

    public GameObject GetGameObject()
    {
        return letterObject != null ? letterObject.gameObject : null;
    }

    protected override void OnLoad()
    {
        GameObject gObj;
		gObj = ResourceHelper.CreateLetter(77778, "MessageA02", GameManager.Scene.OutdoorPropGroup.transform);
        letterObject = GOHelper.GetComponent<LetterAdvertObject>(gObj);

        Identity identity = GOHelper.GetComponent<Identity>(gObj);
        identity.instanceID = instanceID;

        Loaded = true;
    }

    protected override void OnFree()
    {
        if (letterObject != null)
        {
            UnityEngine.Object.Destroy(letterObject.gameObject);
            letterObject = null;
        }
        Loaded = false;
    }

    protected override void OnPlace()
    {
        UpdatePhysics(false);

        if (letterObject != null)
        {
            letterObject.gameObject.SetActive(true);
        }

        // Placed stops a second OnPlace from marking the cell again; OnUnplace resets it so that
        // set and unset stay one-to-one.
        if (instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    /// <summary>
    /// Hides the letter and releases its grid cell; called from the base class's unplace path.
    /// </summary>
    protected override void OnUnplace()
    {
        if (letterObject != null)
        {
            letterObject.gameObject.SetActive(false);
        }

        if (Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        if (letterObject == null)
        {
            return;
        }
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
        {
            return;
        }

        Vector2 logicPos = pData.GetLogicPos();

        letterObject.isOutdoor = pData.IsOutdoor;

        // Floating mode holds the letter 0.5 above the ground height at PlacePos with gravity off.
        // Otherwise it drops at the logic position with a random yaw of 0 to 359 degrees (integer
        // Range excludes 360) and gravity on. The ground height is sampled at the logic position
        // in both branches.
        if (floatingInPlaceMode)
        {
            float groundHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight);
            letterObject.SetPosition(pData.PlacePos);
            letterObject.SetHeight(groundHeight + 0.5f);
            letterObject.useGravity = false;
        }
        else
        {
            float groundHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight);
            letterObject.SetPosition(logicPos);
            letterObject.SetHeight(groundHeight);
            letterObject.SetAngle(UnityEngine.Random.Range(0, 360));
            letterObject.useGravity = true;
        }
        letterObject.ForceUpdatePhysics();
    }

    #region OUTDOOR FUNCTIONS
    protected override void OnUnsetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }
    #endregion OUTDOOR FUNCTIONS
}

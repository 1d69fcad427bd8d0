/*
 * Binds one LetterData record to an outdoor letter GameObject. The constructor builds a 1x1
 * south-facing footprint at the record's grid position, with the record's outdoor flag, and spawns
 * it. OnLoad creates the prefab and pushes the record's State and RemoveAt into the LetterObject;
 * UpdateLetterStatus repeats that push on demand and does nothing before load or after free.
 * Placing positions and shows the object and claims its cell as a Letter occupant, and unplacing
 * hides it and releases the cell. OnFree destroys the object.
 */
using UnityEngine;

using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;

public class LetterController : OutdoorGridObjectController
{
    LetterData lData;
    LetterObject letterObject = null;

    public LetterController(LetterData letterData)
    {
        // LetterNo becomes the instance ID, and OnPlace claims a grid cell only when it is
        // non-zero.
        instanceID = new InstanceID(IdentifierType.Letter, letterData.LetterNo);
        lData = letterData;
        pData = new PosLogicData(lData.IsOutdoor, lData.GridPos, Direction.South);
        pData.SetSizeOffset(new GrSize() { Width = 1, Height = 1 }, new Vector2f());
        Spawn();
    }

    public LetterData GetData()
    {
        return lData;
    }

    public GameObject GetGameObject()
    {
        return letterObject != null ? letterObject.gameObject : null;
    }

    public void UpdateLetterStatus()
    {
        if (letterObject != null)
        {
            // Status values are copied first so that the refresh shows the record's current State
            // and RemoveAt.
            letterObject.SetLetterStatus(lData.State, lData.RemoveAt);
            letterObject.UpdateLetterStatus();
        }
    }

    protected override void OnLoad()
    {
        GameObject gObj;
        gObj = ResourceHelper.CreateLetter(77777, "MessageA01", GameManager.Scene.OutdoorPropGroup.transform);
        letterObject = GOHelper.GetComponent<LetterObject>(gObj);
        letterObject.SetLetterStatus(lData.State, lData.RemoveAt);
        letterObject.UpdateLetterStatus();
            
        Identity identity = GOHelper.GetComponent<Identity>(gObj);
        // The GameObject carries the same InstanceID as the controller, which for this type is the
        // letter's LetterNo.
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
        // Positioning runs before the object is shown. UpdatePhysics returns early when the object
        // is not loaded or when the current indoor/outdoor state differs from the letter's.
        UpdatePhysics(false);

        if (letterObject != null)
        {
            letterObject.gameObject.SetActive(true);
        }

        if (instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        if (letterObject!= null)
        {
            letterObject.gameObject.SetActive(false);
        }

        // Only a placed letter releases its cell, so repeated unplace calls leave the grid
        // unchanged.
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

        // Example: in floating mode with ground height 2.0 at the logic position, the letter hangs
        // at 2.5 over PlacePos without gravity. The other branch sets it on the ground at 2.0 with
        // a random yaw and lets gravity settle it.
        if (floatingInPlaceMode)
        {
            float groundHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor,logicPos, LayerDef.maskForGroundHeight);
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
        // Applies the new position, height and gravity setting at once rather than waiting for the
        // next physics step.
        letterObject.ForceUpdatePhysics();
    }

    #region OUTDOOR FUNCTIONS
    protected override void OnUnsetGridOccupant()
    {
        // Set and unset pass the same footprint arguments, so a release clears exactly the cells
        // the claim marked, provided pData is not changed between the two calls.
        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter);
    }
    #endregion OUTDOOR FUNCTIONS
}

/*
 * Base controller for town buildings. It holds the grid position data, the scene object that
 * stands for the building (a BuildingObject, or a BuildingConstruction while it is being built)
 * and the worker controllers for the construction sequence. Subclasses supply the reference id,
 * resource name, area and pivot, and implement OnLoad and ChangeBuildingObject. The base handles
 * freeing, placing, unplacing, grid occupation, physics placement and lighting.
 */
using UnityEngine;
using QuavaRix;

using System;
using System.Collections.Generic;
using Vector2 = UnityEngine.Vector2;

public class BuildingController : OutdoorGridObjectController
{
    /// <summary>
    /// GetGameObject and OnFree handle both objects, checking buildingObject first.
    /// </summary>
    protected BuildingObject buildingObject;
    protected BuildingConstruction buildingConstruction;
    /// <summary>
    /// Filled by CreateCreatureCtrl and read by BuildingConstruction through GetLemurs.
    /// </summary>
    protected List<CreatureController> lemurs = new List<CreatureController>();

    /// <summary>
    /// Private, so every controller gets its id and position from data.
    /// </summary>
    private BuildingController() { }

    public BuildingController(BuildingData buildingData)
    {
        this.instanceID = buildingData.BuildingId;
        pData = new PosLogicData(true, buildingData.LocalGridPos, buildingData.Direction);
    }

    #region -------------------- VIRTUAL FUNCTION --------------------
    protected virtual int RefId { get { return 0; } }
    protected virtual string ResName { get { return string.Empty; } }
    protected virtual GrSize Area { get { return new GrSize(); } }
    protected virtual Vector2f PivotOffset { get { return new Vector2f(); } }
    #endregion ------------------ VIRTUAL FUNCTION --------------------

    public GameObject GetGameObject()
    {
        if (buildingObject != null)
        {
            return buildingObject.gameObject;
        }
        else if (buildingConstruction != null)
        {
            return buildingConstruction.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Updates both the controller id and the spawned object's Identity, so id lookups and the
    /// object-to-controller link stay in step when BuildingManager replaces id 0 with a real id.
    /// </summary>
    public void SetInstanceID(long buildingId)
    {
        instanceID.id = buildingId;
        if (buildingObject != null)
        {
            Identity identity = buildingObject.GetComponent<Identity>();
            if (identity != null)
            {
                identity.instanceID.id = buildingId;
            }
        }
    }

    #region -------------------- PUBLIC FUNCTION --------------------
    public virtual void ChangeBuildingObject() {}
    #endregion ------------------ PUBLIC FUNCTION --------------------

    #region -------------------- PROTECTED FUNCTION --------------------

    protected override void OnLoad()
    {
    }

    /// <summary>
    /// Destroys whichever objects exist and clears the references, so a following OnLoad starts
    /// from nothing.
    /// </summary>
    protected override void OnFree()
    {
        if (buildingConstruction != null)
        {
            // The construction scene's game object is destroyed along with the component.
            GameObject.Destroy(buildingConstruction.gameObject);
            buildingConstruction = null;
        }

        if (buildingObject != null)
        {
            buildingObject.OnFreeResource();
            GameObject.Destroy(buildingObject.gameObject);
            buildingObject = null;
        }

        Loaded = false;
    }

    protected override void OnPlace()
    {
        UpdatePhysics(false);
        if (buildingObject != null)
        {
            buildingObject.gameObject.SetActive(true);
        }

        // Cells are occupied only for buildings with a nonzero id, and the Placed flag keeps
        // repeated place calls from occupying the footprint twice.
        if (instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        if (buildingObject != null)
        {
            buildingObject.gameObject.SetActive(false);
        }

        // Cells are released only if OnPlace occupied them.
        if (Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    // When planted raycast
    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        if (buildingObject == null)
        {
            return;
        }

        Vector2 logicPos = pData.GetLogicPos();
        buildingObject.isOutdoor = pData.IsOutdoor;

        // In place mode the object floats half a unit above ground at the placement position;
        // otherwise it sits at the logic position. Height is floored at -1, so a raycast of -3
        // gives -1, or -0.5 while floating.
        if (floatingInPlaceMode)
        {
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);
            buildingObject.SetPosition(pData.PlacePos);
            buildingObject.SetHeight(Mathf.Max(height, -1.0f) + 0.5f);
            buildingObject.useGravity = false;
        }
        else
        {
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);
            buildingObject.SetPosition(logicPos);
            buildingObject.SetHeight(Mathf.Max(height, -1.0f));
            buildingObject.useGravity = false;
        }

        buildingObject.SetDirection(pData.Direction);
        buildingObject.ForceUpdatePhysics();
    }

    /// <summary>
    /// Mirrors OnSetGridOccupant: the whole area, rotated and pivoted, is released as a Building
    /// occupant, and the object updates its own grid state.
    /// </summary>
    protected override void OnUnsetGridOccupant()
    {
        if (buildingObject != null)
        {
            buildingObject.UnsetGridOccupied();
        }

        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Building);
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Building);

        if (buildingObject != null)
        {
            buildingObject.SetGridOccupied();
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn)
    {
        if (buildingObject != null)
        {
            buildingObject.SetOverlayRenderMode(overlayOn);
        }
    }

    /// <summary>
    /// Forces a delayed model load now; requires the building object to carry TraitDelayLoading.
    /// </summary>
    public void EnsureModelLoaded()
    {
        if (buildingObject == null)
        {
            return;
        }

        if (buildingObject.IsLoaded())
        {
            // 이미 로딩되어 있음
            return;
        }

        buildingObject.GetComponent<TraitDelayLoading>().LoadImmediately();
    }

    protected string ResouceNameCheck(GrSize areaSize)
    {
		// Both sides must be at least 8, so an 8 by 6 area still yields the 6b6 name.
		if(areaSize.Width >= 8 && areaSize.Height >= 8)
			return "UnderConstruction_8b8";

		return "UnderConstruction_6b6";
    }
    #endregion ------------------ PROTECTED FUNCTION --------------------

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (buildingObject != null)
        {
            buildingObject.ApplyLuminance(pointLightValue, glowValue);
        }
    }
    
    public virtual void SetEffectType(BuildingBuildState effectType) {}

    public List<CreatureController> GetLemurs()
    {
        return lemurs;
    }

	/// <summary>
	/// Creates two or three workers, since an int Random.Range excludes its upper bound. Returns
	/// early when workers exist, so repeated calls keep the same set.
	/// </summary>
	public void CreateCreatureCtrl(bool forceSpawn)
	{
		if (lemurs != null && lemurs.Count > 0)
		{
			// Already created
			return;
		}
		
		// create
		int workerNum = UnityEngine.Random.Range(2, 4); // 2 ~ 3
		for (int i = 0; i < workerNum; i++)
		{
			CreatureController ctrl = ManagerBase<CreatureManager>.Instance.CreateController();
			lemurs.Add(ctrl);
		}
		
		// Spawns at once only when asked and a building object exists; the construction path
		// passes false and lets BuildingConstruction spawn them.
		if (forceSpawn && buildingObject != null)
		{
			buildingObject.SpawnLemurs();
		}
	}

	/// <summary>
	/// Destroys each worker through the creature manager and empties the list, so a later
	/// CreateCreatureCtrl makes a fresh set.
	/// </summary>
	public void RemoveCreatureCtrl()
	{
		// Remove
		for (int i = 0; i < lemurs.Count; i++)
		{
			ManagerBase<CreatureManager>.Instance.DestroyController(lemurs[i].ID);
		}
		
		lemurs.Clear();
	}
    
}

/*
 * Drives one slot building from its SlotBuildingData, much as the shop does but without buyers or
 * a bird. Depending on the build state and the data's own waiting checks, OnLoad shows
 * scaffolding, a waiting model with a build timer, a done model or the finished exterior. An
 * exclamation mark is kept above the building only outside the player's own town, while the
 * player's raft data allows helping. OnFree destroys that mark before the base teardown, and
 * ChangeBuildingObject always does a full Despawn and Spawn.
 */
using UnityEngine;
using System;
using QuavaRix.Blueprint;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class SlotBuildingController : BuildingController
{
	private SlotBuildingData lData;
    private GameObject actionMark;

	public SlotBuildingController(SlotBuildingData lData) : base(lData)
    {		
		this.lData = lData;

		pData.SetSizeOffset(lData.BuildingRef.Area, lData.BuildingRef.PivotOffset);
	}

	protected override int RefId
	{
		get { return lData.BuildingRef.ID; }
	}

	protected override string ResName
	{
		get { return lData.BuildingRef.Exterior; }
	}

	protected override GrSize Area
	{
		get { return lData.BuildingRef.Area; }
	}

	protected override Vector2f PivotOffset
	{
		get { return lData.BuildingRef.PivotOffset; }
	}

	public void SetSlotBuildingData(SlotBuildingData lData)
	{
		this.lData = lData;
	}

	public SlotBuildingData GetData()
	{
		return lData;
	}

	public override void ChangeBuildingObject()
	{
		// Always a full respawn. The completion sound plays only when the data reports the Normal
		// slot state.
		Despawn();

		Spawn();

        if (buildingObject != null && lData.BuildingState == SlotBuildingState.Normal)
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, buildingObject.gameObject);
	}

	public override void SetEffectType(BuildingBuildState effectType)
	{
		lData.BuildState = effectType;
	}

	protected override void OnLoad()
	{
		if (lData.BuildState == BuildingBuildState.CONSTRUCTSTART)
		{
            // Same scaffolding setup as the shop: sized by the area, placed at the raycast ground
            // height with gravity off, and given a creature controller.
            GameObject ratt = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.BuildingRef.Area), GameManager.Scene.BuildingGroup.transform);
            buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(ratt);

            CreateCreatureCtrl(false);

            Vector2 lPos = pData.GetLogicPos();
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, lPos, LayerDef.maskForGround);

            buildingConstruction.SetPosition(lPos);
            buildingConstruction.SetHeight(height);
            buildingConstruction.useGravity = false;
            buildingConstruction.isOutdoor = pData.IsOutdoor;
            buildingConstruction.SetDirection(pData.Direction);
            buildingConstruction.ForceUpdatePhysics();

            buildingConstruction.SetCtrlInfo(lData.BuildingId);
            buildingConstruction.StartDirecting(lData.BuildingRef.Area);
        }
        else
        {
			GameObject obj = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);

			buildingObject = GOHelper.GetComponent<BuildingObject>(obj);

            if (lData.BuildState == BuildingBuildState.NONE || lData.BuildState == BuildingBuildState.FIRSTPLACE)
            {
				// Settled states split further on the data. Waiting to build shows the plain area
				// model with a creature controller and a timer from BuildAt. Waiting for
				// completion shows the "_Done" model, and anything else shows the finished
				// exterior.
				if (lData.IsWaitForBuild())
				{
					CreateCreatureCtrl(false);
					buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BuildingRef.Area), false, true, true);
					buildingObject.SetBuildingStatus(lData.BuildAt, lData.BuildingId);
				}
				else if (lData.IsWaitForBuildComplete())
				{
					RemoveCreatureCtrl();
					buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BuildingRef.Area) + "_Done", false, true, true);
				}
				else
				{
					RemoveCreatureCtrl();
					buildingObject.SetResourceInfo(lData.BuildingRef.BundleNumber, lData.BuildingRef.Exterior, false, false, true);
				}
            }
			else if (lData.BuildState == BuildingBuildState.COMPLETEAUTO)
			{
				// The completed-state branches match the shop's, except that the interior flag is
				// always false here.
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BuildingRef.Area) + "_Done", false, true, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.BuildingRef.Area));
			}
			else if (lData.BuildState == BuildingBuildState.COMPLETECLICKED)
			{
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(lData.BuildingRef.BundleNumber, lData.BuildingRef.Exterior, false, false, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.BuildingRef.Area) + "_Done");
			}
			else if (lData.BuildState == BuildingBuildState.COMPLETENOW)
			{
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(lData.BuildingRef.BundleNumber, lData.BuildingRef.Exterior, false, false, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.BuildingRef.Area));
			}

			// Tags the object with this controller's instance and ref ids in every non-scaffold
			// state.
			Identity iden = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
			iden.instanceID = instanceID;
			iden.refID = RefId;
		}

		Loaded = true;
	}

    protected override void OnFree()
    {
        // Destroyed before the base teardown and nulled, so a later UpdateActionMark creates a
        // fresh one.
        if (actionMark != null)
		{
			UnityEngine.Object.Destroy(actionMark);
			actionMark = null;
        }
        
		base.OnFree();
    }

	protected override void OnPlace()
    {		
		base.OnPlace();
		UpdateActionMark();
    }

    public void UpdateActionMark()
    {
		if (buildingObject == null)
			return;

        // Inside the player's own town the mark is left as it is. Outside, it follows whether the
        // raft data allows helping.
        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
			RaftData myRaft = ManagerBase<DataManager>.Instance.GetRaft();
			if (myRaft == null)
				return;

			// Destroyed only when helping is off and a mark exists; a null raft leaves any
			// existing mark in place.
			if (!myRaft.IsCanHelp() && actionMark != null)
			{
				UnityEngine.Object.Destroy(actionMark);
                actionMark = null;
			}
			else if (myRaft.IsCanHelp())
			{
				if (actionMark == null)
					actionMark = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_ExclamationMarkA01", GameManager.Scene.FXGroup.transform);
				
				// Re-placed 4.5 units above the building on every call, so it follows the
				// building's current position.
				actionMark.transform.position = buildingObject.transform.position + new Vector3(0, 4.5f, 0);
				actionMark.SetActive(true);
			}
        }
    }
}

/*
 * Builds the scene object for one laboratory from LaboratoryData with the same BuildState branches
 * as HouseController. NONE and FIRSTPLACE split into three cases from the laboratory's build
 * queue. While a build is pending, the object shows a scaffold model and arms BuildingObject's
 * build timer, which later sets COMPLETEAUTO and calls ChangeBuildingObject. After placement, a
 * bird is shown or hidden on the building's nest point depending on whether the player, in their
 * own town, can level up a skill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LaboratoryController : BuildingController
{
    LaboratoryData lData;

    public LaboratoryController(LaboratoryData lData) : base(lData)
    {
        this.lData = lData;
        // Footprint size and pivot of the position data come from the laboratory reference.
        pData.SetSizeOffset(lData.LaboratoryRef.Area, lData.LaboratoryRef.PivotOffset);

        if (lData.BuildingId.id != 0) // not for TBuilding
        {
            ManagerBase<DataManager>.Instance.GetPropManage().AddLaboratory(lData.LaboratoryRef);
        }
    }

    protected override int RefId
    {
        get { return lData.LaboratoryRef.ID; }
    }

    protected override string ResName
    {
        get { return lData.LaboratoryRef.Exterior; }
    }

    protected override QuavaRix.GrSize Area
    {
        get { return lData.LaboratoryRef.Area; }
    }

    protected override QuavaRix.Vector2f PivotOffset
    {
        get { return lData.LaboratoryRef.PivotOffset; }
    }

    /// <summary>
    /// Replaces the data without reloading; the next OnLoad reads the new data.
    /// </summary>
    public void SetLaboratoryData(LaboratoryData lData)
    {
        this.lData = lData;
    }

    public LaboratoryData GetData()
    {
        return lData;
    }

    public override void ChangeBuildingObject()
    {
        var stateBase = ManagerBase<UIManager>.Instance.GetUIStateBase();
        var selectOutdoorState = stateBase as UIStatePlaceOutdoorSelect;
        var isTargetOutdoorSelectState = selectOutdoorState != null && selectOutdoorState.GetTargetCtrl() != null &&
                                         selectOutdoorState.GetTargetCtrl().ID.id == this.instanceID.id;

        // Same in-place reload as for houses when the outdoor placement UI targets this instance.
        if (isTargetOutdoorSelectState)
        {
            OnFree();
            OnLoad();
            // complete purchase status
            selectOutdoorState.ChangeCompleteTarget(this.buildingObject.transform);
        }
        else
        {
            Despawn();
            Spawn();
        }

        // The completion sound plays only when the laboratory state is Normal.
        if (this.buildingObject != null && lData.BuildingState == QuavaRix.LaboratoryState.Normal)
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, this.buildingObject.gameObject);
    }
    
    public override void SetEffectType(BuildingBuildState effectType)
    {
        // Read by OnLoad and by BuildingObject.RunFX, which resets it to NONE after the effects.
        lData.BuildState = effectType;
    }

    protected override void OnLoad()
    {
        // CONSTRUCTSTART shows a free-standing scaffold with BuildingConstruction, grounded by a
        // raycast with gravity off.
        if (lData.BuildState == BuildingBuildState.CONSTRUCTSTART)
        {
            var go = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.LaboratoryRef.Area), GameManager.Scene.BuildingGroup.transform);
            buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(go);

            CreateCreatureCtrl(false);

            float height = MathFunctions.GetRaycastHeightByLogicPos(this.pData.IsOutdoor, this.pData.GetLogicPos(), LayerDef.maskForGround);

            this.buildingConstruction.SetPosition(pData.GetLogicPos());
            this.buildingConstruction.SetHeight(height);
            this.buildingConstruction.useGravity = false;
            this.buildingConstruction.isOutdoor = this.pData.IsOutdoor;
            this.buildingConstruction.SetDirection(pData.Direction);
            this.buildingConstruction.ForceUpdatePhysics();
            
            this.buildingConstruction.SetCtrlInfo(lData.BuildingId);
            this.buildingConstruction.StartDirecting(lData.LaboratoryRef.Area);
        }
        else
        {
            var obj = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);
            // The scaffold resource name is chosen by footprint; the "_Done" suffix selects the
            // finished variant.
            string buildingName = ResouceNameCheck(lData.LaboratoryRef.Area);
            this.buildingObject = GOHelper.GetComponent<BuildingObject>(obj);
            var bnest = GOHelper.GetComponent<CueBirdNest>(this.buildingObject.gameObject);

            // 첫 설치, drag
            if (lData.BuildState == BuildingBuildState.NONE || lData.BuildState == BuildingBuildState.FIRSTPLACE)
            {
                if (lData.IsWaitForBuild()) // build queue is not empty
                {
                    // Pending build: a scaffold model, lemur controllers and a timer that fires at
                    // BuildAt.
                    CreateCreatureCtrl(false);
                    this.buildingObject.SetResourceInfo(-1, buildingName, true, true);
                    this.buildingObject.SetBuildingStatus(lData.BuildAt, lData.BuildingId);
                }
                else if (lData.IsWaitForBuildComplete())
                {
                    RemoveCreatureCtrl();
                    // Build time has passed but the build is not complete yet: the "_Done"
                    // scaffold without lemurs.
                    this.buildingObject.SetResourceInfo(-1, buildingName + "_Done", false, true);
                }
                else
                {
                    RemoveCreatureCtrl();
                    // Built: the exterior model; a socket is spawned only when the reference has
                    // an interior.
                    this.buildingObject.SetResourceInfo(lData.LaboratoryRef.BundleNumber, lData.LaboratoryRef.Exterior, !string.IsNullOrEmpty(lData.LaboratoryRef.Interior), false);
                }

            }
            else if (lData.BuildState == BuildingBuildState.COMPLETEAUTO)
            {
                // The three finish states mirror HouseController. COMPLETEAUTO shows "_Done" with
                // the area scaffold removed, COMPLETECLICKED the exterior with the "_Done"
                // scaffold, and COMPLETENOW the exterior with the area scaffold.
                RemoveCreatureCtrl();
                this.buildingObject.SetResourceInfo(-1, buildingName + "_Done", false, true);
                this.buildingObject.AddConstruction(buildingName);
            }
            else if (lData.BuildState == BuildingBuildState.COMPLETECLICKED)
            {
                RemoveCreatureCtrl();
                this.buildingObject.SetResourceInfo(lData.LaboratoryRef.BundleNumber, lData.LaboratoryRef.Exterior, !string.IsNullOrEmpty(lData.LaboratoryRef.Interior), false);
                this.buildingObject.AddConstruction(buildingName + "_Done");
            }
            else if (lData.BuildState == BuildingBuildState.COMPLETENOW)
            {
                RemoveCreatureCtrl();
                this.buildingObject.SetResourceInfo(lData.LaboratoryRef.BundleNumber, lData.LaboratoryRef.Exterior, !string.IsNullOrEmpty(lData.LaboratoryRef.Interior), false);
                this.buildingObject.AddConstruction(buildingName);
            }
            
            // Needed by BuildingObject to find this controller and its data.
            var identity = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
            identity.instanceID = this.instanceID;
            identity.refID = this.RefId;
        }

        this.Loaded = true;
    }

    protected override void OnFree()
    {
        base.OnFree();
    }

    protected override void OnPlace()
    {
        // The bird mark is refreshed after every placement.
        base.OnPlace();

        this.UpdateActionMark();
    }

    /// <summary>
    /// Acts only when the wanted bird visibility differs from the nest's current state. Queued
    /// coroutines are stopped first, so a bird appearance still waiting for the model does not run
    /// after the bird should be hidden.
    /// </summary>
    public void UpdateActionMark()
    {
        if (this.buildingObject == null)
            return;

        var bnest = GOHelper.GetComponent<CueBirdNest>(this.buildingObject);
        if (bnest == null)
            return;

        var showBird = ManagerBase<DataManager>.Instance.IsInMyTown() && ManagerBase<DataManager>.Instance.GetMyAvatar().CanSkillLevelUp();

        if (bnest.HasBird() != showBird)
        {
            var tq = GOHelper.GetComponent<TraitCoroutineQ>(this.buildingObject);
            tq.StopAll();

            if (showBird)
            {
                tq.Enqueue(this.AppearBirdOnResourceLoaded(bnest));
            }
            else
            {
                bnest.DisappearBird();
            }
        }
    }

    /// <summary>
    /// The model may load asynchronously, so the nest point is searched only once IsLoaded is true;
    /// nothing appears when the model has no NestPoint child.
    /// </summary>
    IEnumerator AppearBirdOnResourceLoaded(CueBirdNest nest)
    {
        while (!this.buildingObject.IsLoaded())
        {
            yield return null;
        }

        var nestPoint = GOHelper.FindChild(this.buildingObject.gameObject, "NestPoint", false);
        if (nestPoint != null)
        {
            nest.AppearBird(nestPoint.transform);
        }
    }
}

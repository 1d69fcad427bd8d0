/*
 * Builds and rebuilds the scene object for one house from its HouseData, choosing the object by
 * BuildState. CONSTRUCTSTART creates a free-standing scaffold with BuildingConstruction, and a
 * tutorial resource creates a foundation. The remaining states create a "+Building" host whose
 * BuildingObject gets a model and, for finished states, a scaffold to remove. BuildingObject finds
 * this controller through the Identity written here, and its build timer calls
 * SetEffectType(COMPLETEAUTO) and then ChangeBuildingObject to show completion.
 */
using UnityEngine;
using Thrift.Protocol;
using Thrift.Transport;
using QuavaRix;

public class HouseController : BuildingController
{
    HouseData lData;

    public HouseController(HouseData lData) : base(lData)
    {
        this.lData = lData;
        // Footprint size and pivot of the position data come from the house reference.
        pData.SetSizeOffset(lData.HouseRef.Area, lData.HouseRef.PivotOffset);
    }

    protected override int RefId
    {
        get { return lData.HouseRef.ID; }
    }

    protected override string ResName
    {
        get { return lData.HouseRef.Name; }
    }

    protected override GrSize Area
    {
        get { return lData.HouseRef.Area; }
    }

    protected override Vector2f PivotOffset
    {
        get { return lData.HouseRef.PivotOffset; }
    }

    /// <summary>
    /// Replaces the data without reloading; the next OnLoad reads the new data.
    /// </summary>
    public void SetHouseData(HouseData lData)
    {
        this.lData = lData;
    }

    public HouseData GetData()
    {
        return lData;
    }

    public override void ChangeBuildingObject()
    {
        // When the outdoor placement UI targets this same instance, the object is reloaded in
        // place and passed to that UI; otherwise it is despawned and spawned again.
        var stateBase = ManagerBase<UIManager>.Instance.GetUIStateBase();
        var selectOutdoorState = stateBase as UIStatePlaceOutdoorSelect;
        var isTargetOutdoorSelectState = selectOutdoorState != null && selectOutdoorState.GetTargetCtrl() != null &&
                                         selectOutdoorState.GetTargetCtrl().ID.id == this.instanceID.id;
        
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

        // The completion sound plays on every rebuild that leaves a building object.
        if (this.buildingObject != null)
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, this.buildingObject.gameObject);
    }

    /// <summary>
    /// Stored on the data, where OnLoad and BuildingObject.RunFX read it; RunFX resets it to NONE
    /// after playing the effects.
    /// </summary>
    public override void SetEffectType(BuildingBuildState effectType)
    {
        lData.BuildState = effectType;
    }

    protected override void OnLoad()
    {
        // CONSTRUCTSTART wins over a tutorial resource; only the remaining states get the
        // "+Building" host.
        if (lData.BuildState == BuildingBuildState.CONSTRUCTSTART)
        {
            LoadConstruction();
        }
        else if (!string.IsNullOrEmpty(lData.TutorialResource))
        {
            LoadFoundation();
        }
        else
        {
            var go = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);
            buildingObject = GOHelper.GetComponent<BuildingObject>(go);

            // 첫 설치, drag
            if (lData.BuildState == BuildingBuildState.NONE || lData.BuildState == BuildingBuildState.FIRSTPLACE)
            {
                // NONE and FIRSTPLACE show the finished model with no scaffold to remove.
                RemoveCreatureCtrl();
                buildingObject.SetResourceInfo(lData.HouseRef.BundleNumber, lData.HouseRef.Name, true);
            }
            else if (lData.BuildState == BuildingBuildState.COMPLETEAUTO)
            {
                RemoveCreatureCtrl();
                // Timer finish: the "_Done" scaffold is the model, and the area scaffold is sunk
                // away over it.
                buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.HouseRef.Area) + "_Done", false, true);
                buildingObject.AddConstruction(ResouceNameCheck(lData.HouseRef.Area));
            }
            else if (lData.BuildState == BuildingBuildState.COMPLETECLICKED)
            {
                RemoveCreatureCtrl();
                // Clicked finish: the real model, with the "_Done" scaffold shrunk away and
                // fireworks.
                buildingObject.SetResourceInfo(lData.HouseRef.BundleNumber, lData.HouseRef.Name, true);
                buildingObject.AddConstruction(ResouceNameCheck(lData.HouseRef.Area) + "_Done");
            }
            else if (lData.BuildState == BuildingBuildState.COMPLETENOW)
            {
                RemoveCreatureCtrl();
                // Immediate finish: the real model, with the area scaffold sunk away and
                // fireworks.
                buildingObject.SetResourceInfo(lData.HouseRef.BundleNumber, lData.HouseRef.Name, true);
                buildingObject.AddConstruction(ResouceNameCheck(lData.HouseRef.Area));
            }
            
            // BuildingObject uses this Identity to find the controller and its data.
            var identity = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
            identity.instanceID = this.instanceID;
            identity.refID = this.RefId;
        }

        this.Loaded = true;
    }

    void LoadConstruction()
    {
        var go = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.HouseRef.Area), GameManager.Scene.BuildingGroup.transform);
        buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(go);

        CreateCreatureCtrl(false);

        // Height is raycast against the ground at the logic position, and gravity is turned off so
        // the scaffold keeps that height.
        float height = MathFunctions.GetRaycastHeightByLogicPos(this.pData.IsOutdoor, this.pData.GetLogicPos(), LayerDef.maskForGround);

        this.buildingConstruction.SetPosition(pData.GetLogicPos());
        this.buildingConstruction.SetHeight(height);
        this.buildingConstruction.useGravity = false;
        this.buildingConstruction.isOutdoor = this.pData.IsOutdoor;
        this.buildingConstruction.SetDirection(this.pData.Direction);
        this.buildingConstruction.ForceUpdatePhysics();
        this.buildingConstruction.SetCtrlInfo(lData.BuildingId);
        this.buildingConstruction.StartDirecting(lData.HouseRef.Area);
    }

    void LoadFoundation()
    {
        var obj = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);
        this.buildingObject = GOHelper.GetComponent<BuildingObject>(obj);

        CreateCreatureCtrl(false);

        // Bundle 0 with the tutorial resource name; the socket is spawned from that name as well.
        this.buildingObject.SetResourceInfo(0, lData.TutorialResource, true);
        
        var identity = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
        identity.instanceID = this.instanceID;
        identity.refID = this.RefId;
    }
}

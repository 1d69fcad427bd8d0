/*
 * Controls a beauty-shop building. It takes its reference id, resource name, footprint and pivot
 * from the BeautyShopRef inside a BeautyShopData. On load it spawns either a rising construction
 * object or a regular building object, choosing the object and model name from BuildState and from
 * the data's wait checks. ChangeBuildingObject rebuilds the visual after the data or the build
 * state changes. SetEffectType is how a finished construction sequence resets the build state
 * before that rebuild.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class BeautyShopController : BuildingController
{
    /// <summary>
    /// The base constructor keeps only the id and position from the data, so the shop-specific
    /// reference is held here; every overridden property below reads from it.
    /// </summary>
    private BeautyShopData lData = null;

    public BeautyShopController(BeautyShopData lData) : base(lData)
    {
        this.lData = lData;
        // The base constructor gives pData only a position and direction; this adds the shop's
        // area and pivot, which grid occupation and placement read later.
        pData.SetSizeOffset(lData.BeautyShopRef.Area, lData.BeautyShopRef.PivotOffset);

        // BuildingManager looks up not-yet-numbered controllers under id 0, so only a shop with a
        // real id is registered with the prop manager.
        if (lData.BuildingId.id != 0)
        {
            ManagerBase<DataManager>.Instance.GetPropManage().AddBeautyShop(lData.BeautyShopRef);
        }
    }

    #region -------------------- VIRTUAL FUNCTION --------------------
    protected override int RefId { get { return lData.BeautyShopRef.ID; } }
    protected override string ResName { get { return lData.BeautyShopRef.Exterior; } }
    protected override GrSize Area { get { return lData.BeautyShopRef.Area; } }
    protected override Vector2f PivotOffset { get { return lData.BeautyShopRef.PivotOffset; } }
    #endregion ------------------ VIRTUAL FUNCTION --------------------

    /// <summary>
    /// Only swaps the data; the caller must call ChangeBuildingObject afterwards for the visual to
    /// follow, as BuildingManager.CreateController does.
    /// </summary>
    public void SetBeautyShopData(BeautyShopData lData)
    {
        this.lData = lData;
    }

    public BeautyShopData GetData()
    {
        return lData;
    }

    #region -------------------- PUBLIC FUNCTION --------------------
    public override void ChangeBuildingObject()
    {
        // If the outdoor placement UI targets this building, the object is freed and reloaded in
        // place and the UI gets the new transform, so its selection never points at a destroyed
        // object; otherwise a full despawn and spawn is done.
        UIStatePlaceOutdoorSelect uiState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        bool updateSelectTrf = uiState != null 
            && uiState.GetTargetCtrl() != null 
            && uiState.GetTargetCtrl().ID.id == this.instanceID.id;

        if (updateSelectTrf)
        {
            OnFree();
            OnLoad();
            // OnLoad sets the construction object only in the CONSTRUCTSTART branch, so the
            // fallback covers that case.
            uiState.ChangeCompleteTarget(buildingObject != null ? buildingObject.transform : buildingConstruction.transform);
        }
        else
        {
            Despawn();
            Spawn();
        }

        // The completion sound plays only when a regular building object exists and the shop is in
        // its normal state.
        if (buildingObject != null && lData.BuildingState == BeautyShopState.Normal)
        {
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete"
                , 0.8f, false, buildingObject.gameObject);
        }
    }

    public override void SetEffectType(BuildingBuildState effectType)
    {
        lData.BuildState = effectType;
    }
    #endregion ------------------ PUBLIC FUNCTION --------------------

    #region -------------------- PROTECTED FUNCTION --------------------

    /// <summary>
    /// CONSTRUCTSTART spawns the construction object that runs the rising sequence; every other
    /// state spawns a generic building object and picks its model by state.
    /// </summary>
    protected override void OnLoad()
    {
        if (lData.BuildState == BuildingBuildState.CONSTRUCTSTART)
        {
            // The construction model depends only on footprint: an area of at least 8 by 8 yields
            // the 8b8 name, anything smaller the 6b6 one.
            GameObject go = ResourceHelper.CreateBuilding(0, ResouceNameCheck(lData.BeautyShopRef.Area)
                , GameManager.Scene.BuildingGroup.transform);

            buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(go);
            // Workers must exist before StartDirecting, because the sequence reads them back from
            // this controller through GetLemurs.
            CreateCreatureCtrl(false);

            // Ground height is raycast at the logic position and gravity is turned off, so the
            // construction stays at terrain height.
            float pos = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor
                    , pData.GetLogicPos(), LayerDef.maskForGround);

            buildingConstruction.SetPosition(pData.GetLogicPos());
            buildingConstruction.SetHeight(pos);
            buildingConstruction.useGravity = false;
            buildingConstruction.isOutdoor = pData.IsOutdoor;

            buildingConstruction.SetDirection(pData.Direction);
            buildingConstruction.ForceUpdatePhysics();
            // The construction finds this controller again by this id when its sequence ends, so
            // it is set before StartDirecting.
            buildingConstruction.SetCtrlInfo(lData.BuildingId);
            buildingConstruction.StartDirecting(lData.BeautyShopRef.Area);
        }
        else
        {
            GameObject go = ResourceHelper.CreateBuilding(-1
                , "+Building", GameManager.Scene.BuildingGroup.transform);
            buildingObject = GOHelper.GetComponent<BuildingObject>(go);

            // NONE and FIRSTPLACE choose the model from the data's wait checks; the COMPLETE
            // states below each also pass an under-construction name to AddConstruction.
            if (lData.BuildState == BuildingBuildState.NONE || lData.BuildState == BuildingBuildState.FIRSTPLACE)
            {
                if (lData.IsWaitForBuild())
                {
                    // 건물 건설대기 상태일 경우. 
                    CreateCreatureCtrl(false);

                    buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BeautyShopRef.Area), 
                        true, true, true);
                    
                    buildingObject.SetBuildingStatus(lData.BuildAt, lData.BuildingId);
                }
                else if (lData.IsWaitForBuildComplete())
                {
                    // 건물이 완공되었을 경우.
                    RemoveCreatureCtrl();

                    buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BeautyShopRef.Area) + "_Done", false, true, true);

                }
                else
                {
                    // 건물이 건설 중 이지 않을 때. ( 일반적인 상황. )
                    RemoveCreatureCtrl();

                    // The interior flag is true only when the reference names a non-empty
                    // interior.
                    buildingObject.SetResourceInfo(lData.BeautyShopRef.BundleNumber, 
                        lData.BeautyShopRef.Exterior, !string.IsNullOrEmpty(lData.BeautyShopRef.Interior), false, true);
                }
            }
			else if(lData.BuildState == BuildingBuildState.COMPLETEAUTO)
			{
				// Lobby or town scene loading -> complete to build
				RemoveCreatureCtrl();

                buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.BeautyShopRef.Area) + "_Done", false, true, true);
                buildingObject.AddConstruction(ResouceNameCheck(lData.BeautyShopRef.Area));
			}
            else if (lData.BuildState == BuildingBuildState.COMPLETECLICKED)
            {
				RemoveCreatureCtrl();

                // 렌트 비용으로 건설 완료 했을 경우.
                buildingObject.SetResourceInfo(lData.BeautyShopRef.BundleNumber, lData.BeautyShopRef.Exterior, 
                    !string.IsNullOrEmpty(lData.BeautyShopRef.Interior), false, true);
                // Here the real exterior is loaded and the _Done name goes to AddConstruction;
                // COMPLETEAUTO does the reverse and COMPLETENOW passes the plain name.
                buildingObject.AddConstruction(ResouceNameCheck(lData.BeautyShopRef.Area) + "_Done");
            }
			else if(lData.BuildState == BuildingBuildState.COMPLETENOW)
			{
				// 렌트 비용으로 건설 완료 했을 경우.
				RemoveCreatureCtrl();

				buildingObject.SetResourceInfo(lData.BeautyShopRef.BundleNumber, lData.BeautyShopRef.Exterior, 
					!string.IsNullOrEmpty(lData.BeautyShopRef.Interior), false, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.BeautyShopRef.Area));
			}

            // Identity ties the spawned object to this controller and its reference row;
            // BuildingManager.FindControllerByRefID reads refID from it.
            Identity identity = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
            identity.instanceID = instanceID;
            identity.refID = RefId;
        }
        // Set on both branches, once the object exists.
        Loaded = true;
    }
    #endregion ------------------ PROTECTED FUNCTION --------------------

}

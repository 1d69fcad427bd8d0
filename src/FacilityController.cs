/*
 * Links one facility's data to the object shown for it in the outdoor field. OnLoad picks the
 * object from BuildState: scaffolding with a FacilityConstruction while building starts, otherwise
 * a field deco object set up with a construction or finished look. A scaffold's
 * FacilityConstruction later sets the state to NONE and calls ChangeFacilityObject, which reloads
 * the controller with a facility object. Placing and unplacing mark and clear grid cells, and
 * creature controllers are sized from the facility's area.
 */
using UnityEngine;
using System.Collections.Generic;

// facility
public class FacilityController : OutdoorGridObjectController
{
    /// <summary>
    /// Only one of these two is normally set, depending on which branch OnLoad took.
    /// </summary>
    private FacilityObject facilityObject;
    private FacilityConstruction facilityConstruction;
    private FacilityData lData;
    /// <summary>
    /// Creature controllers shown working on the building; an empty list means none exist.
    /// </summary>
    private List<CreatureController> lemurs = new List<CreatureController>();
    /// <summary>
    /// Non-square (width, height) pairs that have an under-construction model; filled once in the
    /// constructor.
    /// </summary>
    private List<Vector2> underconstructs = new List<Vector2>();

    public FacilityController(FacilityData facilityData)
	{
        instanceID = new InstanceID(IdentifierType.Facility, facilityData.FacilityID);
        lData = facilityData;
        pData = new PosLogicData(true, facilityData.GridPos, facilityData.Direction);
        pData.SetSizeOffset(facilityData.FacilityRef.Area, facilityData.FacilityRef.PivotOffset);
        MakeUnderConstructList();
    }

    public GameObject GetGameObject()
    {
        // The finished object wins when both exist.
        if (facilityObject != null)
        {
            return facilityObject.gameObject;
        }
        else if (facilityConstruction != null)
        {
            return facilityConstruction.gameObject;
        }
        return null;
    }

    public FacilityObject GetObject() { return facilityObject; }

    /// <summary>
    /// Keeps the Identity component on the current object in step with the controller's ID, for
    /// example when FacilityManager gives a placeholder controller its real ID.
    /// </summary>
    public void SetInstanceID(long growId)
    {
        instanceID.id = growId;

        GameObject gameObject = GetGameObject();

        if (gameObject != null)
        {
            Identity identity = gameObject.GetComponent<Identity>();
            
            if (identity != null)
            {
                identity.instanceID.id = growId;
            }
        }
    }

    public FacilityData GetData() { return lData; }

    public void SetFacilityData(FacilityData lData)
    {
        this.lData = lData;
    }

    protected override void OnLoad()
    {
        if(lData.BuildState == FacilityBuildState.CONSTRUCTSTART)
        {
            //outdoor 밖에 건물이 건설중일때는 캐릭터가 없으니 더미를 얹어줘야 한다.ID를 고유한 ID로 지정해주고 CtrlId와 연결을 시켜준다.
            GameObject resource = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.FacilityRef.Area)+"_Doing_Pre", GameManager.Scene.OutdoorPropGroup.transform);

            facilityConstruction = GOHelper.GetComponent<FacilityConstruction>(resource);

            CreateCreatureCtrl(false);

            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pData.GetLogicPos(), LayerDef.maskForGround);

            facilityConstruction.isOutdoor = pData.IsOutdoor;
            facilityConstruction.SetPosition(pData.GetLogicPos());
            facilityConstruction.SetHeight(height);
            facilityConstruction.SetDirection(pData.Direction);
            facilityConstruction.SetAngle(facilityConstruction.currentAngle);
            // Gravity stays off so the scaffold keeps the raycast height it was given above.
            facilityConstruction.useGravity = false;
            facilityConstruction.ForceUpdatePhysics();

            // When StartDirecting finishes, EndDirecting looks up this controller by FacilityID to
            // set the state to NONE and swap objects.
            facilityConstruction.SetCtrlInfo(1, lData.FacilityID);
            facilityConstruction.StartDirecting(lData.FacilityRef.Area);
        }
        else
        {
            GameObject resource = ResourceHelper.CreateFieldDeco(-1, 0, "+FieldDeco", GameManager.Scene.OutdoorPropGroup.transform);
            facilityObject = GOHelper.GetComponent<FacilityObject>(resource);
            
            if(lData.BuildState == FacilityBuildState.NONE || lData.BuildState == FacilityBuildState.FIRSTPLACE)
            {
                if(lData.IsWaitForBuild()) // 건설 기다리는 중
                {
                    //크리처 달아주고 건물 세팅, 내려가니까 돌아가게 만들어준다.
                    CreateCreatureCtrl(false);
                    facilityObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.FacilityRef.Area) + "_Doing_Pre", lData.FacilityID ,true);
                    facilityObject.SetFacilityStatus(lData.BuildAt, lData.FacilityID);
                }
                else if (lData.IsWaitForBuildComplete()) // 건설 후 대기중
                {
                    //건물만 세팅
                    RemoveCreatureCtrl();
                    facilityObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.FacilityRef.Area), lData.FacilityID ,true);
                }
                else // 건설대기, 건설중(생성사이클 수금상태, 훈련사이클 훈련중, 시설 수정상태, 생성사이클 수금다한후 등.)
                {
                    RemoveCreatureCtrl();
                    facilityObject.SetResourceInfo(lData.FacilityRef.BundleNumber, lData.FacilityRef.ID, lData.FacilityRef.Exterior, lData.FacilityID);
                }
            }
            else if (lData.BuildState == FacilityBuildState.COMPLETEAUTO)
			{ 
                RemoveCreatureCtrl();
                facilityObject.SetResourceInfo(-1, 0, ResouceNameCheck(lData.FacilityRef.Area), lData.FacilityID, true);
                // Completed states also add a construction piece to the object.
                facilityObject.AddConstruction(0, ResouceNameCheck(lData.FacilityRef.Area));
            }
            else if(lData.BuildState == FacilityBuildState.COMPLETECLICKED)
            {
                RemoveCreatureCtrl();
                facilityObject.SetResourceInfo(lData.FacilityRef.BundleNumber, lData.FacilityRef.ID, lData.FacilityRef.Exterior, lData.FacilityID);
                facilityObject.AddConstruction(0, ResouceNameCheck(lData.FacilityRef.Area));
            } 

            // Only this branch sets Identity; scaffolding gets none here.
            Identity identity = GOHelper.GetComponent<Identity>(facilityObject.gameObject);
            identity.instanceID = instanceID;
            identity.refID = lData.FacilityRef.ID;
        }

        // Set on both branches, including when only scaffolding was created.
        Loaded = true;
    }

    protected override void OnFree()
    {
        if (facilityConstruction != null)
        {
            GameObject.Destroy(facilityConstruction);
            facilityConstruction = null;
        }

        if (facilityObject != null)
		{
            facilityObject.OnFreeResource();
			GameObject.Destroy(facilityObject.gameObject);
			facilityObject = null;
		}

        Loaded = false;
    }

    protected override void OnPlace()
    {
        UpdatePhysics(false);

		if (facilityObject != null)
		{
			facilityObject.gameObject.SetActive(true);
		}

        // An ID of 0 or below marks a controller without a real facility ID, so it is shown but
        // not written to the grid; Placed stops the same cells from being occupied twice.
        if (instanceID.id > 0 && ! Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
		if (facilityObject != null)
		{
			facilityObject.gameObject.SetActive(false);
		}

        // Clears the grid only if OnPlace marked it.
        if (Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    public override void UpdatePhysics(bool floatingInPlaceMode)
	{
        if (facilityObject == null)
		{
			return;
		}

        // Positions are only applied while the current outdoor or indoor view matches this
        // facility.
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
        {
            return;
        }

        Vector2 logicPos = pData.GetLogicPos();

		facilityObject.isOutdoor = pData.IsOutdoor;

        if (floatingInPlaceMode)
        {
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);

            facilityObject.SetPosition(pData.PlacePos);
            // Height is kept at -1 or above and lifted 0.5 while floating; a raycast height of -3
            // gives -0.5.
            facilityObject.SetHeight(Mathf.Max(height, -1f) + 0.5f);
            facilityObject.useGravity = false;
        }
        else
        {
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);

            facilityObject.SetPosition(logicPos);
            facilityObject.SetHeight(Mathf.Max(height, -1f));
            facilityObject.useGravity = true;
        }

        facilityObject.SetDirection(pData.Direction);
        facilityObject.ForceUpdatePhysics();
	}

	protected override void OnSetGridOccupant()
	{
		if (facilityObject == null)
		{
			return;
		}

		facilityObject.SetGridOccupied();

		ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
	}

	protected override void OnUnsetGridOccupant()
	{
		if (facilityObject == null)
		{
			return;
		}

		facilityObject.UnsetGridOccupied();

		ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
	}

	protected override void OnChangeOverlayRenderMode(bool overlayOn)
	{
		if (facilityObject != null)
		{
			facilityObject.SetOverlayRenderMode(overlayOn);
		}
	}

	/// <summary>
	/// Rebuilds the shown object after a build state change. If the outdoor placement UI is
	/// targeting this facility, the object is reloaded in place and the UI retargeted to the new
	/// transform; otherwise the controller is despawned and spawned again.
	/// </summary>
	public void ChangeFacilityObject()
	{
        UIStatePlaceOutdoorSelect currState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        bool isCurrentTargetComplete = currState != null && currState.GetTargetCtrl() != null && currState.GetTargetCtrl().ID.id == instanceID.id;

        if(isCurrentTargetComplete == true)
        {
            this.OnFree();

            this.OnLoad();

            currState.ChangeCompleteTarget(facilityObject.transform);
        }
        else
        {
            Despawn();

            Spawn();
        }

        GameObject obj = GetGameObject();

        // building complete sound
        if (obj != null && lData.FacilityState == QuavaRix.FacilityState.Normal)
        {
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, obj);
        }
	}

    public List<CreatureController> GetLemurs()
    {
        return lemurs;
    }

    /// <summary>
    /// Does nothing if creatures already exist. The count comes from the shorter side: 8 or more
    /// gives 3, 6 or 7 gives 2, 4 or 5 gives 1, less gives none; a 6 by 8 area has 6 and gets 2.
    /// </summary>
    public void CreateCreatureCtrl(bool forceSpawn)
    {
        if (lemurs != null && lemurs.Count > 0)
        {
            return;
        }

		int creatureCount = 0;
        int size = (int)Mathf.Min(lData.FacilityRef.Area.Width, lData.FacilityRef.Area.Height);

        if (size >= 8)
        {
            creatureCount = 3;
        }
        else if (size >= 6)
        {
            creatureCount = 2;
        }
        else if (size >= 4)
        {
            creatureCount = 1;
        }

        for (int i = 0; i < creatureCount; ++i)
        {
            lemurs.Add(ManagerBase<CreatureManager>.Instance.CreateController());
        }

        if (forceSpawn && facilityObject != null)
        {
            facilityObject.SpawnLemurs();
        }
    }

    public void RemoveCreatureCtrl()
	{
		for (int i = 0; i < lemurs.Count; ++i)
		{
			ManagerBase<CreatureManager>.Instance.DestroyController(lemurs[i].ID);
		}

		lemurs.Clear();
    }

    public void EnsureModelLoaded()
    {
        if (facilityObject != null)
        {
            facilityObject.GetComponent<TraitDelayLoading>().LoadImmediately();
        }
    }

	public void ApplyLuminance(float pointLightValue, float glowValue)
	{
		if (facilityObject != null)
		{
			facilityObject.ApplyLuminance(pointLightValue, glowValue);
		}
	}

    private void MakeUnderConstructList()
    {
        underconstructs.Add(new Vector2(1, 1));
        underconstructs.Add(new Vector2(1, 2));
        underconstructs.Add(new Vector2(1, 3));
        underconstructs.Add(new Vector2(2, 1));
        underconstructs.Add(new Vector2(2, 2));
        underconstructs.Add(new Vector2(2, 3));
        underconstructs.Add(new Vector2(3, 1));
        underconstructs.Add(new Vector2(3, 2));
        underconstructs.Add(new Vector2(3, 3));
        underconstructs.Add(new Vector2(4, 4));
        underconstructs.Add(new Vector2(5, 5));
        underconstructs.Add(new Vector2(6, 6));
        underconstructs.Add(new Vector2(8, 8));
    }

    private string ResouceNameCheck(QuavaRix.GrSize areaSize)
    {
        // Square sizes build the name directly, so 4 by 4 gives "UnderConstruction_4b4" without
        // the list being checked.
        if(areaSize.Width == areaSize.Height)
        {
            return "UnderConstruction_"+ areaSize.Width.ToString() +"b"+ areaSize.Height.ToString();
        }
        else
        {
            // Non-square sizes must be listed; 1 by 2 gives "UnderConstruction_1b2", and an
            // unlisted 2 by 4 falls back to the 1b1 name.
            for(int i=0; i<underconstructs.Count; i++)
            {
                if(underconstructs[i].x == areaSize.Width)
                {
                    if(underconstructs[i].y == areaSize.Height)
                    {
                        return "UnderConstruction_" + underconstructs[i].x.ToString() + "b" + underconstructs[i].y.ToString();
                    }
                }
            }
        }

        return "UnderConstruction_1b1";
    }
}

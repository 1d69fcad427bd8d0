/*
 * Keeps one specialty maker's data and its placement together with the scene object it creates.
 * OnLoad builds the SpecialtyMakerObject, and OnPlace/OnUnplace toggle it and its grid occupancy.
 * It also manages three world widgets: the hander profile icon, the completed-product widget and
 * the clickable "possible hand" marker. Which widgets appear depends on whether the player is in
 * their own town, on FinishAt against the server time, and on HanderId/HanderAccept.
 * ChangeProductState schedules the completed-product widget with TimerManager when production is
 * still running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;

public class SpecialtyMakerController : OutdoorGridObjectController
{
    private SpecialtyMakerData lData;
    private SpecialtyMakerObject specialtyMakerObject;
    private GameObject handerWidget;
    private GameObject completeWidget;
    private GameObject possibleHand;

    /// <summary>
    /// Position data is built from the grid position, direction, area and pivot offset before Spawn
    /// runs.
    /// </summary>
    public SpecialtyMakerController(SpecialtyMakerData specialtyMakerData)
    {
        instanceID = new InstanceID(IdentifierType.SpecialtyMaker, specialtyMakerData.SpecialtyMakerID);
        lData = specialtyMakerData;
        pData = new PosLogicData(true, specialtyMakerData.GridPos, specialtyMakerData.Direction);
        pData.SetSizeOffset(specialtyMakerData.SpecialtyMakerRef.Area, specialtyMakerData.SpecialtyMakerRef.PivotOffset);
        Spawn();   
    }

    /// <summary>
    /// The scene object's Identity is updated too, so picking the object resolves to the new id.
    /// </summary>
    public void SetInstanceID(long id){
        instanceID.id = id;
        if(specialtyMakerObject != null){
            var identity = specialtyMakerObject.GetComponent<Identity>();
            if(identity != null){
                identity.instanceID.id = id;
            }
        }
    }

    public void SetData(SpecialtyMakerData lData){
        this.lData = lData;
    }

    public SpecialtyMakerData GetData(){
        return lData;
    }

    public GameObject GetGameObject()
    {
        return this.specialtyMakerObject != null ? this.specialtyMakerObject.gameObject : null;
    }

    public SpecialtyMakerObject GetObject()
    {
        return this.specialtyMakerObject;
    }

    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        // Skips updates when this maker's outdoor flag differs from the scene currently shown.
        if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor) return;

        if (specialtyMakerObject != null)
        {
            var logicPos = pData.GetLogicPos();
            specialtyMakerObject.isOutdoor = pData.IsOutdoor;
            if(floatingInPlaceMode){
                // Ground height is floored at -1. In floating mode the object hovers 0.5 above it,
                // so a -3 hit gives -0.5.
                float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);

                specialtyMakerObject.SetPosition(pData.PlacePos);
                specialtyMakerObject.SetHeight(Mathf.Max(height, -1f) + 0.5f);
                specialtyMakerObject.useGravity = false;
            }
            else{
                float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, logicPos, LayerDef.maskForGround);

                specialtyMakerObject.SetPosition(logicPos);
                specialtyMakerObject.SetHeight(Mathf.Max(height, -1f));                
                specialtyMakerObject.useGravity = false;
            }

            specialtyMakerObject.SetDirection(pData.Direction);
            specialtyMakerObject.ForceUpdatePhysics();
        }
    }

    protected override void OnUnsetGridOccupant()
    {
        specialtyMakerObject.UnsetGridOccupied();
        ManagerBase<GridSystem>.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
        specialtyMakerObject.PlayProcessAnim(false);
    }

    protected override void OnSetGridOccupant()
    {
        specialtyMakerObject.SetGridOccupied();        
        ManagerBase<GridSystem>.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
        // Runs the process animation only while production is still running.
        specialtyMakerObject.PlayProcessAnim((lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now));
    }

    protected override void OnLoad()
    {
        // Creates a generic field-deco container first. SetResourceInfo then tells it which
        // exterior to load, and the last argument is the ref's AsyncLoad flag.
        var resourceObject = ResourceHelper.CreateFieldDeco(-1, 0, "+FieldDeco", GameManager.Scene.OutdoorPropGroup.transform);
        specialtyMakerObject = GOHelper.GetComponent<SpecialtyMakerObject>(resourceObject);
        specialtyMakerObject.SetResourceInfo(lData.SpecialtyMakerRef.BundleNumber, lData.SpecialtyMakerRef.ID, lData.SpecialtyMakerRef.Exterior, lData.SpecialtyMakerID, lData.SpecialtyMakerRef.AsyncLoad);
        var identity = GOHelper.GetComponent<Identity>(resourceObject);
        identity.instanceID = instanceID;
        identity.refID = lData.SpecialtyMakerRef.ID;
        Loaded = true;

        // The widgets need the loaded object, so they are rebuilt here and torn down in OnFree.
        SpawnHander();
        ShowHandPossible();
        ChangeProductState();
    }

    protected override void OnFree()
    {
        if (specialtyMakerObject != null)
        {
            specialtyMakerObject.OnFreeResource();
            UnityEngine.Object.Destroy(specialtyMakerObject.gameObject);
            specialtyMakerObject = null;
        }
        Loaded = false;

        DespawnHander();
        HideCompleteProduct();
        HideHandPossible();
    }

    protected override void OnPlace()
    {
        UpdatePhysics(false);

        if (specialtyMakerObject != null)
        {
            specialtyMakerObject.gameObject.SetActive(true);
        }

        // Grid occupancy is skipped for id 0 and when already placed, so repeated places do not
        // occupy the grid twice.
        if(instanceID.id != 0 && !Placed)
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        if (specialtyMakerObject != null)
        {
            specialtyMakerObject.gameObject.SetActive(false);
        }

        if(Placed)
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn)
    {
        if (specialtyMakerObject != null)
        {
            specialtyMakerObject.SetOverlayRenderMode(overlayOn);
        }
    }

    public void EnsureModelLoaded()
    {
        if(specialtyMakerObject != null)
        {
            specialtyMakerObject.GetComponent<TraitDelayLoading>().LoadImmediately();
        }
    }

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (specialtyMakerObject != null)
        {
            specialtyMakerObject.ApplyLuminance(pointLightValue,glowValue);
        }
    }

    /// <summary>
    /// Shows the profile of whoever is handling the maker, anchored at the position_SocialClick01
    /// child. It needs a loaded object and a nonzero HanderId. The last two flags are !HanderAccept
    /// and HanderAccept.
    /// </summary>
    public void SpawnHander()
    {
        DespawnHander();

        if(specialtyMakerObject == null) return;

        if(lData.HanderId == 0) return;

        var specialtyPoint = GOHelper.FindChild(GetGameObject(), "position_SocialClick01");      
        if(specialtyPoint == null) return;

        handerWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, -1, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);

        var pps = handerWidget.GetComponent<UIPropProfile>();
        pps.SetData(lData.HanderId,specialtyPoint.transform,0f,true,0, !lData.HanderAccept, lData.HanderAccept);
    }

    void DespawnHander()
    {
        if(handerWidget != null)
        {
            UnityEngine.Object.Destroy(handerWidget);
            handerWidget = null;
        }
    }

    /// <summary>
    /// FinishAt equal to DateTime.MinValue means no production, so only the animation is updated.
    /// In your own town the completed-product widget is shown or scheduled for FinishAt. In another
    /// town this happens only when you are the accepted hander.
    /// </summary>
    public void ChangeProductState(){ 
        HideCompleteProduct();
        
        if(specialtyMakerObject == null) return;
        specialtyMakerObject.PlayProcessAnim(lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now);

        if(lData.FinishAt == DateTime.MinValue) return;

        if(ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            if(lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now)
            {
                // The timer action is tied to the object's GameObject, and ShowCompleteProduct
                // re-checks the time when it fires.
                ManagerBase<TimerManager>.Instance.RunAt(lData.FinishAt, GOAction<ITimer>.New(specialtyMakerObject.gameObject).OnLive((_) => { ShowCompleteProduct();}));
            }
            else
            {
                ShowCompleteProduct();
            }
        }
        else
        {
            if(lData.HanderId != ManagerBase<DataManager>.Instance.GetMyAvatarID() || lData.HanderAccept == false) return;
            
            if(lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now)
            {
                ManagerBase<TimerManager>.Instance.RunAt(lData.FinishAt, GOAction<ITimer>.New(specialtyMakerObject.gameObject).OnLive((_) => { ShowCompleteProduct();}));
            }
            else
            {
                ShowCompleteProduct();
            }
        }
    }

    void ShowCompleteProduct()
    {
        HideCompleteProduct();

        if(specialtyMakerObject == null) return;

        specialtyMakerObject.PlayProcessAnim(lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now);

        // Nothing is shown until FinishAt has passed.
        if(lData.FinishAt > ManagerBase<NetworkManager>.Instance.Now) return;

        if(completeWidget == null)
        {
            var widget = ManagerBase<WidgetManager>.Instance.SpawnWidget("FactoryComplete Widget");
            completeWidget = widget;
        }

        List<int> propRefIdList = new List<int>();
        propRefIdList.Add(lData.SpecialtyMakerRef.Stuff.ItemRef);

        var factoryCompleteWidget = completeWidget.GetComponent<FactoryCompleteWidget>();
        factoryCompleteWidget.ShowCompleteProducts(propRefIdList);

        // The widget follows the maker 2.5 units above it.
        var factoryFollowObj = completeWidget.GetComponent<TFollowObject>();
        factoryFollowObj.target = specialtyMakerObject.transform;
        factoryFollowObj.selfTarget = factoryCompleteWidget.transform;
        factoryFollowObj.height = 2.5f;
    }

    void HideCompleteProduct()
    {
        if(completeWidget != null)
        {
            UnityEngine.Object.Destroy(completeWidget);
            completeWidget = null;
        }
    }

    /// <summary>
    /// Shows the clickable hand marker only in someone else's town, when no hander is set and
    /// FinishAt has not yet passed.
    /// </summary>
    public void ShowHandPossible()
    {
        HideHandPossible();

        if(ManagerBase<DataManager>.Instance.IsInMyTown()) return;

        if(lData.HanderId != 0) return;

        if(lData.FinishAt < NetworkManager.Instance.Now) return;

        var specialtyPoint = GOHelper.FindChild(GetGameObject(), "position_SocialClick01");       
        if(specialtyPoint == null) return;

        possibleHand = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FieldDeco_PA00_SocialClick01", GameManager.Scene.FXGroup.transform);

        var pps = GOHelper.GetComponent<SpecialtyHandWidget>(possibleHand);
        pps.SetData(specialtyPoint.transform,0f,true,0);
    }

    void HideHandPossible()
    {
        if(possibleHand != null)
        {
            UnityEngine.Object.Destroy(possibleHand);
            possibleHand = null;
        }
    }

    /// <summary>
    /// True when a visitor could take this maker. There must be no hander and production must not
    /// be finished. A None target type allows anyone. Otherwise the visitor must be a Follower of
    /// the town and the type must include Friend. For example, a Friend-only maker seen by a
    /// non-follower returns false.
    /// </summary>
    public bool CheckSpecialtyData()
    {
        if(lData.HanderId != 0) return false;

        if(lData.FinishAt < NetworkManager.Instance.Now) return false;

        if(lData.HanderTargetType == SpecialtyMakerHanderTargetType.None) return true;

        var town = DataManager.Instance.GetTown();
        bool isFollower = (town.AvatarRelation & AvatarRelation.Follower) != 0;
        if(isFollower)
        {
            if((lData.HanderTargetType & SpecialtyMakerHanderTargetType.Friend) != 0)
            {
                return true;
            }
        }

        return false;
    }

    public void UpgradeFx()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateSpecialtyUpgrade(specialtyMakerObject.gameObject));
    }
}

/*
 * Controls one factory's presence in the scene through OutdoorGridObjectController hooks. OnLoad
 * builds a standalone construction prop while BuildState is CONSTRUCTSTART; otherwise it builds a
 * FactoryObject whose model and scaffold depend on the build state, and OnFree destroys whatever
 * was built. OnPlace and OnUnplace toggle the object and its grid occupancy, UpdatePhysics
 * positions it from the logic position, and AddCompleteProduct scans product data to show a
 * completion widget or schedule product timers. It also owns lemur CreatureControllers, creating
 * two or three while a build is waiting and destroying them in the other states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;


public class FactoryController : OutdoorGridObjectController
{
    /// <summary>
    /// Exactly one of these is set after OnLoad, depending on build state, and GetGameObject
    /// returns whichever exists.
    /// </summary>
    private FactoryObject factoryObject;
    /// <summary>
    /// Current factory data; SetFactoryData replaces it without reloading the scene object.
    /// </summary>
    private FactoryData lData;
    private PropConstruction factoryConstruction;
    
    /// <summary>
    /// Completion bubble, spawned on first use by ShowCompleteProducts and destroyed in OnFree or
    /// when no product is complete.
    /// </summary>
    private GameObject completeWidget = null;

    /// <summary>
    /// Never null; CreateCreatureCtrl fills it only while it is empty.
    /// </summary>
    private List<CreatureController> lemurs = new List<CreatureController>();
   
    /// <summary>
    /// Takes the ID and placement, including area and pivot for grid occupancy, from the factory
    /// record, and registers the factory reference with the prop manager unless FactoryID is 0.
    /// </summary>
    public FactoryController(FactoryData factoryData)
    {
        instanceID = new InstanceID(IdentifierType.Factory, factoryData.FactoryID);
        lData = factoryData;
        pData = new PosLogicData(true, factoryData.GridPos, factoryData.Direction);
        pData.SetSizeOffset(factoryData.FactoryRef.Area, factoryData.FactoryRef.PivotOffset);

        if (lData.FactoryID != 0)
        {
            DataManager.Instance.GetPropManage().AddFactory(lData.FactoryRef);
        }
	}

    public GameObject GetGameObject()
    {
        if (factoryObject != null)
        {
            return factoryObject.gameObject;
        }

        if (factoryConstruction != null)
        {
            return factoryConstruction.gameObject;
        }

		return null;
    }


    /// <summary>
    /// Updates the controller's ID and the Identity on the current scene object, if there is one,
    /// so both carry the same ID.
    /// </summary>
    public void SetInstanceID(long growId)
    {
        instanceID.id = growId;
        GameObject go = GetGameObject();
        if (go != null)
        {
			Identity identity = go.GetComponent<Identity>();
            if (identity != null)
            {
				identity.instanceID.id = growId;
            }
        }
    }

    public FactoryData GetData()
    {
        return lData;
    }

    public void SetFactoryData(FactoryData lData)
    {
        this.lData = lData;
    }

    /// <summary>
    /// CONSTRUCTSTART uses a standalone construction prop with scaffold reference 30000, placed at
    /// ground height with gravity off. Every other state creates a FactoryObject and picks its
    /// model and scaffold.
    /// </summary>
    protected override void OnLoad()
    {

        if (lData.BuildState == FactoryBuildState.CONSTRUCTSTART)
        {

            GameObject factoryConstructionObject = ResourceHelper.CreateScaffolding(-1, 30000, "UnderConstruction_4b4", GameManager.Scene.OutdoorPropGroup.transform);
            factoryConstruction = GOHelper.GetComponent<PropConstruction>(factoryConstructionObject);

            CreateCreatureCtrl(false);

            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor,
                pData.GetLogicPos(), LayerDef.maskForGround);

            factoryConstruction.isOutdoor = pData.IsOutdoor;
            factoryConstruction.SetPosition(pData.GetLogicPos());
            factoryConstruction.SetHeight(height);
            factoryConstruction.SetDirection(pData.Direction);
            factoryConstruction.useGravity = false;
            factoryConstruction.ForceUpdatePhysics();
            factoryConstruction.SetCtrlInfo(30000, lData.FactoryID);
            factoryConstruction.StartDirecting(lData.FactoryRef.Area);

        } else {
            GameObject factoryGo = ResourceHelper.CreateFactory(-1, 0, "+Factory", GameManager.Scene.OutdoorPropGroup.transform);
            factoryObject = GOHelper.GetComponent<FactoryObject>(factoryGo);

            // For NONE and FIRSTPLACE the data decides. While waiting for build, the in-progress
            // scaffold is shown with workers and a timer. While waiting for completion, the done
            // scaffold is shown. Otherwise the real factory model is shown. Each call also passes
            // whether FactoryID is -1.
            if ((lData.BuildState == FactoryBuildState.NONE) || (lData.BuildState == FactoryBuildState.FIRSTPLACE)) {
                if (lData.IsWaitForBuild()) {
                    CreateCreatureCtrl(false);
                    factoryObject.SetResourceInfo(-1, 30000, "UnderConstruction_4b4", lData.FactoryID, lData.FactoryID == -1L, true);
                    factoryObject.SetFactoryStatus(lData.BuildAt, lData.FactoryID);

                } else if (lData.IsWaitForBuildComplete()) {
                    RemoveCreatureCtrl();
                    factoryObject.SetResourceInfo(-1, 30001, "UnderConstruction_4b4_Done", lData.FactoryID, lData.FactoryID == -1L, true);

                } else {
                    RemoveCreatureCtrl();
                    factoryObject.SetResourceInfo(lData.FactoryRef.BundleNumber, lData.FactoryRef.ID, lData.FactoryRef.Name, lData.FactoryID, lData.FactoryID == -1L, false);
                }

            } else if (lData.BuildState == FactoryBuildState.COMPLETEAUTO) {
                RemoveCreatureCtrl();

                factoryObject.SetResourceInfo(-1, 30001, "UnderConstruction_4b4_Done", lData.FactoryID, lData.FactoryID == -1L, true);
                factoryObject.AddConstruction(30000, "UnderConstruction_4b4");
            } else if (lData.BuildState == FactoryBuildState.COMPLETECLICKED) {
                RemoveCreatureCtrl();

                factoryObject.SetResourceInfo(lData.FactoryRef.BundleNumber, lData.FactoryRef.ID, lData.FactoryRef.Name, lData.FactoryID, lData.FactoryID == -1L, false);
                factoryObject.AddConstruction(30001, "UnderConstruction_4b4_Done");

            } else if (lData.BuildState == FactoryBuildState.COMPLETENOW) {
                RemoveCreatureCtrl();

                factoryObject.SetResourceInfo(lData.FactoryRef.BundleNumber, lData.FactoryRef.ID, lData.FactoryRef.Name, lData.FactoryID, lData.FactoryID == -1L, false);
                factoryObject.AddConstruction(30000, "UnderConstruction_4b4");
            }
            // Ties the scene object back to this controller's ID and to the factory reference.
            Identity id = GOHelper.GetComponent<Identity>(factoryObject.gameObject);
            id.instanceID = instanceID;
            id.refID = lData.FactoryRef.ID;
        }

        Loaded = true;
    }


    /// <summary>
    /// OnFreeResource runs before Destroy so the factory object can release its own resources
    /// first. The lemur controllers are left as they are.
    /// </summary>
    protected override void OnFree()
    {
        if (completeWidget != null) {
            UnityEngine.Object.Destroy(completeWidget);
            completeWidget = null;
        }

        if (factoryConstruction != null)
        {
            UnityEngine.Object.Destroy(factoryConstruction.gameObject);
            factoryConstruction = null;
        }

        if (factoryObject != null)
        {
            factoryObject.OnFreeResource();
            UnityEngine.Object.Destroy(factoryObject.gameObject);
            factoryObject = null;
        }

        Loaded = false;
    }
    

    /// <summary>
    /// Snaps the object to the ground and shows it. The grid is occupied only once, and only for a
    /// positive ID, so IDs of 0 or below never occupy tiles.
    /// </summary>
    protected override void OnPlace()
    {
        UpdatePhysics(false);
        if (factoryObject != null)
            factoryObject.gameObject.SetActive(true);

        if (instanceID.id > 0 && !Placed) {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    /// <summary>
    /// Hides the object and frees the grid only if this controller occupied it.
    /// </summary>
    protected override void OnUnplace()
    {
        if (factoryObject != null)
            factoryObject.gameObject.SetActive(false);

        if (Placed) {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    /// <summary>
    /// Does nothing when there is no object, or when the current view is on the other side of
    /// indoor/outdoor. Floating mode places the object at PlacePos, half a unit above the ground
    /// height sampled at the logic position, with gravity off. Ground height is floored at -1, so a
    /// raycast result of -5 gives -1, or -0.5 when floating.
    /// </summary>
    public override void UpdatePhysics(bool floatingInPlaceMode)
    {
        if (factoryObject == null) {
            return;
        }

        if (DataManager.Instance.IsOutdoor () != pData.IsOutdoor) {
            return;
        }

        Vector2 logicPos = pData.GetLogicPos();

        factoryObject.isOutdoor = pData.IsOutdoor;

        if (floatingInPlaceMode) {
            float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor,
                    logicPos, LayerDef.maskForGround);

            factoryObject.SetPosition(pData.PlacePos);
            factoryObject.SetHeight(Mathf.Max(raycastHeight, -1f) + 0.5f);
            factoryObject.useGravity = false;
        } else {
            float raycastHeight = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor,
                logicPos, LayerDef.maskForGround);

            factoryObject.SetPosition(logicPos);
            factoryObject.SetHeight(Mathf.Max(raycastHeight, -1f));
            factoryObject.useGravity = true;
        }

        factoryObject.SetDirection(pData.Direction);
        factoryObject.ForceUpdatePhysics();
    }

    /// <summary>
    /// Marks the object's own tiles and the controller's area as Prop, and starts the process
    /// animation when the data says the factory is processing.
    /// </summary>
    protected override void OnSetGridOccupant()
    {
        if (factoryObject == null) {
            return;
        }

        factoryObject.SetOffAim(false);
        factoryObject.PlayProcessAnim(lData.IsProcessing());

        factoryObject.SetGridOccupied();
        GridSystem.Instance.SetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
    }

    /// <summary>
    /// Reverses OnSetGridOccupant and also stops the process animation.
    /// </summary>
    protected override void OnUnsetGridOccupant()
    {
        if (factoryObject == null) {
            return;
        }

        factoryObject.SetOffAim(true);
        factoryObject.PlayProcessAnim(false);

        factoryObject.UnsetGridOccupied();
        GridSystem.Instance.UnsetOccupied(pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Prop);
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn)
    {
        if (factoryObject != null) {
            factoryObject.SetOverlayRenderMode(overlayOn);
        }
    }


    /// <summary>
    /// Clears timers, then skips locked and held products. Products with FinishAt at or before
    /// server time are collected as complete; for example, FinishAt equal to Now counts. Each
    /// unfinished product schedules a timer. With no product data the widget is destroyed.
    /// </summary>
    public void AddCompleteProduct()
    {
        factoryObject.PlayProcessAnim(lData.IsProcessing());

        FactoryProductData productData = DataManager.Instance.GetFactoryProduct(lData.FactoryID);

        if (productData == null || productData.Products.Count == 0) {    
            if (completeWidget != null) {
                UnityEngine.Object.Destroy(completeWidget);
            }
            return;
        }

        factoryObject.ClearTimeCheck();
        
        List<FactoryProduct> completeProducts = new List<FactoryProduct>();
        for (int i = 0; i < productData.Products.Count; i++) {
            if (productData.Locks.Exists(lockProductId => lockProductId == productData.Products[i].ProductNo)) {
                continue;
            }

            if (productData.Products[i].State == FactoryProductState.Hold) {
                continue;
            }

            if (productData.Products[i].FinishAt <= NetworkManager.Instance.Now) {
                completeProducts.Add(productData.Products[i]);
            } else {
                factoryObject.SetFactoryProductStatus(productData.Products[i].FinishAt, lData.FactoryID);
            }
        }

        if (completeProducts.Count > 0) {
            ShowCompleteProducts(completeProducts);
        } else {
            if (completeWidget != null) {
                UnityEngine.Object.Destroy(completeWidget);
            }
        }
    }


    /// <summary>
    /// Schedules a timer for finishAt on the factory and refreshes the process animation.
    /// </summary>
    public void SetProductAdd(DateTime finishAt, long productId)
    {
        if (factoryObject != null) {
            factoryObject.SetFactoryProductStatus(finishAt, lData.FactoryID);
            factoryObject.PlayProcessAnim(lData.IsProcessing());
        }
    }


    /// <summary>
    /// Recomputes the widget and timers from current data.
    /// </summary>
    public void ResetProductState()
    {
        AddCompleteProduct();
    }


    /// <summary>
    /// Rebuilds the scene object after a state change. If this factory is selected in the outdoor
    /// placement UI, it is freed and reloaded in place and the UI is pointed at the new transform;
    /// otherwise a full Despawn and Spawn is used. The completion sound plays only in the Normal
    /// factory state.
    /// </summary>
    public void ChangeFactoryObject()
    {
        UIStatePlaceOutdoorSelect curState = UIManager.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        bool selected = curState != null && curState.GetTargetCtrl() != null &&
            curState.GetTargetCtrl().ID.id == instanceID.id;

        if (selected) {
            OnFree();
            OnLoad();

            curState.ChangeCompleteTarget(factoryObject.transform);
        } else {
            Despawn();
            Spawn();
        }

        GameObject go = GetGameObject();
        if (go != null && lData.FactoryState == FactoryState.Normal) {
            SoundManager.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, go);
        }
    }


    /// <summary>
    /// Builds a list of distinct item refs, so [5, 5, 7] becomes [5, 7]. It reuses the widget or
    /// spawns one, then sets it to follow the factory with height 2.5.
    /// </summary>
    private void ShowCompleteProducts(List<FactoryProduct> completetProducts)
    {
        List<int> products = new List<int>();

        for (int i = 0; i < completetProducts.Count; i++) {
            if (products.Contains(completetProducts[i].ItemRef)) {
                continue;
            }

            products.Add(completetProducts[i].ItemRef);
        }
        
        if (completeWidget == null) {
            GameObject ob = WidgetManager.Instance.SpawnWidget("FactoryComplete Widget");
            completeWidget = ob;
        }

        var fcw = completeWidget.GetComponent<FactoryCompleteWidget>();
        fcw.ShowCompleteProducts(products);

        var tfo = completeWidget.GetComponent<TFollowObject>();
        tfo.target = factoryObject.transform;
        tfo.selfTarget = fcw.transform;
        tfo.height = 2.5f;
    }

    public List<CreatureController> GetLemurs()
    {
        return lemurs;
    }

    /// <summary>
    /// Does nothing if lemurs already exist; otherwise it creates 2 or 3, since the int
    /// Random.Range excludes 4. forceSpawn asks an existing factory object to spawn them at once.
    /// </summary>
    public void CreateCreatureCtrl(bool forceSpawn)
    {
        if (lemurs != null && lemurs.Count > 0) {
            return;
        }

        int lemurCount = UnityEngine.Random.Range(2, 4);
        
        for (int i = 0; i < lemurCount; i++) {
            CreatureController ctrl = CreatureManager.Instance.CreateController();
            lemurs.Add(ctrl);
        }

        if (forceSpawn && factoryObject != null) {
            factoryObject.SpawnLemurs();
        }
    }

    /// <summary>
    /// Destroys each lemur's controller through the manager and empties the list, so
    /// CreateCreatureCtrl can run again.
    /// </summary>
    public void RemoveCreatureCtrl()
    {
        for (int i = 0; i < lemurs.Count; i++) {
            CreatureManager.Instance.DestroyController(lemurs[i].ID);
        }

        lemurs.Clear();
    }

    /// <summary>
    /// Has no effect until a factory object exists.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (factoryObject != null) {
            factoryObject.ApplyLuminance(pointLightValue, glowValue);
        }
    }
}

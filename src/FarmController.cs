/*
 * Wraps one farm plot's data and drives two scene objects, the plot itself and, when the data has
 * a crop, a crop standing on it. OnLoad creates both objects. OnPlace grounds them, marks the grid
 * cells once and refreshes the help markers, and OnUnplace and OnFree undo those steps. The crop
 * copies the farm's resolved position, height and direction, so the farm must be positioned first.
 * SeedCrop, HarvestCrop and WateringCrop update the live objects when the crop changes after
 * loading.
 */
using UnityEngine;
using QuavaRix;

public class FarmController : OutdoorGridObjectController
{
  /// <summary>
  /// Data from which the crop state (HasCrop, CropRef, GrowAt) and the helper (HelperId) are read.
  /// SetData replaces it.
  /// </summary>
  FarmData lData;
  FarmObject farmObject;
  CropObject cropObject;
  /// <summary>
  /// Profile icon shown while HelperId is nonzero. SetHelpedUser creates it at most once, and
  /// SetHelpedUser or OnFree destroys it.
  /// </summary>
  GameObject helperWidget;

  public FarmController(FarmData farmData)
  {
    // A FarmID of 0 marks a controller with no real ID yet. FarmManager stores such a controller
    // under key 0 and later gives it the real ID through SetData.
    instanceID = new InstanceID(IdentifierType.Farm, farmData.FarmID);
    lData = farmData;

    pData = new PosLogicData(isOutdoor: true, gridPos: farmData.GridPos, direction: farmData.Direction);
    pData.SetSizeOffset(areaSize: farmData.FarmRef.Area, pivotOffset: farmData.FarmRef.PivotOffset);

    // Only a controller with a real ID registers its farm ref, so a temporary 0-ID controller adds
    // nothing.
    if(lData.FarmID != 0)
    {
      ManagerBase<DataManager>.Instance.GetPropManage().AddFarm(farmData.FarmRef);
    }
  }

  public void SetData(FarmData lData)
  {
    this.lData = lData;
    // The ID is written both on the controller and on the farm object's Identity, which
    // LoadFarmObject tagged with this controller's instanceID.
    instanceID.id = lData.FarmID;

    if (farmObject != null)
    {
      var identity = farmObject.GetComponent<Identity>();
      if (identity != null)
      {
        identity.instanceID.id = lData.FarmID;
      }
    }
  }

  public FarmData GetData()
  {
    return lData;
  }

  public GameObject GetGameObject()
  {
    // Returns null until OnLoad has run and after OnFree.
    return farmObject != null ? farmObject.gameObject : null;
  }

  public FarmObject GetObject()
  {
    return farmObject;
  }

  public CropObject GetCropObject()
  {
    return cropObject;
  }

  protected override void OnLoad()
  {
    LoadFarmObject();
    LoadCropObject();

    // Loaded is set only after both object loads have returned.
    Loaded = true;
  }

  void LoadFarmObject()
  {
    // Creates a placeholder object under the outdoor prop group. The real model is loaded later by
    // FarmObject from the ref ID and exterior set next.
    GameObject go = ResourceHelper.CreateFarm(0, "+Farm", GameManager.Scene.OutdoorPropGroup.transform);
    farmObject = GOHelper.GetComponent<FarmObject>(go);
    farmObject.SetResourceInfo(lData.FarmRef.ID, lData.FarmRef.Exterior);
    // Tells the plot whether to show its "on" or "off" model variant once the model exists.
    farmObject.SetFarmState(lData.HasCrop());

    var identity = GOHelper.GetComponent<Identity>(go);
    // Tagging the GameObject with this controller's ID lets the scene object be mapped back to its
    // controller.
    identity.instanceID = instanceID;
  }

  void LoadCropObject()
  {
    // With no crop, no crop object is made. SeedCrop calls this again once a crop is planted.
    if(!( lData.HasCrop() ))
    {
      return;
    }
    
    GameObject go = ResourceHelper.CreateCrop(-1, 0, "+Crop", GameManager.Scene.OutdoorPropGroup.transform);
    cropObject = GOHelper.GetComponent<CropObject>(go);
    // Unity does not run coroutines on inactive objects, so the coroutine trait is paused when the
    // new crop is inactive in the hierarchy.
    if(cropObject.gameObject.activeInHierarchy == false) {
      cropObject.GetComponent<TraitCoroutineQ>().Pause();
    }

    cropObject.SetResourceInfo(lData.CropRef.ID, lData.CropRef.Name);
    // The crop's growth display is derived from the plant time GrowAt and the ref's CoolTime.
    cropObject.SetCropState(lData.GrowAt, lData.CropRef.CoolTime);

    var identity = GOHelper.GetComponent<Identity>(go);
    identity.instanceID = instanceID;
  }

  protected override void OnFree()
  {
    // The crop is freed before the farm, the reverse of the load order.
    FreeCropObject();
    FreeFarmObject();

    if (helperWidget != null)
    {
      Object.Destroy(helperWidget);
      helperWidget = null;
    }

    Loaded = false;
  }

  void FreeFarmObject()
  {
    if (farmObject != null)
    {
      farmObject.OnFreeResource();
      Object.Destroy(farmObject.gameObject);
      farmObject = null;
    }
  }

  void FreeCropObject()
  {
    if(cropObject != null) {
      cropObject.OnFreeResource();
      Object.Destroy(cropObject.gameObject);
      cropObject = null;
    }
  }

  protected override void OnPlace()
  {
    // The objects are grounded before they are shown and before the grid is marked.
    UpdatePhysics(floatingInPlaceMode: false);

    if(farmObject != null)
    {
      farmObject.gameObject.SetActive(true);
    }

    // The grid is marked only for a positive ID that is not already placed. Repeated OnPlace calls
    // therefore mark the cells once, and a temporary 0-ID controller marks none.
    if(instanceID.id > 0 && !Placed)
    {
      OnSetGridOccupant();
      Placed = true;
    }
    SetNeedHelp();
    SetHelpedUser();
  }

  protected override void OnUnplace()
  {
    if (farmObject != null)
    {
      farmObject.gameObject.SetActive(false);
    }

    // The Placed check means the cells are released only if this controller marked them.
    if(Placed)
    {
      OnUnsetGridOccupant();
      Placed = false;
    }
  }

  public override void UpdatePhysics(bool floatingInPlaceMode)
  {
    // Nothing is moved while the loaded scene's outdoor flag differs from this controller's.
    if(ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor) {
      return;
    }

    if(farmObject != null)
    {
      var pos = pData.GetLogicPos();
      float height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor: pData.IsOutdoor, logicPos: pos, layerMask: LayerDef.maskForGround);

      farmObject.isOutdoor = pData.IsOutdoor;

      // Height is clamped to at least -1. Floating mode uses PlacePos and lifts the object 0.5
      // above that, so a raycast of -3 gives -1 on the ground and -0.5 while floating.
      if(floatingInPlaceMode)
      {
        farmObject.SetPosition(pData.PlacePos);
        farmObject.SetHeight(Mathf.Max(height, -1f) + 0.5f);
        farmObject.useGravity = false;
      }
      else
      {
        farmObject.SetPosition(pos);
        farmObject.SetHeight(Mathf.Max(height, -1f));
        farmObject.useGravity = false;
      }

      farmObject.SetDirection(pData.Direction);
      farmObject.ForceUpdatePhysics();
    }

    // The crop takes the farm's resolved position, height and direction, so this block must follow
    // the farm block above.
    if(cropObject != null) {
      cropObject.isOutdoor = pData.IsOutdoor;
      cropObject.useGravity = false;
      cropObject.SetPosition(farmObject.currentPosition);
      cropObject.SetHeight(farmObject.currentHeight);
      cropObject.SetDirection(farmObject.GetDirection());

      cropObject.ForceUpdatePhysics();
    }
  }

  protected override void OnUnsetGridOccupant()
  {
    // The arguments match OnSetGridOccupant exactly, so the same Farm cells are released.
    ManagerBase<GridSystem>.Instance.UnsetOccupied(outdoor: pData.IsOutdoor, gridPos: pData.GridPos, direction: pData.Direction, pivotOffset: pData.PivotOffset, areaSize: pData.AreaSize, occupant: GridOccupants.Farm);
  }

  protected override void OnSetGridOccupant()
  {
    ManagerBase<GridSystem>.Instance.SetOccupied(outdoor: pData.IsOutdoor, gridPos: pData.GridPos, direction: pData.Direction, pivotOffset: pData.PivotOffset, areaSize: pData.AreaSize, occupant: GridOccupants.Farm);
  }

  protected override void OnChangeOverlayRenderMode(bool overlayOn)
  {
    if (farmObject != null)
    {
      farmObject.SetOverlayRenderMode(overlayOn);
    }
    if(cropObject != null) {
      cropObject.SetOverlayRenderMode(overlayOn);
    }
  }

  public void SeedCrop()
  {
    // There are three paths. With no crop object and a matching scene, it creates and grounds the
    // crop and switches the plot to "on". With no crop object and a different scene, it despawns
    // the whole controller. With an existing crop object, it queues the new growth state.
    if(farmObject != null) {
      if(cropObject == null) {
        if(ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor) {
          LoadCropObject();
          UpdatePhysics(floatingInPlaceMode: false);
          farmObject.SetFarmState(true);
          farmObject.UpdateView();
        }
        else {
          Despawn();
        }
      }
      else {
        UpdateCrop();
      }
    }
  }

  public void HarvestCrop()
  {
    if(cropObject != null) {
      // OnDisappear removes the crop object itself. The reference is cleared so that OnFree and
      // later calls skip it.
      cropObject.OnDisappear();
      cropObject = null;
      farmObject.SetFarmState(false);
      farmObject.UpdateView();
    }
  }

  public void WateringCrop(float animTime)
  {
    if(cropObject != null) {
      cropObject.PlayWateringAnim(animTime);
    }
  }

  void UpdateCrop()
  {
    // If the data has no crop, nothing is queued. Otherwise the new state is queued, followed by a
    // grow step.
    if(lData.HasCrop()) {
      cropObject.EnqueueCropState(lData.GrowAt, lData.CropRef.CoolTime);
      cropObject.EnqueueGrow();
    }
  }

  public void SetNeedHelp()
  {
    // The need-help marker is only handled when visiting another town (not one's own, with town ID
    // not -1) and while a crop object exists. It is shown when the data has a crop and no helper
    // yet (HelperId 0), and hidden otherwise.
    if(ManagerBase<DataManager>.Instance.IsInMyTown())
    {
      return;
    }

    if(ManagerBase<DataManager>.Instance.GetTown().ID == -1)
    {
      return;
    }

    if(cropObject == null)
    {
      return;
    }

    if(lData.HasCrop() && lData.HelperId == 0)
    {
      cropObject.ShowNeedHelp();
    }
    else
    {
      cropObject.HideNeedHelp();
    }
  }

  public void SetHelpedUser()
  {
    if(farmObject == null) return;

    // A HelperId of 0 clears the widget. A nonzero ID creates it once, bound to that helper ID and
    // anchored to the farm's transform.
    if(lData.HelperId == 0)
    {
      Object.Destroy(helperWidget);
      helperWidget = null;
    }
    else
    {
      if(helperWidget == null)
      {
        helperWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
        helperWidget.GetComponent<UIPropProfile>().SetData(lData.HelperId, farmObject.transform, 1.5f, true, 0.0f, false, false);
      }
    }
  }
}

/*
 * Controller for one placed field decoration (artifact). It builds its placement rectangle from
 * the artifact ref and starts spawning from the constructor. OnLoad creates a placeholder
 * FieldDecoObject that loads the real model later. Grid occupancy has two layers: the rectangular
 * area, marked as Prop in GridSystem, and the model's own PropGrids, marked through the scene
 * object. OnPlace and OnUnplace add and remove both layers, guarded by Placed.
 */
using ArtifactData = QuavaRix.ArtifactData;
using UnityEngine;

public class FieldDecoController : OutdoorGridObjectController
{
  ArtifactData lData;
  FieldDecoObject fieldDecoObject;

  public FieldDecoController(ArtifactData fieldDecoData)
  {
    instanceID = new InstanceID(IdentifierType.FieldDeco, fieldDecoData.ArtifactID);
    this.lData = fieldDecoData;

    pData = new PosLogicData(isOutdoor: true, gridPos: fieldDecoData.GridPos, direction: fieldDecoData.Direction);
    // Area X and Y are cast to short, so values outside the short range wrap.
    pData.SetSizeOffset(
      areaSize: new QuavaRix.GrSize { Width = (short)fieldDecoData.ArtifactRef.Area.X, Height = (short)fieldDecoData.ArtifactRef.Area.Y },
      pivotOffset: fieldDecoData.ArtifactRef.PivotOffset);

    // Spawn is called last, after the ID, data and placement fields are set.
    Spawn();
  }

  public void SetInstanceID(long id)
  {
    // The ID is written both on the controller and on the spawned object's Identity.
    instanceID.id = id;
    if (fieldDecoObject != null)
    {
      var identity = fieldDecoObject.GetComponent<Identity>();
      if (identity != null)
      {
        identity.instanceID.id = id;
      }
    }
  }

  public void SetData(ArtifactData lData)
  {
    // Replaces only the data. Placement is not recomputed here, so the manager moves the
    // controller separately with Relocate.
    this.lData = lData;
  }

  public ArtifactData GetData()
  {
    return lData;
  }

  public GameObject GetGameObject()
  {
    return fieldDecoObject != null ? fieldDecoObject.gameObject : null;
  }

  public FieldDecoObject GetObject()
  {
    return fieldDecoObject;
  }

  public override void UpdatePhysics(bool floatingInPlaceMode)
  {
    if (ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor)
    {
      return;
    }

    if (fieldDecoObject != null)
    {
      Vector2 pos = pData.GetLogicPos();
      fieldDecoObject.isOutdoor = pData.IsOutdoor;

      if (floatingInPlaceMode)
      {
        // Both branches use the same clamped ground height. Floating mode uses PlacePos and adds
        // 0.5, so a height of 2 gives 2.5 while floating.
        float height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor: pData.IsOutdoor, logicPos: pos, layerMask: LayerDef.maskForGround);

        fieldDecoObject.SetPosition(pData.PlacePos);
        fieldDecoObject.SetHeight(Mathf.Max(height, -1f) + 0.5f);
        fieldDecoObject.useGravity = false;
      }
      else
      {
        float height = MathFunctions.GetRaycastHeightByLogicPos(isOutdoor: pData.IsOutdoor, logicPos: pos, layerMask: LayerDef.maskForGround);

        fieldDecoObject.SetPosition(pos);
        fieldDecoObject.SetHeight(Mathf.Max(height, -1f));
        fieldDecoObject.useGravity = false;
      }

      fieldDecoObject.SetDirection(pData.Direction);
      fieldDecoObject.ForceUpdatePhysics();
    }
  }

  protected override void OnUnsetGridOccupant()
  {
    // Releases the model's own grid cells and then the rectangle. Assumes the object is loaded,
    // since fieldDecoObject is not null-checked.
    fieldDecoObject.UnsetGridOccupied();
    ManagerBase<GridSystem>.Instance.UnsetOccupied(outdoor: pData.IsOutdoor, gridPos: pData.GridPos, direction: pData.Direction, pivotOffset: pData.PivotOffset, areaSize: pData.AreaSize, occupant: GridOccupants.Prop);
  }

  protected override void OnSetGridOccupant()
  {
    // Marks the model's PropGrids and then the rectangle. The object records the request even if
    // its model has not loaded yet.
    fieldDecoObject.SetGridOccupied();
    ManagerBase<GridSystem>.Instance.SetOccupied(outdoor: pData.IsOutdoor, gridPos: pData.GridPos, direction: pData.Direction, pivotOffset: pData.PivotOffset, areaSize: pData.AreaSize, occupant: GridOccupants.Prop);
  }

  protected override void OnLoad()
  {
    // Placeholder object. The bundle, ref ID, exterior and async flag set next tell
    // FieldDecoObject which model to load later.
    GameObject go = ResourceHelper.CreateFieldDeco(-1, 0, "+FieldDeco", GameManager.Scene.OutdoorPropGroup.transform);
    fieldDecoObject = GOHelper.GetComponent<FieldDecoObject>(go);
    fieldDecoObject.SetResourceInfo(lData.ArtifactRef.BundleNumber, lData.ArtifactRef.ID, lData.ArtifactRef.Exterior, lData.ArtifactRef.AsyncLoad);

    var identity = GOHelper.GetComponent<Identity>(go);
    identity.instanceID = instanceID;
    // The ref ID is also stored on the Identity, so the artifact type can be read from the scene
    // object.
    identity.refID = lData.ArtifactRef.ID;

    Loaded = true;
  }

  protected override void OnFree()
  {
    if (fieldDecoObject != null)
    {
      fieldDecoObject.OnFreeResource();
      Object.Destroy(fieldDecoObject.gameObject);
      fieldDecoObject = null;
    }

    Loaded = false;
  }

  protected override void OnPlace()
  {
    UpdatePhysics(floatingInPlaceMode: false);

    if (fieldDecoObject != null)
    {
      fieldDecoObject.gameObject.SetActive(true);
    }

    // Any nonzero ID marks the grid once. A temporary 0-ID controller marks nothing.
    if (instanceID.id != 0 && !Placed)
    {
      OnSetGridOccupant();

      Placed = true;
    }
  }

  protected override void OnUnplace()
  {
    if (fieldDecoObject != null)
    {
      fieldDecoObject.gameObject.SetActive(false);
    }

    if (Placed)
    {
      OnUnsetGridOccupant();

      Placed = false;
    }
  }

  protected override void OnChangeOverlayRenderMode(bool overlayOn)
  {
    if (fieldDecoObject != null)
    {
      fieldDecoObject.SetOverlayRenderMode(overlayOn);
    }
  }

  public void EnsureModelLoaded()
  {
    if(fieldDecoObject != null)
    {
      // Forces the deferred model load to happen now instead of waiting.
      fieldDecoObject.GetComponent<TraitDelayLoading>().LoadImmediately();
    }
  }

  public void ApplyLuminance(float pointLightValue, float glowValue)
  {
    if (fieldDecoObject != null)
    {
      fieldDecoObject.ApplyLuminance(pointLightValue, glowValue);
    }
  }
}
